/*
 * Turns the object every frame so its forward axis faces the main camera. player1119 disables this
 * on score copies so they keep a fixed rotation.
 */
using UnityEngine;

public class LookAtCam : MonoBehaviour {

	void Update () {
        transform.LookAt(Camera.main.transform);
	}
}
