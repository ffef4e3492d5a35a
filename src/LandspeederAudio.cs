/*
 * Keeps two looping sounds, thrust and hover, which start silent and follow values that other
 * scripts set: Awake publishes the component as instance, and Update eases volume and pitch toward
 * those values each frame.
 */
using UnityEngine;

public class LandspeederAudio : MonoBehaviour {

	static public LandspeederAudio instance;

	// written by LandspeederDrive and LandspeederHover every physics step
	public float thrust_volume_instantaneous = 0.0f;
	public float hover_1_volume_instantaneous = 0.0f;
	public float vehicle_speed_instantaneous = 0.0f;

	AudioSource thrust;
	AudioSource hover;

	void Awake () {
		instance = this;
		thrust = CreateLoop( "landspeeder_thrust" );
		hover = CreateLoop( "landspeeder_hover" );
	}

	AudioSource CreateLoop ( string name ) {
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = Resources.Load<AudioClip>( "Audio/" + name );
		source.loop = true;
		source.volume = 0.0f;
		source.Play();
		return source;
	}

	void Update () {
		// the sources follow the instantaneous values smoothly
		float smoothing = Time.deltaTime * 4.0f;
		// At 0.02 s per frame, smoothing is 0.08, so each value closes 8% of its gap per frame;
		// the target pitch for a speed of 20 is 1 + 20 × 0.05 = 2.
		thrust.volume = Mathf.Lerp( thrust.volume, thrust_volume_instantaneous, smoothing );
		hover.volume = Mathf.Lerp( hover.volume, hover_1_volume_instantaneous, smoothing );
		hover.pitch = Mathf.Lerp( hover.pitch, 1.0f + vehicle_speed_instantaneous * 0.05f, smoothing );
	}
}
