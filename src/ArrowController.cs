/*
 * Keeps a marker parked at hidePosit until setObject gives it a target. Each frame it then follows
 * that object at the given offset and spins about Y at 360 degrees per second.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour {
	private GameObject objCh;
	private Vector3 addPosit;
	private Vector3 hidePosit = new Vector3(1.0f, 2.5f, 0.0f);

	// Use this for initialization
	void Start () {
		objCh = null;
		transform.position = hidePosit;
	}
	
	// Update is called once per frame
	void Update () {
		if(objCh != null){
			transform.position = objCh.transform.position + addPosit;
			transform.Rotate(new Vector3(0.0f, 360.0f * Time.deltaTime, 0.0f));
		}
	}

	public void setObject(GameObject obj, Vector3 addPosition){
		if(obj != null){
			addPosit = addPosition;
		}else{
			transform.position = hidePosit;
		}
		objCh = obj;
	}
}
