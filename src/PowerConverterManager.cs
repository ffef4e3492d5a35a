/*
 * Runs a timed collection game in which one power converter object moves between the child spawn
 * points of a given transform. Create attaches the manager and sets the player, prefab and spawn
 * parent that Start and Update then read. Update cycles through a hidden wait, placing the
 * converter at the next shuffled spawn, and checking whether the player is within reach. When time
 * runs out or the player is gone, ApplyScoreToHighScore records the result, and OnGUI shows it
 * until the next placement clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PowerConverterManager : MonoBehaviour {
	const string s_PowerConverterHighScore = "PowerConverterHighScore";
	const float TimeStartingOut = 60.0f;
	const float TimePerPowerConverter = 10.0f;
	int HighScore;
	int Score;
	string s_Clue; // next destination clue
	string s_Results;
	float AvailableTime = 0;
	UnityEngine.Object PowerConverterPrefab;
	GameObject currentPowerConverter;
	GameObject player;
	Transform pcspawns;
	List<Transform> SpawnList = null;

	/// <summary>
	/// Fills the list from the children of pcspawns, then shuffles it by swapping each index except
	/// the last with a random index from the whole list.
	/// </summary>
	void ResetSpawnList() {
		SpawnList = new List<Transform>();
		foreach (Transform t in pcspawns) {
			SpawnList.Add( t );
		}
		for (int i = 0; i < SpawnList.Count - 1; i++) {
			int iTo = UnityEngine.Random.Range( 0, SpawnList.Count );
			if (i != iTo) {
				Transform swap = SpawnList[i];
				SpawnList[i] = SpawnList[iTo];
				SpawnList[iTo] = swap;
			}
		}
	}

	public static PowerConverterManager Create( Transform pcspawns, GameObject player ) {
		PowerConverterManager pcm = pcspawns.gameObject.AddComponent<PowerConverterManager>();
		pcm.player = player;
		pcm.PowerConverterPrefab = Resources.Load( "Models/powerconverter1/powerconverter1_prefab" );
		pcm.pcspawns = pcspawns;
		foreach (Transform t in pcspawns) {
			if (null != t.renderer) t.renderer.enabled = false;
			if (null != t.collider) t.collider.enabled = false;
		}
		return pcm;
	}

	void ApplyScoreToHighScore () {
		s_Results = string.Format( "Last Game Score: {0}", Score );
		AppEventLogger.SendAppEventTFA2( string.Format( "GameOver:{0}", Score ) );
		if (Score > HighScore) {
			AppEventLogger.SendAppEventTFA2( string.Format( "BestScore:{0}", Score ) );
			s_Results += "\nYou beat your best score!";
			HighScore = Score;
			PlayerPrefs.SetInt( s_PowerConverterHighScore, HighScore );
			CallAfterDelay.Action( 2.0f, delegate {
				AUDIO.Play( "20140901_achieve", 0.2f );
			} );
		}
		else {
			s_Results += string.Format( "\nBest Game Score: {0}", HighScore );
		}
		if (currentPowerConverter) {
			currentPowerConverter.SetActive( false );
			// Setting the wait to -5 delays the next placement to 7 seconds instead of 2, so the
			// results text stays on screen longer.
			waitTimer = -5.0f;
		}
	}
	void Start () {
		HighScore = PlayerPrefs.GetInt( s_PowerConverterHighScore, 0 );
		currentPowerConverter = Instantiate( PowerConverterPrefab ) as GameObject;
		currentPowerConverter.SetActive( false );
	}


	/// <summary>
	/// Counts the seconds the converter has been hidden; Update places it again once this reaches
	/// 2.
	/// </summary>
	float waitTimer = 0; // after you pick up a powerconverter
	void Update() {

		if (!currentPowerConverter.activeSelf) {
			waitTimer += Time.deltaTime;
			if (waitTimer < 2.0f) return;

			waitTimer = 0.0f;
			s_Results = null;
			// A new shuffle starts only after every spawn has been used. If pcspawns has no
			// children, the converter reappears at its old position.
			if (null == SpawnList || SpawnList.Count == 0) ResetSpawnList();
			if (null != SpawnList && SpawnList.Count > 0) {
				currentPowerConverter.transform.position = SpawnList[0].position;
				s_Clue = string.Format( "Next clue: {0}", SpawnList[0].name );
				SpawnList.RemoveAt( 0 );
				SlidingMessage.CreateInfo( s_Clue );
			}
			currentPowerConverter.SetActive( true);
		}

		if (null == player || !player) {
			ApplyScoreToHighScore();
			Destroy( this );
			return;
		}


		float dist = Vector3.Distance( player.transform.position, currentPowerConverter.transform.position );
		if (dist < 2.5f) {
			currentPowerConverter.SetActive( false );
			s_Clue = null;
			// With no time left, a pickup starts a game at 60 seconds and score 0; later pickups
			// add 10 seconds each. The starting pickup also counts, so it makes the score 1.
			if (AvailableTime <= 0.0f) {
				AvailableTime = TimeStartingOut;
				Score = 0;
				AppEventLogger.SendAppEventTFA2( "StartGame" );
				AUDIO.Play( "20140901_zoing", 0.05f );
				SlidingMessage.CreateInfo( "POWER CONVERTER GAME STARTED!" );
			}
			else {
				AUDIO.Play( "20140901_coinish", 0.2f );
				AvailableTime += TimePerPowerConverter;
				SlidingMessage.CreateInfo( "Extra time added..." );
			}
			Score++;
		}

		// Example: with 0.3 seconds left and a 0.5 second frame, time drops to -0.2 and the game
		// ends once, because later frames skip this block.
		if (AvailableTime > 0.0f) {
			AvailableTime -= Time.deltaTime;
			if (AvailableTime <= 0.0f) {
				// time has run out, but we don't just end, we provide the "your score:" popup first
				ApplyScoreToHighScore();
			}
		}

		if (null != currentPowerConverter) {
			currentPowerConverter.transform.localRotation = Quaternion.Euler( 0.0f, Time.time * 180.0f, 0.0f );
		}
	}

	void OnGUI () {
		int FontSize = 11;
		Rect r = new Rect( Screen.width * 0.30f, Screen.height * 0.01f, Screen.width * 0.40f, Screen.height * 0.12f );
		GUI.color = LandspeederHUD.colorDark;
		if (null != s_Results) {
			GUI.Label( r, s_Results, OurStyles.LABELCJ( FontSize ) );
			return;
		}
		else if (AvailableTime <= 0.0f) {
			if (SETTINGS.visible <= 0.0f) return;
			GUI.color = LandspeederHUD.colorDark;
		}


		if (AvailableTime <= 0.0f) {
			string s = string.Format( "Collect power converters!\nBest score: {0}", HighScore );
			if (null != s_Clue) s += "\n" + s_Clue;
			GUI.Label( r, s, OurStyles.LABELCJ( FontSize ) );
		}
		else {
			int iTime = (int)AvailableTime;
			if (iTime < 0) iTime = 0;
			string sTime = string.Format( "{0}:{1:00}", iTime / 60, iTime % 60 );
			string s = string.Format( "Score: {0}  Time: {1}  Best: {2}", Score, sTime, HighScore );
			if (null != s_Clue && AvailableTime > 0.0f) s += "\n" + s_Clue;
			GUI.Label( r, s, OurStyles.LABELCJ( FontSize ) );
		}
	}
}
