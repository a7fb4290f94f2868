/*
 * A base for lobby GUIs; callers pass a new balance to setBalance to display it.
 */
using UnityEngine;

public abstract class AbstractLobbyGUI : MonoBehaviour
{
	public abstract void setBalance(long balance);
}
