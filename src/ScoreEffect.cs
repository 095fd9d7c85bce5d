/*
 * Shows a floating score sprite that rises, shakes and fades, then removes itself. setInfo picks
 * the sprite named after the score (for example 3 gives "score_3") and starts a one-second shake
 * and rise. Update lowers alpha while fading, and the shake's completion destroys the object.
 */
using UnityEngine;

public class ScoreEffect : MonoBehaviour
{

	private const string className = "ScoreEffect";

	private tk2dSprite sprite;
	private bool fading;
	
	/// <summary>
	/// Only alpha is reduced, by 1 per second, so a fully opaque sprite reaches zero at about the
	/// same time the one-second shake ends.
	/// </summary>
	private Color COLOR_SPEED = new Color(0,0,0,1f);

	private void Start () {

	}
		
	public void setInfo(int score)
	{
		Util.print(className,"setInfo::"+score);
		
		sprite = this.GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName("score_"+score);
		
		iTween.ShakeScale(this.gameObject, iTween.Hash("x",0.1f,"y",0.1f,"time",1.0f,"delay",0,"onComplete","moveComplete","onCompleteParams",""+1));
		iTween.MoveAdd(this.gameObject,iTween.Hash("y", 0.6f,"easeType", "easeOutQuad","time",1f,"delay",0));	
		fading = true;
	}
	
	
	private void Update () {
	
		if(sprite != null && fading)
		{
			sprite.color -= COLOR_SPEED*Time.deltaTime;
		}
	}
	
	/**
	 * iTween完了処理
	 */
	public void moveComplete(string index)
	{
		Util.print(className,"moveComplete()"+index);
		
		int step = int.Parse(index);
		switch(step)
		{
			case 1:
				Destroy(this.gameObject);
				break;
			
		}
	}
}
