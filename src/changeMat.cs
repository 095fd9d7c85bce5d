using UnityEngine;

public class changeMat : MonoBehaviour {
	public string mapName;

	private Vector3 start;
	
	public string targetName;
	public string PATH = "pilomap/";
	private GameObject target;
	
	public Material bodyMat;
	// Use this for initialization
	void Start () {
		start = transform.position;
		target = GameObject.Find (targetName);
		
	}
	
	public void changeMaterial(){
		// The texture name is stored in PlayerPrefs under "alnotiaColor", so a failed load (null
		// texture) throws before anything is saved.
		Texture2D texture = Resources.Load(PATH + mapName) as Texture2D;
		bodyMat.SetTexture ("_MainTex",texture);
		PlayerPrefs.SetString ("alnotiaColor",texture.name);
	}
}
