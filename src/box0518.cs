/*
 * Places this object at a random hide point and stops TS's animation. Each frame it then casts a
 * ray toward negative z. The first hit on a CubeScreen-tagged collider plays t0504, stops
 * GameSound in favor of this object's sound, and loads the next scene after 2.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class box0518 : MonoBehaviour
{
	public Transform[] hidePoint;
	GameObject tommy;
	bool canLoadNext = true;

	void Start()
	{
		tommy = GameObject.Find("TS");		
		transform.position = hidePoint[Random.Range(0, hidePoint.Length)].position;
		tommy.animation.Stop();
	}

	void Update()
	{
		RaycastHit hit;
		if (Physics.Raycast(transform.position, -Vector3.forward, out hit, 100))
		{
			if (hit.collider.tag == "CubeScreen" && canLoadNext)
			{
				tommy.animation.Play("t0504");
				GameObject.Find("GameSound").audio.Stop();
				audio.Play();				
				StartCoroutine(LoadNextScene0207());
				// Clearing canLoadNext keeps later hits from restarting the load.
				canLoadNext = false;
			}
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Vector3 direction = transform.TransformDirection(Vector3.forward) * 5;
		Gizmos.DrawRay(transform.position, direction);
	}

	IEnumerator LoadNextScene0207()
	{
		yield return new WaitForSeconds(2.5f);
		Application.LoadLevelAsync(GameObject.Find("SpriteForward").GetComponent<TouchNext>().target);
	}
}
