using UnityEngine;
using System.Collections;
/// <summary>
/// 메인화면 글로우 
/// </summary>
public class light020602 : MonoBehaviour {
	
	public Material light;
	public float blinkTime = 2f;
	// Use this for initialization
	void Start () 
	{
		// Started by name, so StopCoroutine("blink") can end it.
		StartCoroutine("blink");
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}


	/// <summary>
	/// Switches alpha between 0.2 and 0 every blinkTime seconds. Any other starting alpha becomes
	/// 0.2 on the first tick.
	/// </summary>
	IEnumerator blink ()
	{
		while(true)
		{
			yield return new WaitForSeconds(blinkTime);
			
			if(light.color.a == 0.2f)
			{
				light.color = new Color(1f,1f,1f,0f);
			}
			else
			{
				light.color = new Color(1f,1f,1f,0.2f);
			}
		}
	}
}
