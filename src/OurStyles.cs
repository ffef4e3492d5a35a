/*
 * Makes new GUI styles by copying the current skin's label and button styles and setting the given
 * font size; labels are also centred.
 */
using UnityEngine;

public class OurStyles {

	static public GUIStyle LABELCJ ( int fontSize ) {
		GUIStyle style = new GUIStyle( GUI.skin.label );
		style.alignment = TextAnchor.MiddleCenter;
		style.fontSize = fontSize;
		return style;
	}

	static public GUIStyle BUTTONBASE ( int fontSize ) {
		GUIStyle style = new GUIStyle( GUI.skin.button );
		style.fontSize = fontSize;
		return style;
	}
}
