/*
 * Shows one of two character skins and puts the saved body texture on it. Start reads the saved
 * gender. selectCH enables Tommy_Skin's children for any value but 2 and Sunny_Skin's for 2.
 * refreshTS loads the saved map name from Resources under PATH into the matching material.
 */
using UnityEngine;

public class MainChSelect : MonoBehaviour 
{
	public int gender;
	private Texture2D bodymap;
	public Material matTommy;
	public Material matSunny;
	public string PATH = "tsmap/";
	
	void Start () 
	{
		if (PlayerPrefs.GetInt("gender") != null) 
		{
			gender = PlayerPrefs.GetInt("gender");
		}
		
		selectCH();
		refreshTS();
	}
	
	public void selectCH()
	{
		if (gender != 2) 
		{
			foreach (Transform child in this.transform.Find("Sunny_Skin"))
			{
				child.gameObject.active = false;
			}
			
			foreach (Transform child in this.transform.Find("Tommy_Skin"))
			{
				child.gameObject.active = true;
			}
		} 
		else 
		{
			foreach (Transform child in this.transform.Find("Sunny_Skin"))
			{
				child.gameObject.active = true;
			}
			
			foreach (Transform child in this.transform.Find("Tommy_Skin"))
			{
				child.gameObject.active = false;
			}
		}
	}
	
	public void refreshTS()
	{
		// TS 캐릭터 맵 변경
		string mapName;
		
		if (gender != 2) 
		{
			mapName = PlayerPrefs.GetString("tommymapname", "TBody01");
			// The assignment's result is tested through Unity's Object-to-bool conversion, so a
			// missing resource leaves the material unchanged.
			if(bodymap = (Texture2D)Resources.Load(PATH + mapName)) 
			{
				matTommy.SetTexture("_MainTex", bodymap);
			}
		} 
		else 
		{
			mapName = PlayerPrefs.GetString("sunnymapname", "SBody01");
			if(bodymap = (Texture2D)Resources.Load(PATH + mapName)) 
			{
				matSunny.SetTexture("_MainTex", bodymap);
			}
		}
	}
}
