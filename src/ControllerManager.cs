using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One controller per concrete type, keyed by GetType().ToString(). A second controller of the same
/// type is not added; only a warning is logged.
/// </summary>
public class ControllerManager {

	// Dictionary of controllers. Key - name (type) of an controller. 
	// Value - is an controller object
	private Dictionary<string,Controller> controllersBase = null;

	// Constructor is used to allocate memmory for controllersBase dictionary
	public ControllerManager() {
 		this.controllersBase = new Dictionary<string,Controller>();
	}
	
	// Add new controller to controllerBase dictinary
	public void AddControllerToControllerBase ( Controller controller ) {

		// If dictionary does not have this controller
		if( !controllersBase.ContainsKey( controller.GetType().ToString() ) ){

			// Add it to dictionary
       		this.controllersBase.Add( controller.GetType().ToString(), controller );

     	} else {
			
			// IF dictionary already has controller - display warning message.
			ConsoleLogHandler.WarningMessage("Controller " + controller.GetType().ToString() + 
			                                 " already in controllerBase");
		}
	}

	// Return controller by name of controller
	public Controller getController (string name) {
		
		// If dictionary contains controller with argument controller name
		if( controllersBase.ContainsKey( name ) ){

			// Controller found - return controller
			ConsoleLogHandler.DebugMessage ( "Controller:" + name + " has been found!" );
			// The name must match the type's string exactly.
			return controllersBase [name]; 
		}

		// If no controller found - Display an error.
		ConsoleLogHandler.ErrorMessage ( "Can't find controller:" + name +" :(" );
		// Callers get null when nothing matches. With DEBUG_MODE off, no error is logged.
		return null; 
	}

	// Initialize all controllers in dictionary
	public void InitControllers(){

		// Move thru all controllers in dictionary
		foreach (KeyValuePair<string, Controller> element in controllersBase){
			 
			// if controllerBase contains controller with element value - Execute function
			if(controllersBase.ContainsKey(element.Key)){ controllersBase[ element.Key ].init(); }
			
		}
	}

}
