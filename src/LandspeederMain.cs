/*
 * On Start, empties the sound cache, enables quitting on Escape, and hands the spawns and player
 * on.
 */
using UnityEngine;

public class LandspeederMain : MonoBehaviour {

	public Transform pcspawns;
	public GameObject player;

	void Start () {
		AUDIO.Purge();
		gameObject.AddComponent<Escape>();
		PowerConverterManager.Create( pcspawns, player );
	}
}
