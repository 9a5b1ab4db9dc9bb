using UnityEngine;

// Class that allows to print debug messages. It have 3 different message types.
public class ConsoleLogHandler 
{
	// DEBUD - Display log message
	public static void DebugMessage ( string message ) {
		// All three levels, errors included, are dropped unless DEBUG_MODE is on.
		// MVCEngine.instance must exist before any call.
		if ( MVCEngine.instance.DEBUG_MODE ) {
			Debug.Log (message);
		}
	}
	
	// WARNING - Display warning message
	public static void WarningMessage ( string message ) {
		if ( MVCEngine.instance.DEBUG_MODE ) {
			Debug.LogWarning (message);
		}
	}

	// ERROR - Display error message
	public static void ErrorMessage ( string message ) {
		if ( MVCEngine.instance.DEBUG_MODE ) {
			Debug.LogError (message);
		}
	}
}
