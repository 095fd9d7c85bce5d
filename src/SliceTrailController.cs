using UnityEngine;

public class SliceTrailController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Removes the trail; it is public so others can call it when the trail is done.
	/// </summary>
	public void destroyTrail()
	{
		Destroy(this.gameObject);
	}
}
