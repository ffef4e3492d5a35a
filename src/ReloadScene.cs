/*
 * Draws a Reload button in the top-left corner that reloads the current level when clicked.
 */
using UnityEngine;

public class ReloadScene : MonoBehaviour {

	void OnGUI () {
		Rect r = new Rect( Screen.width * 0.01f, Screen.height * 0.01f, Screen.width * 0.15f, Screen.height * 0.08f );
		if (GUI.Button( r, "Reload", OurStyles.BUTTONBASE( 11 ) )) {
			Application.LoadLevel( Application.loadedLevel );
		}
	}
}
