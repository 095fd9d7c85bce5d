/*
 * Loads the named clip from Resources into this object's AudioSource and plays it, replacing
 * whatever clip was set.
 */
using UnityEngine;

public class FxPlay : MonoBehaviour {
	
	public void PlayClip( string clipName ){
		AudioSource source = this.gameObject.GetComponent<AudioSource>();
		source.clip = Resources.Load(clipName) as AudioClip;
		source.Play();
	}		
}
