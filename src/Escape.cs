using UnityEngine;

public class Escape : MonoBehaviour {

	// Escape is also the phone's back key
	void Update () {
		if (Input.GetKeyDown( KeyCode.Escape )) Application.Quit();
	}
}
