/*
 * Runs an action once after a delay: Action spawns an object whose Update counts down frame time,
 * calls the action at zero or below, and then destroys itself.
 */
using UnityEngine;

public class CallAfterDelay : MonoBehaviour {

	float delay;
	System.Action action;

	static public CallAfterDelay Action ( float delay, System.Action action ) {
		CallAfterDelay cad = new GameObject( "CallAfterDelay" ).AddComponent<CallAfterDelay>();
		cad.delay = delay;
		cad.action = action;
		return cad;
	}

	void Update () {
		delay -= Time.deltaTime;
		if (delay > 0.0f) return;
		action();
		Destroy( gameObject );
	}
}
