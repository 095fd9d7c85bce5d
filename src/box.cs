using UnityEngine;
using System.Collections;

public class box : MonoBehaviour
{
	public Transform[] hidePoint;
	bool loadNextCount = true;

	void Start()
	{
		// Random.Range with int bounds excludes the maximum, so hideIndex is a valid index; an empty
		// hidePoint array would throw here.
		int hideIndex = Random.Range(0, hidePoint.Length);
		transform.position = hidePoint[hideIndex].position;
	}

	void Update()
	{
		RaycastHit hit;
		// The box detects the screen-covering cube by casting toward negative z; the hit only
		// counts once, guarded by loadNextCount.
		if (Physics.Raycast(transform.position, -Vector3.forward, out hit, 100))
		{
			if (hit.collider.tag == "CubeScreen" && loadNextCount)
			{
				StartCoroutine(LoadNextScene0207());
				GameObject.Find("GameSound").audio.Stop();
				audio.Play();					
				// Cleared after starting the coroutine so later frames that still hit the cube do
				// not start a second scene load.
				loadNextCount = false;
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
		TouchNext tn = GameObject.Find("SpriteForward").GetComponent<TouchNext>();
		Application.LoadLevelAsync(tn.target);
	}
}
