/*
 * Shows a centred text label near the bottom of the screen for three seconds: CreateInfo spawns
 * it, Update ages it and then destroys it, and OnGUI draws it sliding in.
 */
using UnityEngine;

public class SlidingMessage : MonoBehaviour {

	const float Duration = 3.0f;
	string text;
	float age = 0.0f;

	static public SlidingMessage CreateInfo ( string text ) {
		SlidingMessage sm = new GameObject( "SlidingMessage" ).AddComponent<SlidingMessage>();
		sm.text = text;
		return sm;
	}

	void Update () {
		age += Time.deltaTime;
		if (age > Duration) Destroy( gameObject );
	}

	void OnGUI () {
		// slides in from the right over the first half second
		float slide = Mathf.Lerp( 1.0f, 0.0f, age * 2.0f );
		// At age 0.25, slide is 0.5, so the label starts at 60% of the screen width.
		Rect r = new Rect( Screen.width * (0.1f + slide), Screen.height * 0.8f, Screen.width * 0.8f, Screen.height * 0.1f );
		GUI.color = LandspeederHUD.colorDark;
		GUI.Label( r, text, OurStyles.LABELCJ( 14 ) );
	}
}
