using UnityEngine;

public class LandspeederDrive : MonoBehaviour {

	bool inputForward = false;
	bool inputBackward = false;
	bool inputLeft = false;
	bool inputRight = false;

	Rect r_Forward;
	Rect r_Backward;
	Rect r_Left;
	Rect r_Right;
	Texture2D t2d_arrow_up;

	public GameObject engines;
	float currentPower = 0.0f;

	float DrivePower = 30.0f;
	float BackupPower = 30.0f;
	float TurningPower = 5.0f;

	void Start () {
		t2d_arrow_up = Resources.Load( "Textures/uibuttons/20141005_half_circle_up") as Texture2D;
	}

	void CollectInputsKeyboard () {
		if (Input.GetKey( KeyCode.UpArrow ) || Input.GetKey( KeyCode.W )) inputForward = true;
		if (Input.GetKey( KeyCode.DownArrow ) || Input.GetKey( KeyCode.S )) inputBackward = true;

		if (Input.GetKey( KeyCode.LeftArrow ) || Input.GetKey( KeyCode.A )) inputLeft = true;
		if (Input.GetKey( KeyCode.RightArrow ) || Input.GetKey( KeyCode.D )) inputRight = true;
	}


	void CollectInputsTouchScreen () {
		int nTouches = Input.touches.Length;
		for (int i = 0; i < nTouches; i++) {
			CheckOneTouch( Input.touches[i].position );
		}
	}

	void CheckOneTouch ( Vector2 pos ) {
		Rect r_f = r_Forward;
		Rect r_b = r_Backward;
		Rect r_l = r_Left;
		Rect r_r = r_Right;
		// arrows are in a circle... adjust fat corners to be more fat.
		r_f.height = r_f.height * 0.75f;
		r_b.y += r_b.height * 0.25f;
		r_b.height = r_b.height * 0.75f;
		r_l.width = r_l.width * 0.75f;
		r_r.x += r_r.width * 0.25f;
		r_r.width = r_r.width * 0.75f;

		pos = new Vector3( pos.x, Screen.height - pos.y );

		if (r_f.Contains( pos )) inputForward = true;
		if (r_b.Contains( pos )) inputBackward = true;

		if (r_l.Contains( pos )) inputLeft = true;
		if (r_r.Contains( pos )) inputRight = true;
	}



	void ApplyInputsAsForcesAndTorques () {

		float audioInstant = 0.0f;

		if (inputForward) {
			rigidbody.AddForce( transform.rotation * Vector3.forward * DrivePower );
			audioInstant = 1.0f;
		}
		if (inputBackward) {
			rigidbody.AddForce( transform.rotation * Vector3.back * BackupPower );
			audioInstant = 0.6f;
		}
		LandspeederAudio.instance.thrust_volume_instantaneous = audioInstant;

		rigidbody.angularDrag = 4.0f;
		if (inputLeft) {
			rigidbody.angularDrag = 0.2f;
			rigidbody.AddTorque( Vector3.down * TurningPower );
		}
		else if (inputRight) {
			rigidbody.angularDrag = 0.2f;
			rigidbody.AddTorque( Vector3.up * TurningPower );
		}

		inputForward = inputBackward = inputLeft = inputRight = false;
	}

		
	
	void FixedUpdate () {
		CollectInputsKeyboard();
		CollectInputsTouchScreen();
	
		bool bApplyPower = false;
		// we can't apply any acceleration, left-right or forward-back, if all repellors are off the ground
		if (LandspeederHover.RepellersInContactWithGround) {
			bApplyPower = (inputForward || inputBackward);
			ApplyInputsAsForcesAndTorques();
		}
		else {
			LandspeederAudio.instance.thrust_volume_instantaneous = 0.0f;
		}
		float target = bApplyPower ? 1.0f : 0.0f;
		currentPower = Mathf.Lerp( currentPower, target, Time.deltaTime * 5.0f );
		if ((null != engines) && (null != engines.renderer)) {
			engines.renderer.material.color = Color.Lerp( Color.black, Color.red, currentPower );
		}
	}

	void OnGUI () {
		GUI.color = LandspeederHUD.colorLight;


#if !UNITY_IPHONE
		if (Application.isMobilePlatform == false) {
			GUI.color = LandspeederHUD.colorLight;
			if (Time.timeSinceLevelLoad < 5.0f) {
				Rect rlab = new Rect( Screen.width * 0.01f, Screen.height * 0.94f, Screen.width * 0.98f, Screen.height * 0.05f );
				GUI.Label( rlab, "Arrow keys to move around... be careful!", OurStyles.LABELCJ( 12 ) );
			}
			return;
		}
#endif

		//		Button arrow size depends on the width of the screen.
		float butwid = Screen.width * 0.18f;
		Rect rbut = new Rect( Screen.width * 0.01f, 0.0f, butwid, butwid );
		rbut.y = Screen.height * 0.99f - butwid;
		r_Left = rbut;
		GUI.matrix = Matrix4x4.identity;
		GUIUtility.RotateAroundPivot( -90.0f, r_Left.center );
		GUI.DrawTexture( r_Left, t2d_arrow_up );

		r_Right = r_Left;
		r_Right.x += r_Right.width * 0.8f;
		GUI.matrix = Matrix4x4.identity;
		GUIUtility.RotateAroundPivot( 90.0f, r_Right.center );
		GUI.DrawTexture( r_Right, t2d_arrow_up );

		r_Backward = r_Left;
		r_Backward.x = Screen.width * 0.99f - r_Backward.width;
		GUI.matrix = Matrix4x4.identity;
		GUIUtility.RotateAroundPivot( 180.0f, r_Backward.center );
		GUI.DrawTexture( r_Backward, t2d_arrow_up );

		r_Forward = r_Backward;
		r_Forward.y -= r_Forward.height * 0.8f;
		GUI.matrix = Matrix4x4.identity;
		GUI.DrawTexture( r_Forward, t2d_arrow_up );
	}
}
