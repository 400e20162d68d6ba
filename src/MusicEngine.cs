/*
 * Plays background music from one of two clip lists: currentMode is 1 for activeBGM, 2 for
 * passiveBGM and -1 when stopped. PlayActive and PlayPassive start a random clip only when
 * switching lists. Update starts another clip from the same list whenever the current one
 * finishes.
 */
using UnityEngine;

public class MusicEngine : MonoBehaviour 
{
	public AudioClip[] activeBGM;
	public AudioClip[] passiveBGM;

	AudioSource musicSource;

	int currentMode = -1;
	int currentTrack = -1;

	// Use this for initialization
	void Awake () 
	{
		musicSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(currentMode == 1
			&& !musicSource.isPlaying)
		{
			int newTrack = currentTrack;
			// Rerolls until the index differs from the last track, unless the list has only one
			// clip and repeating is the only choice.
			while(newTrack == currentTrack && activeBGM.Length > 1)
			{
				newTrack = Random.Range(0, activeBGM.Length);
			}
			
			musicSource.clip = activeBGM[newTrack];
			musicSource.Play();
			currentMode = 1;
			currentTrack = newTrack;
		}

		if(currentMode == 2
			&& !musicSource.isPlaying)
		{
			int newTrack = currentTrack;
			while(newTrack == currentTrack && passiveBGM.Length > 1)
			{
				newTrack = Random.Range(0, passiveBGM.Length);
			}
			
			musicSource.clip = passiveBGM[newTrack];
			musicSource.Play();
			currentMode = 2;
			currentTrack = newTrack;
		}
	}

	public void PlayActive()
	{
		// Calling again in the same mode does not restart the current track.
		if(currentMode != 1)
		{
			int newTrack = Random.Range(0, activeBGM.Length);
			
			musicSource.clip = activeBGM[newTrack];
			musicSource.Play();
			currentMode = 1;
			currentTrack = newTrack;
		}
	}

	public void PlayPassive()
	{
		if(currentMode != 2)
		{
			int newTrack = Random.Range(0, passiveBGM.Length);
			
			musicSource.clip = passiveBGM[newTrack];
			musicSource.Play();
			currentMode = 2;
			currentTrack = newTrack;
		}
	}

	public void StopMusic()
	{
		musicSource.Stop();
		// Resetting the mode stops Update from starting a new clip after the stop.
		currentMode = -1;
		currentTrack = -1;
	}

	public void SetVolume(float volumeLevel)
	{
		musicSource.volume = volumeLevel;
	}
}
