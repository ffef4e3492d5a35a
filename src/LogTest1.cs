using UnityEngine;
using System.Collections;

public class LogTest1 : MonoBehaviour {

	const float ySpacing = 0.75f;

	public static int currentY = 0;

	/// <summary>
	/// Returns null for a bad orientation or log number. An X or Y that fails to parse becomes 0.
	/// </summary>
	public static GameObject CreateLog( string s ) {
		// logs get created based on a string made for easy serialization
		// valid format is:  log=orientation,logno,locationx,locationy
		// example:  log=v,2,1,3: put log number 2 with a 90-degree rotation (vertical), located at square 1,3
		s = s.Substring( 4 ); // remove prefix log=
		// The string must start with a four-character prefix. Shorter input throws in Substring.
		string[] parts = s.Split( ',' );
		if (parts.Length != 4) {
			Debug.LogError( string.Format( "CreateLog: expected params orientation, N, X, Y, got {0}", s ) );
			return null;
		}
		float rot = 0.0f;
		if (parts[0].ToLower() == "v") rot = 90.0f;
		else if (parts[0].ToLower() == "h") rot = 0.0f;
		else {
			Debug.LogError( string.Format( "CreateLog: bad orientation, expected either 'h' or 'v', got {0}", parts[0] ) );
			return null;
		}
		int logNo = -1;
		// -1 is the unset marker, so it is rejected.
		if (!int.TryParse( parts[1], out logNo ) || logNo == -1) {
			Debug.LogError( string.Format( "CreateLog: bad logno, expected number, got '{0}'", parts[1] ) );
			return null;
		}
		int X, Y;
		int.TryParse( parts[2], out X );
		int.TryParse( parts[3], out Y );
		// Negated so grid rows run toward -Z.
		Y = -Y;
		GameObject go = new GameObject( string.Format( "log={0}", s ) );
		// if this was production code we would lazy-load the Object
		GameObject glog = Instantiate( Resources.Load( string.Format( "Models/20141004_logs/20141004_log{0}", logNo ) ) ) as GameObject;
		glog.transform.parent = go.transform;
		go.transform.localRotation = Quaternion.Euler( 0.0f, rot, 0.0f );
		// Grid squares are 2 units apart and levels are 0.75 apart. For example, "log=v,2,1,3" at
		// level 1 lands at (2, 0.75, -6).
		go.transform.position = new Vector3( X * 2.0f, currentY * ySpacing, Y * 2.0f );
		return go;
	}

	IEnumerator Start () {
		AUDIO.Purge();
		// The static level survives scene reloads, so it is reset here.
		currentY = 0;
		gameObject.AddComponent<Escape>();
		gameObject.AddComponent<ReloadScene>();
		// five rounds of stacked logs, two levels per round
		for (int i = 0; i < 5; i++) {
			CreateLog( "log=v,5,0,2" );
			// Spreads the creation out to one log per frame.
			yield return null;
			CreateLog( "log=v,5,10,2" );
			yield return null;
			CreateLog( "log=v,1,2,4" );
			yield return null;
			CreateLog( "log=v,1,4,4" );
			yield return null;
			currentY++; // add a level as we continue
			yield return null;
			CreateLog( "log=h,11,5,0" );
			yield return null;
			CreateLog( "log=h,3,1,4" );
			yield return null;
			CreateLog( "log=h,7,7,4" );
			yield return null;
			currentY++; // add a level as we continue
			yield return null;
		}
	}
}
