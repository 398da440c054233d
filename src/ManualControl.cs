using UnityEngine;


public class ManualControl : MonoBehaviour 
{
	public EasyJoystick Joystick;

	void Update () 
	{

		//Shutdown joystick visibility
		if(Application.platform==RuntimePlatform.WindowsPlayer 
		   && Joystick!=null)
		{
			// Disable the visibility of the Virtual Joystick
			Joystick.visible = false;
			
			// Keyboard axes, each in -1..1, are fed to the joystick every frame in place of touch.
			Joystick.On_Manual(new Vector2(Input.GetAxis("Horizontal"),Input.GetAxis("Vertical")));
		}
	}
}
