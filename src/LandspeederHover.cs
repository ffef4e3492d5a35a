using UnityEngine;

public class LandspeederHover : MonoBehaviour {

	public Transform[] forceFields;
	private int raycastMask;

	private float GroundContactTimer = 0.0f;
	/// <summary>
	/// Static, so one value is shared by every instance. The drive code reads it to decide whether
	/// thrust and turning apply.
	/// </summary>
	public static bool RepellersInContactWithGround = false;

	enum RepellerDistanceFunction {
		LINEAR,
		QUADRATIC,
		MAXIMUM
	}
	const string s_RepellerDistanceFunction = "RepellerDistanceFunction";
	/// <summary>
	/// Reads PlayerPrefs on every access. A stored value below zero, or at or above MAXIMUM, reads
	/// back as LINEAR.
	/// </summary>
	RepellerDistanceFunction repellerDistanceFunction {
		get {
			int ret = PlayerPrefs.GetInt( s_RepellerDistanceFunction, 0 );
			if (ret < 0) ret = 0;
			if (ret >= (int)RepellerDistanceFunction.MAXIMUM) ret = 0;
			return (RepellerDistanceFunction)ret;
		}
		set {
			PlayerPrefs.SetInt( s_RepellerDistanceFunction, (int)value );
		}
	}

	void Start () {
		// Mask covering every layer except "Ignore Raycast".
		raycastMask = ~(1 << LayerMask.NameToLayer( "Ignore Raycast" ));
	}

	void FixedUpdate () {
		float rayLength = 3.0f;
		float forceAmount = 12.0f;
		Vector3 rayDirection = transform.rotation * Vector3.down;

		// using an inverse square function pushes very hard as we get to zero
		// using the original linear function allows the ground to draw within one "rayLength" of the craft
		//    which starts to feel nice and floaty and allows us to jump up onto cliffs of height "rayLength"

		if (repellerDistanceFunction == RepellerDistanceFunction.QUADRATIC) forceAmount *= 2.8f;

		float cumulative_distance = 0.0f;
		for (int i = 0; i < forceFields.Length; i++) {
			Transform t = forceFields[i];
			RaycastHit hit;
			if (Physics.Raycast( new Ray( t.position, rayDirection ), out hit, rayLength, raycastMask )) {
				// The value is 1 when the ground is at the repeller and 0 at full ray length. For
				// example, a hit 1.5 away with rayLength 3 gives 0.5, or 0.25 when QUADRATIC.
				float dist = (rayLength - Vector3.Distance( hit.point, t.position )) / rayLength;
				if (dist < 0.0f) dist = 0.0f;
				if (dist > 1.0f) dist = 1.0f;
				cumulative_distance += dist;

				if (repellerDistanceFunction == RepellerDistanceFunction.QUADRATIC) {
					dist = dist * dist;
				}
				rigidbody.AddForceAtPosition( Vector3.up * dist * forceAmount, t.position ); 
				// Any hit refreshes a one-second grace period, so ground contact stays true for
				// about a second after the last hit.
				GroundContactTimer = 1.0f;
			}
		}
		if (forceFields.Length > 0) {
			// Averaged over all repellers, with misses counting as 0.
			cumulative_distance /= forceFields.Length;
			LandspeederAudio.instance.hover_1_volume_instantaneous = cumulative_distance;
			LandspeederAudio.instance.vehicle_speed_instantaneous = rigidbody.velocity.magnitude;
		}

		RepellersInContactWithGround = false;
		if (GroundContactTimer >= 0.0f) {
			RepellersInContactWithGround = true;
			GroundContactTimer -= Time.deltaTime;
		}

	}

	void OnGUI () {
		if (SETTINGS.visible <= 0.0f) return;

		GUI.color = LandspeederHUD.colorLight;
		Rect rButton = new Rect( Screen.width * 0.79f, Screen.height * 0.01f, Screen.width * 0.20f, Screen.width * 0.07f );
		if (GUI.Button( rButton, string.Format( "Repellers:\n{0}", repellerDistanceFunction ), OurStyles.BUTTONBASE( 11 ) )) {
			AUDIO.PlayTap();
			// Stepping past the last mode stores MAXIMUM, which the getter reads back as LINEAR,
			// so the button cycles.
			repellerDistanceFunction = repellerDistanceFunction + 1; // have to add one enum until it overflows
			AppEventLogger.SendAppEventTFA2( string.Format( "repellers:{0}", repellerDistanceFunction ) );
		}
	}
}
