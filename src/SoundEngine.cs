using UnityEngine;

/// <summary>
/// Plays sound effects by clip name.
/// </summary>
public class SoundEngine : MonoBehaviour 
{
	public AudioClip[] soundClips;

	AudioSource soundSource;

	// Use this for initialization
	void Awake () 
	{
		soundSource = GetComponent<AudioSource>();
	}

	public void PlaySound(string soundID)
	{
		foreach(AudioClip clip in soundClips)
		{
			if(clip.name == soundID)
			{
				soundSource.clip = clip;
				soundSource.Play();
			}
		}
	}

	public void SetVolume(float volumeLevel)
	{
		soundSource.volume = volumeLevel;
	}
}
