using UnityEngine;
using System.Collections;

public class box : MonoBehaviour
{
	public Transform[] hidePoint;
	bool canLoadNext = true;

	void Start()
	{
		// Random.Range with int bounds excludes the maximum, so the index is valid; an empty
		// hidePoint array would throw here.
		transform.position = hidePoint[Random.Range(0, hidePoint.Length)].position;
	}

	void Update()
	{
		RaycastHit hit;
		// The box detects the screen-covering cube by casting toward negative z; the hit only
		// counts once, guarded by canLoadNext.
		if (Physics.Raycast(transform.position, -Vector3.forward, out hit, 100))
		{
			if (hit.collider.tag == "CubeScreen" && canLoadNext)
			{
				StartCoroutine(LoadNextScene0207());
				GameObject.Find("GameSound").audio.Stop();
				audio.Play();					
				// Cleared after starting the coroutine so later frames that still hit the cube do
				// not start a second scene load.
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
		// Delay lets the found sound play before the next scene starts loading.
		yield return new WaitForSeconds(4.8f);
		Application.LoadLevelAsync(GameObject.Find("SpriteForward").GetComponent<TouchNext>().target);
	}
}
