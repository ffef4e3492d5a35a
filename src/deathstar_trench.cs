/*
 * Builds a looping trench scene by loading the trench and TIE prefabs and hiding the home marker,
 * then each frame turns the trench pivot about X and sways the TIE around a point 10 units along Z
 * from home.
 */
using UnityEngine;
using System.Collections;

public class deathstar_trench : MonoBehaviour {
    
    Transform trench;
    Transform home;

    private IEnumerator Start() {
        gameObject.AddComponent<Escape>();
        GameObject go = Instantiate(Resources.Load("Models/20150619_deathstar_trench1/20150619_deathstar_trench1_prefab")) as GameObject;
        trench = go.transform.Find("pivot");
        home = go.transform.Find("home");
        home.gameObject.SetActive(false);
        GameObject tie = Instantiate(Resources.Load("Models/20150619_tie1/20150619_tie1_prefab")) as GameObject;
        float angle = 0f;
        while(true) {
            // Scaled by frame time, so the angle falls 50 degrees per second whatever the frame
            // rate.
            angle -= 50f*Time.deltaTime;
            trench.localRotation = Quaternion.Euler(angle, 0f, 0f);
            float angle1 = Time.time*1.2f;
            float angle2 = Time.time*0.8f;
            tie.transform.position = home.position + new Vector3(Mathf.Sin(angle1)*2f, Mathf.Cos(angle2)*3f, 10f);
            yield return null;
        }
    }
}
