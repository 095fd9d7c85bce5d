using UnityEngine;

/// <summary>
/// Sits beside GameData on _UI; GameData fills the scene names and shows or hides spriteBg.
/// </summary>
public class UIControl : MonoBehaviour {

	public string foward, back, currentName;
	public GameObject spriteBg;
}
