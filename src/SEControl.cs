using UnityEngine;

//音效
public class SEControl : MonoBehaviour 
{
	public AudioSource Audio_Source;
	public AudioClip[] Clip_Arr;

	// Plays the clip of that name.
	public void PlayAudio(string _Name)
	{
		Audio_Source.PlayOneShot (System.Array.Find (Clip_Arr, _Clip => _Clip.name == _Name));
	}
}
