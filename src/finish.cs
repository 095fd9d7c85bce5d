using UnityEngine;

public class finish : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if(other.name == "finish"){
			// Needs a ThirdPersonController on this object; without one, TPC is null and the call
			// throws.
			ThirdPersonController TPC = this.gameObject.GetComponent<ThirdPersonController>();
			TPC.Finish();
			Debug.Log(other.name);
			Application.LoadLevel("1101");
		}
	}
}
