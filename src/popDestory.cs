using UnityEngine;

/// <summary>
/// Hides its object after destoryTime seconds and destroys it one second later.
/// </summary>
public class popDestory : MonoBehaviour {

    float startTime;
    public float destoryTime = 0.1f;

	// Use this for initialization
	void Start () {
        startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        if (Time.time > destoryTime + startTime)
        {
            this.gameObject.renderer.enabled = false;
        }

        // The extra second keeps the object alive, hidden, after it stops drawing.
        if (Time.time > destoryTime + startTime +1.0f)
        {
            Destroy(this.gameObject);
        }
	}
}
