/*
 * Every frame, places the up and dn children symmetrically about the parent's origin from the open
 * flag: y = ±1.8 when open and ±1.44 when closed. The switch between the two is instant.
 */
using UnityEngine;

public class Shutter : MonoBehaviour {

	public bool open;

	public Transform up;
	public Transform dn;

	 float openY;
	float closeY;
	void Start () {
		// These offsets are set in code, not in the inspector, so changing them means editing them
		// here.
		openY = 1.8f;
		closeY = 1.44f;
	}
	
	// Update is called once per frame
	void Update () {
		if (open) {
			up.localPosition = new Vector3(0f, openY, 0f);
			dn.localPosition = new Vector3(0, -openY, 0f);
		} else {
			up.localPosition = new Vector3(0, closeY, 0f);
			dn.localPosition = new Vector3(0, -closeY, 0f);
		}
	}
}
