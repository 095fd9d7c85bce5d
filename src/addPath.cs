using UnityEngine;

/// <summary>
/// Has no behaviour.
/// </summary>
public class addPath : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
}
