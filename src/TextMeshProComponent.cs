using UnityEngine;

/// <summary>
/// The ITextComponent over the TextMeshPro on its GameObject.
/// </summary>
[RequireComponent(typeof(TMPro.TextMeshPro))]
public class TextMeshProComponent : MonoBehaviour, ITextComponent
{
	public string text
	{
		get { return GetComponent<TMPro.TextMeshPro>().text; }
		set { GetComponent<TMPro.TextMeshPro>().text = value; }
	}
}
