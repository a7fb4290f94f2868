using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// The support form; it carries the player's id so support can find the account.
    /// </summary>
    [RequireComponent(typeof(Screen))]
    public class ContactUsScreen : MonoBehaviour
    {
        public string resourceTag;
        public tk2dTextMesh playerIdText;

        public void setSupportFormData(IPlayer player)
        {
            playerIdText.text = player.getPlayerId();
        }
    }
}
