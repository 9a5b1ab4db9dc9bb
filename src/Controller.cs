using UnityEngine;

/// <summary>
/// Base for controllers. ControllerManager.InitControllers calls init, and the default does
/// nothing.
/// </summary>
public class Controller : MonoBehaviour 
{
	// This method is called by MVCEngine always when game start
	// This method is used for controller setup and etc...
	public virtual void init(){
		// Why virtual? - All controllers can have this method -
		// if controller doesen't need setup or something it just 
		// wont be overrided

	}
}
