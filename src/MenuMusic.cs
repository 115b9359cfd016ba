/*
 * Keeps a music player alive across scene loads; a clip with the same name as the one already
 * playing leaves playback untouched.
 */
using UnityEngine;

public class MenuMusic : MonoBehaviour
{
	public AudioClip audioClip;
	
	private void Awake()
	{
		DontDestroyOnLoad(this);
	}
	
	public void SetAudioClip(AudioClip clip)
	{
		AudioSource audio = GetComponent<AudioSource>();
		if (audio != null)
		{
			if (clip == null || audio.clip == null || clip.name != audio.clip.name)
			{
				audio.clip = clip;
				audio.Play();
			}
		}
		
		audioClip = clip;
	}
}
