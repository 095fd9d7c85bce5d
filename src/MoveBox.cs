/*
 * A tenth of a second after Start, tweens this object to a fixed point over two seconds with
 * iTween.
 */
using UnityEngine;
using System.Collections;

public class MoveBox : MonoBehaviour
{
	private const float destX = 0.9270427f;
	private const float destY = -0.684292f;
	private const float destZ = -2.023823f;

	void Start()
	{
		StartCoroutine(moveBox());
	}

	void Update()
	{
	}

	IEnumerator moveBox()
	{
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(gameObject,iTween.Hash("x",destX,"y",destY,"z",destZ,"time",2.0f));
	}
}
