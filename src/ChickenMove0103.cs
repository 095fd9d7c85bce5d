/*
 * Holds drag-related references and textures, but Start and Update are empty, so it has no
 * behaviour.
 */
using UnityEngine;

public class ChickenMove0103 : MonoBehaviour 
{
	private Vector3 origPos;
	private Vector3 curMousePos;
	public GameObject chicken;
	public Material bodyMat;
	public Texture2D bodymap;
	private RaycastHit hit;
	private RaycastHit hit2;
	
	void Start()
	{
	}
	
	void Update()
	{
	}
}
