/*
 * Holds two shared colors that the game's GUI code draws text with.
 */
using UnityEngine;

public class LandspeederHUD : MonoBehaviour {

	static public Color colorLight = Color.white;
	static public Color colorDark = Color.black;
}
