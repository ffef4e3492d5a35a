/*
 * At start adds Escape, then attaches WaterByNormalsOnly to the object named Ocean.
 */
using UnityEngine;

public class ztestonly_ocean : MonoBehaviour {
	
	void Start () {
		gameObject.AddComponent<Escape>();
		GameObject ocean = GameObject.Find("Ocean");
		ocean.AddComponent<WaterByNormalsOnly>();
    }
}
