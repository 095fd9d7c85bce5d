/*
 * Moves a note object along a zigzag path with iTween. The note removes itself when the path ends.
 * A touch or click ray that hits the note's own collider also removes it and spawns a particle
 * effect that lasts one second.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 음표 무브 스크립트
/// </summary>
public class MusicNoteController : MonoBehaviour 
{
	const string 			className = "MusicNoteController";
	
	const int 				STEP1 = 0;
	const int 				STEP2 = 1;
	
	Vector3[] 				path; 
	Vector3 				addPosit = new Vector3(-0.01f, -0.05f, 0f);
	
	public GameObject particle_note3;
	
	public float moveDistanceHorizontal = 3;
	public float moveDistanceVertical = 1;
	public int 	cycleNum = 3;
	public float moveTime = 5;
	public bool isMoveRight=true;
	
	void Start () 
	{
		// Each cycle adds two points. Example: cycleNum=3 gives 6 points spaced 3/6=0.5 apart in
		// x, so the offsets run 0.5 to 3.0. y alternates between +0.5 and -0.5 around the start
		// height, with even indices above it.
		path = new Vector3[cycleNum*2];
		for(int i=0; i<path.Length; ++i)
		{
			float x,y;
			
			if(isMoveRight)
			{
				x=transform.position.x + moveDistanceHorizontal / (path.Length) * (i+1);
			}
			else
			{
				x=transform.position.x - moveDistanceHorizontal / (path.Length) * (i+1);
			}
			if(i%2 == 0) y=transform.position.y + moveDistanceVertical / 2;
			else y=transform.position.y - moveDistanceVertical / 2;
			
			path[i] = new Vector3(x,y, transform.position.z);
		}
		// STEP1 is passed as the string "0" after a 0.5 s delay. iTweenComplete parses it back,
		// and that value selects removal.
		iTween.MoveTo(gameObject, iTween.Hash("path",path, "time",moveTime, "delay",0.5f, "easeType","linear", "onComplete","iTweenComplete", "onCompleteParams", STEP1+""));
	}
	
	void Update () 
	{
		if(Input.touchCount>0)
		{
			//touch pop controle ~!
			Touch touch = Input.GetTouch(0);
			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			RaycastHit hit = new RaycastHit();
			
			// Only the first touch is used, and only on its Began phase. The ray reaches 100 units
			// and may hit any collider, so touchBegan checks which object it hit.
			if(Physics.Raycast(ray, out hit, 100f))
			{
				if(touch.phase == TouchPhase.Began)
				{
					touchBegan(hit);
				}
			}
		}
		else if(Input.GetMouseButtonDown(0))
		{
			//mouse pop controle ~!
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			
			if(Physics.Raycast(ray, out hit, 100f))
			{
				touchBegan(hit);
			}
		}
	}


	public void touchBegan(RaycastHit hit) 
	{
			// Every note runs the same raycast in its own Update, so this transform check makes
			// only the note that was hit react.
			if(hit.collider.gameObject.transform.Equals(this.transform))
			{
				Destroy(Instantiate(particle_note3, transform.position + addPosit, particle_note3.transform.rotation),1.0f);
				destroy();
			}
	}
	
	
	public void iTweenComplete(string index) 
	{
		Util.print(className, "iTweenComplete()"+index);
		
		// int.Parse throws on text that is not a number. STEP1 destroys the note and STEP2 does
		// nothing.
		int status = int.Parse(index);
		switch (status) 
		{
		case STEP1:
			destroy();
			break;
		case STEP2:
			break;
		}
	}
	
	
	public void destroy()
	{
		Destroy(gameObject);
	}
	
	IEnumerator destroyObj()
	{		
		yield return new WaitForSeconds(1f);
		destroy();
	}
}
