/*
 * Holds a puzzle piece's target and start positions, plus whether the piece currently sits
 * matched.
 */
using UnityEngine;

public class puzzle16 : MonoBehaviour {
	public Vector3 matchPosition;
	public Vector3 startPosition;
	public bool match;
}
