/*
 * Gives each of twelve pieces a shuffled start position and keeps its current position as
 * matchPosition. It then flies the pieces out one at a time with iTween, playing each piece's
 * sound. A new piece launches once more than 0.1 seconds have passed since myTime, which is reset
 * after each interval.
 */
using UnityEngine;

public class FlyPuzzle16 : MonoBehaviour {
	public GameObject[] pzl;
	public GameObject[] start;
	public float myTime;
	private float startTime;
	private float duration = 0.1f;
	private int nextPiece = 0;

	// Use this for initialization
	void Start () {
		startTime = Time.time;
		int[] numbers = {0,1,2,3,4,5,6,7,8,9,10,11};
		for(int i=0;i<12;i++) {
			int rnd1 = UnityEngine.Random.Range(0,12);
			int tmp = numbers[i];
			numbers[i] = numbers[rnd1];
			numbers[rnd1] = tmp;
		}
		
		for(int k=0;k<12;k++) {
			puzzle16 puzzle = pzl[k].GetComponent<puzzle16>();
			puzzle.matchPosition = pzl[k].transform.position;
			puzzle.startPosition = start[numbers[k]].transform.position;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// myTime starts at its inspector value, so the first launch waits until 0.1 seconds past
		// it.
		if(Time.time > myTime + duration){
			if(nextPiece<pzl.Length){
				puzzle16 puzzle = pzl[nextPiece].GetComponent<puzzle16>();
				iTween.MoveTo(pzl[nextPiece],puzzle.startPosition,1f);
				pzl[nextPiece].audio.Play();
				nextPiece++;
				Debug.Log(nextPiece);
			}
			myTime = Time.time;
		}
	}
}
