/*
 * Turns off global physics gravity, then spawns a random prefab from pop at this object's
 * position: first after myTime seconds, then about once per second.
 */
using UnityEngine;

public class GeneratePop : MonoBehaviour {

    public GameObject[] pop;

    float startTime;
    public float myTime=8.0f;
    // Use this for initialization
    void Start () {
        startTime = Time.time;
        // Physics.gravity is global, so this affects every rigidbody in the scene.
        Physics.gravity = new Vector3(0, 0, 0);
    }
	
	// Update is called once per frame
	void Update () {
        if(Time.time>myTime+startTime){

            // Random.Range(0,3) yields 0 to 2, so pop needs at least three entries.
            int rand =Random.Range(0,3);
            GameObject bubble = Instantiate(pop[rand], transform.position, Quaternion.identity) as GameObject;
            // Appending the current time gives each spawned copy its own name.
            bubble.name += Time.time;
            // With myTime 8, spawns happen once Time.time passes 8, then 9, then 10 seconds after
            // start, and so on.
            myTime += 1;
        }
	}
}
