using UnityEngine;

public class ExitButton : MonoBehaviour {

	void OnEnable()
	{
		// Event subscription
		EasyButton.On_ButtonUp += On_ButtonUp;
	}

	// unsubcribe events when the component is inactive
	void OnDisable()
	{
		EasyButton.On_ButtonUp -= On_ButtonUp;
	}

	void OnDestroy()
	{
		EasyButton.On_ButtonUp -= On_ButtonUp;
	}


	
	/// <summary>
	/// Fires on release of any EasyButton, since buttonName is not checked.
	/// </summary>
	void On_ButtonUp(string buttonName)
	{
		Application.LoadLevel("StartMenu");
	}

}
