/*
 * Moves this object back and forth by width over duration seconds with a linear ping-pong iTween,
 * along x when lr is set and along y otherwise. speed holds the distance moved since the last
 * LateUpdate.
 */
using UnityEngine;

public class PlatformGame : MonoBehaviour {
	public float speed;
	public float width = 0.1f;
	public float duration = 4f;
	private Vector3 oldPosition;
	public bool lr = true;
	// Use this for initialization
	void Start () {
		if(lr){
			iTween.MoveAdd(this.gameObject, iTween.Hash("x", width, "time", duration, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));	
		}else{
			iTween.MoveAdd(this.gameObject, iTween.Hash("y", width, "time", duration, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));	
		}
		
	}
	
	void LateUpdate () {
		speed = Speed();
		// Saving the position after reading speed makes the next frame measure only that frame's
		// movement.
		oldPosition = transform.position;
	}

	public float Speed(){
		return (transform.position - oldPosition).magnitude;
	}
}
