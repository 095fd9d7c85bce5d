/*
 * Pushes a physics body sideways with the arrow keys and makes it jump with space, but only while
 * it touches an object named Ground. Start sets global gravity. Each frame the body is pinned to z
 * 0, and it parents itself to the Ground it lands on so it rides along with it.
 */
using UnityEngine;
 
public class CharController : MonoBehaviour {
	
	bool grounded;
	
	public float jumpForce = 900f;
	public float moveSpeed = 20f;

	// Use this for initialization
	void Start () {
		Physics.gravity = new Vector3(0, -60f, 0);
		rigidbody.angularDrag = 7;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown("right") || Input.GetKeyDown("left")) {
			// A new arrow press clears any leftover spin before the next push.
			rigidbody.angularVelocity = Vector3.zero;
		}		
		
		if(grounded){
			if(Input.GetKey("right")) {
				// Force scales with deltaTime, so at 60 fps the default moveSpeed of 20 adds about
				// 0.33 per frame.
				rigidbody.AddForce(new Vector3(moveSpeed * Time.deltaTime, 0, 0));	
			}
										
			if(Input.GetKey("left")) {
				rigidbody.AddForce(new Vector3(-moveSpeed * Time.deltaTime, 0, 0));	
			}
									  
			if(Input.GetKeyDown("space")) {
				rigidbody.AddForce(new Vector3(0, jumpForce, 0));
			}
		}

		Vector3 pos = transform.position;
		pos.z = 0f;
		transform.position = pos;
	}
	
	void OnCollisionStay(Collision collisionInfo) {
		if(collisionInfo.gameObject.name== "Ground"){
			grounded = true;
		}
	}
	
	void OnCollisionEnter(Collision collisionInfo) {
		if(collisionInfo.gameObject.name== "Ground"){
			grounded = true;
	        transform.parent = collisionInfo.transform;
		}
	}
	
	void OnCollisionExit(Collision collisionInfo) {
		if(collisionInfo.gameObject.name== "Ground"){
			// Leaving Ground unparents the body and clears grounded, so moves and jumps stop until
			// the next contact.
			transform.parent = null;
			grounded = false;	
		}
	}

}
