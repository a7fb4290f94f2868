using UnityEngine;

/// <summary>
/// One cloud of a CloudRow: pressing its button while it is enabled reports the press.
/// </summary>
public class Cloud : MonoBehaviour
{
	public System.Action<Cloud> onCloudPress;
	public tk2dUIItem button;
	public tk2dTextMesh winText;
	public GameObject selectedMark;

	private bool isEnabled = true;

	private void Awake()
	{
		button.OnClick += OnPress;
	}

	private void OnPress()
	{
		if (isEnabled && onCloudPress != null)
		{
			onCloudPress(this);
		}
	}

	public void Enable()
	{
		isEnabled = true;
	}

	public void Disable()
	{
		isEnabled = false;
	}

	public void Display(int win)
	{
		winText.text = Tools.getNumericFormatString(win);
	}

	public void ShowSelected(bool isSelected)
	{
		selectedMark.SetActive(isSelected);
	}
}
