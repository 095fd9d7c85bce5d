/*
 * Runs a twelve-piece drag puzzle: pieces begin at shuffled start spots and snap to their recorded
 * matchPosition when dropped close enough. Touch input raycasts every frame and drags the Moveable
 * piece it hits. Away from iPhone and Android, a mouse press starts the DragObject coroutine
 * instead. Each piece's puzzle16 holds its match flag, and once all twelve are matched, the scene
 * named by SpriteForward's TouchNext loads after two seconds.
 */
using UnityEngine;
using System.Collections;

public class ChickenMove16 : MonoBehaviour {
	Vector3 origPos;
	Vector3 curMousePos;
	/// <summary>
	/// The piece being dragged; it is set to null whenever a drag ends.
	/// </summary>
	public GameObject chicken;
	public GameObject particle;
	public GameObject[] pzl;
	public GameObject[] start;

	// Use this for initialization
	void Start () {
		// Swapping each slot with a random one keeps the indices distinct, so no two pieces share
		// a start; pzl and start each need at least twelve entries.
		int[] numbers = {0,1,2,3,4,5,6,7,8,9,10,11};
		for(int i=0;i<12;i++) {
			// The upper bound 12 is exclusive, so any of the twelve indices can be the swap target.
			int rnd1 = UnityEngine.Random.Range(0,12);
			int tmp = numbers[i];
			numbers[i] = numbers[rnd1];
			numbers[rnd1] = tmp;
		}

		for(int k=0;k<12;k++) {
			puzzle16 puzzle = pzl[k].GetComponent<puzzle16>();
			// The piece's placed position becomes its target before the piece is moved to its
			// start.
			puzzle.matchPosition = pzl[k].transform.position;
			puzzle.startPosition = start[numbers[k]].transform.position;
			pzl[k].transform.position = puzzle.startPosition;
		}

	}

	/// <summary>
	/// Shows the particle at the piece's target, with z set to 0, while a drag is under way, and
	/// hides it on a snap.
	/// </summary>
	private void setParticle(GameObject chicken, bool play){
		if(play) {
			puzzle16 puzzle = chicken.GetComponent<puzzle16>();
			particle.transform.position = new Vector3(puzzle.matchPosition.x , puzzle.matchPosition.y , 0);
			particle.SetActiveRecursively(true);
		}else{
			particle.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	bool canLoadNext = true;
	void Update () {
		if(Input.touchCount>0) {
			Touch t = Input.GetTouch(0);
			Ray r = Camera.main.ScreenPointToRay(t.position);
			RaycastHit hit;
			// Every touch phase raycasts again, so Moved and Ended only act while the finger is
			// still over a Moveable collider.
			if(Physics.Raycast(r , out hit , 100)){
				if(hit.collider.tag.Equals("Moveable")) {
					if(t.phase == TouchPhase.Began) {
						// curMousePos is the pointer's world position relative to this object;
						// each later move translates the piece by the difference from it.
						curMousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x , Input.mousePosition.y , -1)) - transform.position;
						Debug.Log(hit.collider);
						chicken = hit.collider.gameObject;
						chicken.audio.Play();
						setParticle(chicken,true);
					}
					else if(t.phase == TouchPhase.Moved){
						if(chicken!=null) {
							Vector3 newMousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x , Input.mousePosition.y , -1)) - transform.position;
							puzzle16 pp = chicken.GetComponent<puzzle16>();
							Vector3 matchPosition = pp.matchPosition;
							// Within 0.3 of its target the piece snaps in during the move, but
							// match is only set when the touch ends.
							if( (chicken.transform.position-matchPosition).magnitude < 0.3f) {
								chicken.transform.position = matchPosition;
								setParticle(chicken,false);
							}else{
								chicken.transform.Translate(newMousePos - curMousePos);
								curMousePos = newMousePos;
							}
						}
					}
					else if(t.phase == TouchPhase.Ended) {
						if(chicken!=null) {
							puzzle16 pp = chicken.GetComponent<puzzle16>();
							Vector3 matchPosition = pp.matchPosition;
							if( (chicken.transform.position-matchPosition).magnitude < 0.3f) {
								chicken.transform.position = matchPosition;
								pp.match = true;
								setParticle(chicken,false);
								chicken.audio.Play();
							}
							else
								pp.match = false;
						}
						chicken = null;
					}
				}
			}
		}

		// Unlike the touch path, a mouse press takes any collider it hits, with no Moveable tag
		// check.
		if(Application.platform!=RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android && Input.GetMouseButtonDown(0)) {
			curMousePos = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x , Input.mousePosition.y , -1)) - transform.position;
			RaycastHit hit;
			if(!Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition),out hit,100))
				return;
			chicken = hit.collider.gameObject;
			origPos = chicken.transform.position;
			if(chicken!=null && chicken.audio!=null)
				chicken.audio.Play();
			StartCoroutine("DragObject");
		}

		// The count is rebuilt every frame, and a piece dropped away from its target clears its
		// flag.
		int cnt = 0;
		foreach(GameObject go_pzl in pzl) {
			puzzle16 p16 = go_pzl.GetComponent<puzzle16>();
			if(p16.match)
				cnt++;
		}

		// Runs once when all twelve pieces report match; canLoadNext prevents repeated loads.
		if(cnt==12 && canLoadNext){
			StartCoroutine(loadNextScene());
			canLoadNext = false;
		}
			
	}
	IEnumerator DragObject() {
		while(Input.GetMouseButton(0)) {
			Vector3 newMousePos = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x , Input.mousePosition.y , -1)) - transform.position;
			if(chicken!=null && chicken.transform!=null)
				chicken.transform.Translate(newMousePos - curMousePos);
			curMousePos = newMousePos;
			yield return 0;
		}
		if(chicken!=null) {
			puzzle16 p16 = chicken.GetComponent<puzzle16>();
			if(p16!=null) {
				Vector3 ori = p16.matchPosition;
				// The mouse path snaps only within 0.1, tighter than the touch path's 0.3.
				if((chicken.transform.position-ori).magnitude <0.1f) {
					chicken.transform.position = ori;
					p16.match = true;
					chicken.audio.Play();
				}
				else
					p16.match = false;
			}
		}
		chicken = null;
	}

	IEnumerator loadNextScene()
	{
		yield return new WaitForSeconds(2.0f);
		// The scene to load comes from the TouchNext component on the object named SpriteForward.
		Application.LoadLevelAsync(GameObject.Find("SpriteForward").GetComponent<TouchNext>().target);
	}
}
