using UnityEngine;

public class CloudRow : MonoBehaviour 
{
	private Cloud[] _clouds;
	public System.Action<CloudRow> onCloudSelect;

	//the cloud which was selected
	private Cloud _selectedCloud;
	// Use this for initialization
	private void Awake () {
		// Clouds are collected once here, so clouds added to the row later are never wired or
		// locked.
		_clouds = GetComponentsInChildren<Cloud>();

		foreach(Cloud cloud in _clouds)
		{
			cloud.onCloudPress += OnCloudPressed;
		}
	}

	//react on clouds being pressed
	private void OnCloudPressed(Cloud pressedCloud)
	{
		// if a cloud was selected, hide the others
		foreach(Cloud cloud in _clouds)
		{
			// Every cloud is locked, the pressed one too, so the row accepts only one choice until
			// Enable runs.
			if(cloud != pressedCloud)
				cloud.Disable();
		}

		pressedCloud.Disable();

		// remember which cloud was selected
		_selectedCloud = pressedCloud;
		// onCloudSelect is invoked without a null check, so a listener must be subscribed before
		// any cloud is pressed.
		onCloudSelect(this);
	}

	/// //////////////////////////////////////////////////////
	/// Public Stuff
	/// //////////////////////////////////////////////////////

	public void Display(int win)
	{
		// Only valid after a press; before that _selectedCloud is null.
		_selectedCloud.Display(win);
	}
	public void Enable()
	{
		foreach(Cloud cloud in _clouds)
		{
			cloud.Enable();
		}
	}
	public void Disable()
	{
		foreach(Cloud cloud in _clouds)
		{
			cloud.Disable();
		}
	}
	public Cloud GetSelectedCloud()
	{
		return _selectedCloud;
	}
	public Cloud[] getAllClouds()
	{
		return _clouds;
	}
	public void ShowSelected(bool isEnabled)
	{
		foreach(Cloud cloud in _clouds)
		{
			cloud.ShowSelected(isEnabled);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
