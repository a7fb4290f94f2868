/*
 * A base for level-up screens: Construct takes the new level, the bonus and a close callback,
 * which go into protected fields for subclasses.
 */
using UnityEngine;

[RequireComponent(typeof(MelriRia.Screen))]
public abstract class AbstarctLevelUpScreen : MonoBehaviour
{
	public delegate void OnClose();

	protected MelriRia.Screen screen;
	protected int newLevel;
	protected long bonusAmount;
	protected OnClose onCloseCallback;

	public abstract void Construct(int newLevel, long bonusAmount, OnClose onCloseCallback);
}
