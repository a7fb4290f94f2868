/*
 * A text that callers can read and set, along with its transform.
 */
using UnityEngine;

public interface ITextComponent
{
	string text { get; set; }
	Transform transform { get; }
}
