/*
 * Shows the current category's sprite and plays a launch sequence when it is tapped. checkCategory
 * picks the sprite collection and sprite name from Def.getCategory() and gives the sprite a scale
 * shake. A hit on this object with tag fruit, while playFlag is unset, fades out the
 * CategoryController on "category", plays the slice effect, sets playFlag and calls moveStep1.
 * moveStep1 tweens the object up and puts putty into its slice animation. step selects which
 * branch moveComplete runs when a tween finishes.
 */
using UnityEngine;

public class StartCategory : MonoBehaviour
{
	private const string className = "StartCategory";
	
	private const int STEP1	= 0;
	private const int STEP2	= 1;
	private const int STEP3	= 2;
	
	
	public tk2dSpriteCollectionData[] categoryData;
	private tk2dSprite spriteCategory;
	private int category;
	public GameObject particle;
	/// <summary>
	/// Phase of the sequence; FixedUpdate spins the sprite only while playFlag is set and step is
	/// STEP1.
	/// </summary>
	private int step;
	private bool playFlag;
	private RaycastHit hit;
	
	public GameObject putty;
	
	private SoundMainManager soundManager;
	
	void Start () 
	{
		soundManager = GameObject.Find("game").GetComponent<SoundMainManager>();
		step = STEP1;
		particle.SetActiveRecursively(false);
		checkCategory();		
	}
	
	void Update () {
		if(Input.touchCount > 0 ){
			// Every frame with a touch whose ray hits something within 100 units is checked,
			// whatever the phase; playFlag keeps the sequence from starting twice.
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			if(Physics.Raycast(ray, out hit, 100)){
				Touch touch = Input.GetTouch(0);
				if(touch.phase == TouchPhase.Began){
				}else if(touch.phase == TouchPhase.Moved){
				}else if(touch.phase == TouchPhase.Ended){
				}
				
				checkHit(hit);
			}
		}
		// Excluded on iOS and Android, where the first touch also drives Input's mouse state, so a
		// tap would otherwise be checked twice.
		if(Application.platform != RuntimePlatform.IPhonePlayer &&
			Application.platform != RuntimePlatform.Android &&
			Input.GetMouseButtonDown(0)){
			
			if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100)){
				checkHit(hit);
			}
			
		}
	}
	
	void FixedUpdate(){
		move();
	}


	private void move(){
		if(playFlag){
			if(step == STEP1)
				transform.Rotate (0, 0, 1000*Time.deltaTime);
		}
	}
	
	private void checkHit(RaycastHit hit){
		Util.print(className,"checkHit()");
		
		if(hit.collider.tag.Equals("fruit")){
			if(hit.collider.gameObject.transform == this.gameObject.transform){
				if(!playFlag){
					
					CategoryController cc = GameObject.Find ("category").GetComponent<CategoryController>();
					if(cc != null){
						cc.setFadeOut ();
					}
					
					soundManager.playEffect(SoundMainManager.EFFECT_SLICE_PUTTY);
					playFlag = true;
					moveStep1();
				}
				
			}
		}
		
	}
	
	public void checkCategory(){
		category = Def.getCategory();
		spriteCategory = GetComponent<tk2dSprite>();
		spriteCategory.Collection = categoryData[category];
		spriteCategory.spriteId = spriteCategory.GetSpriteIdByName(Def.CATEGORY_SPRITE_NAME[category]);
		iTween.ShakeScale(this.gameObject,iTween.Hash("x",0.2f,"y",0.2f,"z",0.1f,"time",0.5f));
		
	}
	
	
	public void moveStep1(){
		iTween.MoveTo(this.gameObject, iTween.Hash("y", 1.4f, "easeType","easeInExpo", "time", 0.2, "delay", 0, 
													"onComplete", "moveComplete", "onCompleteParams", step+""));
		
		if (putty != null) {

			MainChController ctrl = putty.GetComponent<MainChController>();
		
			if(ctrl != null)
			{
				ctrl.setAniState (MainChController.ANI_SLICE);
			}
		}
	}
	
	public void moveComplete(string index){
		Util.print(className,"moveComplete()" + index);
		switch(int.Parse (index)){
		case STEP1:
			iTween.ShakeScale(this.gameObject,iTween.Hash("x",0.2f,"y",0.2f,"z",0.1f,"time",0.5f, 
														"onComplete", "moveComplete", "onCompleteParams", step+""));
			particle.SetActiveRecursively(true);
			step = STEP2;
			break;
		case STEP2:
			particle.SetActiveRecursively(false);
			step = STEP3;
			gotoScene();
			break;
		}
	}
	
	public void gotoScene(){
		GameObject obj = GameObject.Find ("SpriteForward01");
		if(obj != null){
			TouchNext touch = obj.GetComponent<TouchNext>();
			if(touch != null)
				touch.LoadScene ();
		}
	}
}
