/*
 * Abstract base for the tappable characters. It fixes the character ID values, the play-area
 * bounds and the speed vectors that subclasses move by, and on Start it looks up the game and
 * sound managers on the object named GameSlice.
 */
using UnityEngine;

public class CharacterID{
};

public abstract class CharacterController : MonoBehaviour {
	public const int NONE = -1;
	public const int PIPI = 0;
	public const int PUTTY = 1;
	public const int EL = 2;

	public const int NUM = 3;

	/// <summary>
	/// Bounds of the play area: ElController destroys a character once it leaves x 0 to 3 or y -0.1
	/// to guideLineY_H.
	/// </summary>
	public const float guideLineY = -0.1f;
	public const float guideLineX_R = 3.0f;	
	public const float guideLineX_L = 0.0f;
	
	public const float guideLineY_H = 2.0f;
	
	
	private int chID;
	public int ChID {
		get { return chID; }
		set { chID = value; }
	}
	
	
	public abstract void setInfo(Transform trans, int id);
	public abstract void setInfo(int id);
	public abstract void Active(Vector3 posit);
	public abstract void Active(Transform trans);

	public abstract void Enactive();
	public abstract void destroy();

	
	protected Vector3 speedValue = new Vector3(0, 3.0f, 0);
	protected Vector3 speedJumpValue = new Vector3(0, 0.4f, 0);
	protected Vector3 speedWalkValue = new Vector3(0.5f, 0, 0);
	protected Vector3 speedRunValue = new Vector3(1.0f, 0, 0);
	
	protected bool playFlag;
	
	protected GameSliceManager gameManager;
	protected SoundSliceManager soundManager;
	
	protected int state;

	void Start () {
		playFlag = false;

		gameManager = GameObject.Find("GameSlice").gameObject.GetComponent<GameSliceManager>();
		soundManager = GameObject.Find("GameSlice").gameObject.GetComponent<SoundSliceManager>();
	}
}
