/*
 * Plays a matching animation on the putty, the knife and two other figures.
 */
using UnityEngine;

public class SlicePuttyController : MonoBehaviour {

	private const string className = "SlicePuttyController";
	private const string KNIFE_ANI_NAME = "knife@slice";

	public static int ANI_IDLE = 0;
	public static int ANI_SLICE = 1;
	public static int ANI_FAIL = 2;

	/// <summary>
	/// The ANI_ constants 0 to 2 index these three parallel arrays, so aniID must stay in that
	/// range.
	/// </summary>
	public static string[] aniPuttyNames = {"putty@idle_v02","putty@slice","putty@Tripping_back_v02"};
	public static string[] aniAlnotiaNames = {"alnotia@idle","alnotia@game_mscore_success_v02","alnotia@game_mscore_fail"};
	public static string[] aniTSNames = {"ts@idle","ts@game_mscore_success","ts@game_mscore_fail"};

	public GameObject putty;
	public GameObject knife;
	public GameObject alnotia;
	public GameObject ts;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void playAni(int aniID)
	{
		// The knife is shown and animated only for the slice animation; any other ID stops it and
		// hides it.
		if(aniID == ANI_SLICE)
		{
			knife.SetActiveRecursively(true);
			knife.animation.CrossFade(KNIFE_ANI_NAME);
		}
		else
		{
			if(knife.animation.isPlaying)
			{
				knife.animation.Stop();
			}
			knife.SetActiveRecursively(false);
		}

		putty.animation.CrossFade(aniPuttyNames[aniID]);
		alnotia.animation.CrossFade(aniAlnotiaNames[aniID]);
		ts.animation.CrossFade(aniTSNames[aniID]);
	}
}
