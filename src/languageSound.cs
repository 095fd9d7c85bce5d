/*
 * Picks the clip for the saved language index, which defaults to 0 when no key is stored. The clip
 * plays only when autoStart is set.
 */
using UnityEngine;

public class languageSound : MonoBehaviour {
	
	public AudioClip[] sound;
	int lang;

	public bool autoStart = false;

	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey("lenguage"))
		{
			lang = PlayerPrefs.GetInt("lenguage");
		}
		
		SelectPlayLenguage(lang);
	}
	
	public void SelectPlayLenguage(int _lang)
	{
		// Indexes outside 0 to 2 are ignored. Exceptions from the audio calls, such as a clip
		// array that is too short, are only logged.
		if(0<=_lang && _lang<=2)
		{
			try
			{
				audio.Stop();
				audio.clip = sound[_lang];
				if(autoStart)audio.Play();
			}catch(System.Exception e)
			{
				Debug.Log(e.Message);
			}
		}
	}
}
