// Stand-in for the analytics service: each event is written to the log.
using UnityEngine;

public class AppEventLogger {

	static public void SendAppEventTFA2 ( string text ) {
		Debug.Log( "AppEvent: " + text );
	}
}
