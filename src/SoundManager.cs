/*
 * Plays the game's audio through three AudioSources: one for overlapping one-shot effects, one for
 * background music, and one for rain. Start loads the saved preferences, picks the opening music
 * track from isDualSound, applies the saved mute settings and starts the music. Other scripts pass
 * an integer ID to a category method such as playCatSound or playCollectibleSound, and a switch
 * maps that ID to one clip. PlaySound instead reads GameManager's current sound state and acts on
 * whatever state it returns when called.
 */
using UnityEngine;

public class SoundManager : SingeltonBase<SoundManager> {
	
	public AudioClip levelUpSound;
	public AudioClip buttonClickSound;
	public AudioClip menuBGSound;
	public AudioClip gamePlayBGSound;
	public AudioClip questCompletionSound;
	public AudioClip questFailSound;
	public AudioClip upgradeSound;
	public AudioClip nightBGSound;
	public AudioClip thunderSound;
	public AudioClip rainSound;
	public AudioClip meow;
	public AudioClip eat; 
	public AudioClip playerRunSound;
	public AudioClip attackSound;
	public AudioClip waterSplashSound;
	public AudioClip hitSound;
	public AudioClip man;
	public AudioClip boy;
	public AudioClip girl;
	public AudioClip enemyYell;
	public AudioClip coin1;
	public AudioClip coin2;
	public AudioClip coin3;
	public AudioClip gem;
	public AudioClip decorationProp;
	public AudioClip challengeArea;
	/// <summary>
	/// Every effect is played with PlayOneShot, so overlapping effects don't cut each other off,
	/// and muting this one source silences all of them.
	/// </summary>
	public AudioSource gamePlayEffectsSource;
	public AudioSource BackgroundSoundSource;
	public AudioSource rainthunderSoundSource;
	/// <summary>
	/// When true, Start opens with menu music; when false, it goes straight to gameplay music.
	/// </summary>
	public bool isDualSound;
	private bool isGamePlaySound;
	
	
	// Use this for initialization
	void Start () {


		// Keeps this object and its AudioSources alive across scene loads, so music doesn't
		// restart on every scene change.
		DontDestroyOnLoad(this);
		// Must run before the isSound and isMusic checks below, which read the loaded values.
		UserPrefs.Load();

		if(isDualSound)
		{
			BackgroundSoundSource.clip = menuBGSound;
			isGamePlaySound = false;
		}else
		{
			BackgroundSoundSource.clip = gamePlayBGSound;
			isGamePlaySound = true;
		}
		if(!UserPrefs.isSound)
		{
			gamePlayEffectsSource.mute = true;
		}
		if(!UserPrefs.isMusic)
		{
			BackgroundSoundSource.mute = true;
		}
		// Skipping Play when the source is already running avoids restarting the track from the
		// start.
		if(!BackgroundSoundSource.isPlaying)
		{
			BackgroundSoundSource.Play();
				}
	}


	/// <summary>
	/// ID 0 plays meow and 1 plays eat; any other ID plays nothing, with no error.
	/// </summary>
	public void playCatSound (int soundEffectID)
	{
		switch (soundEffectID)
		{
		case 0:
			gamePlayEffectsSource.PlayOneShot(meow);
			break;
		case 1:
			gamePlayEffectsSource.PlayOneShot(eat);
			break;
		}
	}
	public void playHumanSound (int soundEffectID)
	{
		switch (soundEffectID)
		{
		case 0:
			gamePlayEffectsSource.PlayOneShot(man);
			break;
		case 1:
			gamePlayEffectsSource.PlayOneShot(boy);
			break;
		case 2:
			gamePlayEffectsSource.PlayOneShot(girl);
			break;
		case 3:
			gamePlayEffectsSource.PlayOneShot(enemyYell);
			break;
		}
	}
	/// <summary>
	/// IDs 0 to 2 are the three coin clips, 3 is gem and 4 is decorationProp; any other ID is
	/// silent.
	/// </summary>
	public void playCollectibleSound (int soundEffecID)
	{
		switch (soundEffecID)
		{
		case 0:
			gamePlayEffectsSource.PlayOneShot(coin1);
			break;
		case 1:
			gamePlayEffectsSource.PlayOneShot(coin2);
			break;
		case 2:
			gamePlayEffectsSource.PlayOneShot(coin3);
			break;
		case 3:
			gamePlayEffectsSource.PlayOneShot(gem);
			break;
		case 4:
			gamePlayEffectsSource.PlayOneShot(decorationProp);
			break;
		}
	
	}
	/// <summary>
	/// Empty, so calls for this category produce no sound.
	/// </summary>
	public void playBreakableSound (int soundEffectID)
	{
		// do nothing

	}
	public void playAnimalSound (int soundEffectID)
	{
		// do nothing

	
	}
	public void playNonLivingSound (int soundEffectID)
	{
		// do nothing


	}
	public void playOtherSound (int soundEffectID)
	{
		switch (soundEffectID)
		{
		case 0:
			gamePlayEffectsSource.PlayOneShot(challengeArea);
			break;
		case 1:
			gamePlayEffectsSource.PlayOneShot(questCompletionSound);
			break;
		case 2:
			gamePlayEffectsSource.PlayOneShot(questFailSound);
			break;
		}
	}
	
	
	public void PlaySound () {
		
		switch(SingeltonBase<GameManager>.Instance.GetSoundState())
		{
		case GameManager.SoundState.BUTTONCLICKSOUND:
			ButtonClickSound();
			break;
		case GameManager.SoundState.MUTESOUND:
			MuteSound();
			break;
		case GameManager.SoundState.UNMUTESOUND:
			UnMuteSound();
			break;
		case GameManager.SoundState.MUTEMUSIC:
			MuteMusic();
			break;
		case GameManager.SoundState.UNMUTEMUSIC:
			UnMuteMusic();
			break;
	
		case GameManager.SoundState.LEVELUPSOUND:
			gamePlayEffectsSource.PlayOneShot(levelUpSound);
			break;
		case GameManager.SoundState.QUESTCOMPLETIONSOUND:
			gamePlayEffectsSource.PlayOneShot(questCompletionSound);
			break;
		case GameManager.SoundState.PLAYERRUNSOUND:
			gamePlayEffectsSource.PlayOneShot(playerRunSound);
			break;
		case GameManager.SoundState.PLAYERATTACKSOUND:
			gamePlayEffectsSource.PlayOneShot(attackSound);
			break;
		// Dig events are accepted but make no sound.
		case GameManager.SoundState.DIGSOUND: // do nothing
			break;
		case GameManager.SoundState.WATERSPLASHSOUND:
			gamePlayEffectsSource.PlayOneShot(waterSplashSound);
			break;
		case GameManager.SoundState.HITSOUND:
			gamePlayEffectsSource.PlayOneShot(hitSound);
			break;
		case GameManager.SoundState.UPGRADESOUND:
			gamePlayEffectsSource.PlayOneShot(upgradeSound);
			break;
		case GameManager.SoundState.THUNDERSOUND:
			gamePlayEffectsSource.PlayOneShot(thunderSound);
			break;
		case GameManager.SoundState.RAINSOUND:
			// Rain uses its own source, so it plays alongside the music rather than replacing it.
			playRainSound();
			break;

		}

	}
	/// <summary>
	/// Only MENUSOUND and GAMEPLAYSOUND change the music, and both restart it from the beginning;
	/// other states are ignored.
	/// </summary>
	public void setGameLevelSounds(GameManager.SoundState soundState)
	{
		if(soundState == GameManager.SoundState.MENUSOUND)
		{
			PlayMenuBGSound();
			
		}else if (soundState == GameManager.SoundState.GAMEPLAYSOUND)
		{
			PlayGamePlaySound();
		}
	}


	
	private void ButtonClickSound()
	{
		gamePlayEffectsSource.PlayOneShot(buttonClickSound);
	}
	
	private void MuteSound()
	{
		gamePlayEffectsSource.mute = true;
	}
	
	private void UnMuteSound()
	{
		gamePlayEffectsSource.mute = false;
	}
	
	/// <summary>
	/// Muting keeps the track playing silently, so UnMuteMusic resumes at the current position
	/// instead of restarting it.
	/// </summary>
	public void MuteMusic()
	{
		BackgroundSoundSource.mute =true;
		
	}
	
	public void UnMuteMusic()
	{
		BackgroundSoundSource.mute =false;
	}
	
	private void PlayMenuBGSound()
	{
		BackgroundSoundSource.clip = menuBGSound;
		BackgroundSoundSource.Play();
	}
	private void PlayGamePlaySound()
	{
		BackgroundSoundSource.clip = gamePlayBGSound;
		BackgroundSoundSource.Play();
	}
	
	private void dontPlaySound()
	{
		BackgroundSoundSource.Stop();
	}
	
	
	private void playRainSound()
	{
		rainthunderSoundSource.GetComponent<AudioSource>().clip = rainSound;
		rainthunderSoundSource.GetComponent<AudioSource>().Play();
		// Lowers the music to 0.3 of full volume while it rains. stopRainSound stops only the rain
		// source, so the music stays at 0.3 afterwards.
		BackgroundSoundSource.volume = 0.3f ;
	}
	
	private void PlayNightBGSound()
	{
		BackgroundSoundSource.clip = nightBGSound;
		BackgroundSoundSource.Play();
	}
	
	public void stopRainSound()
	{
		rainthunderSoundSource.GetComponent<AudioSource>().Stop();
	}
	
	
}
