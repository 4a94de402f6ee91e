/*
 * Owns the level's audio sources. In Awake it loads and plays a per-world ambience track unless
 * music is off, and it mutes every effect source when sound is off. The play and stop methods only
 * trigger the matching source, so muted sources stay silent.
 */
using UnityEngine;

public class GlobalGameAudioManager : MonoBehaviour {

	public AudioSource gameMusic;
	public AudioSource objectiveAudioSource;
	public AudioSource winAudioSource;
	public AudioSource failAudioSource;
	public AudioSource timerAudioSource;
	public AudioSource failureAudioSource;
	public AudioSource wooshAudioSource;

	void Awake ()
	{
		GameManager manager = GameManager.getInstance;

		if (!manager.SETTING_MUSIC_ENABLED)
			gameMusic.mute = true;
		else
		{
			// The path is built from worldID, so world 2 loads gfx/game/world/2/ambience. If
			// nothing is found, the as-cast yields a null clip.
			gameMusic.clip = Resources.Load ("gfx/game/world/" + manager.worldID + "/ambience") as AudioClip;
			gameMusic.Play ();
		}

		if (!manager.SETTING_SOUND_ENABLED)
		{
			objectiveAudioSource.mute = true;
			winAudioSource.mute = true;
			failAudioSource.mute = true;
			timerAudioSource.mute = true;
			failureAudioSource.mute = true;
			wooshAudioSource.mute = true;
		}
	}

	public void playObjectiveCompleteSound ()
	{
		objectiveAudioSource.Play ();
	}

	public void playLevelCompleteSound ()
	{
		winAudioSource.Play ();
	}

	public void playLevelFailedSound ()
	{
		failAudioSource.Play ();
	}

	public void playTimerSound ()
	{
		timerAudioSource.Play ();
	}

	public void stopTimerSound ()
	{
		timerAudioSource.Stop ();
	}

	public void playFailureSound ()
	{
		failureAudioSource.Play ();
	}

	public void playWooshSound ()
	{
		wooshAudioSource.Play ();
	}
}
