// Stand-in for TextMesh Pro's text component: it holds the text and colour it would draw.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }
}
