using UnityEngine;

public class page0101 : MonoBehaviour {
	
	public Material Tt;
	public Material Ts;
	
	// Use this for initialization
	void Start () 
	{
		// These are shared materials, so every renderer using them turns white.
		Tt.color = Color.white;
		Ts.color = Color.white;
	}

}
