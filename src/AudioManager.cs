/*
 * Keeps one persistent audio object that plays background music and car or button effects, gated
 * by two on/off flags stored in PlayerPrefs under "bgm" and "sfx". Start seeds both keys with 1
 * the first time, then loads them into the static instance that other scripts reach through
 * SharedInstance, which returns null until Start has run. The setters write each change back to
 * PlayerPrefs and save at once.
 */
using System; using UnityEngine; using UnityScript.Lang;
[Serializable]
public class AudioManager : MonoBehaviour
{
	public bool isBackgroundMusicOn;
	public bool isSFXOn;
	[NonSerialized]
	public static AudioManager instance;
	public AudioSource bgm;
	public AudioSource buttonsSound;
	public AudioSource beepSound;
	public AudioSource CarEngineStartSound;
	public AudioSource CarEngineIdleSound;
	public AudioSource CarSkidSound;
	public AudioSource CarCrashSound;
	public AudioManager() {}
	static AudioManager()
	{
	}
	public virtual void  Awake()
	{
		// Keeps the object alive across scene loads, so the static instance and its audio sources
		// survive level changes.
		UnityEngine.Object.DontDestroyOnLoad(gameObject.transform.gameObject);
	}
	public virtual void  PlayCarIgnitionSound()
	{
		if(isSFXOn)
		{
			CarEngineStartSound.Play();
		}
	}
	/// <summary>
	/// The idle loop starts only while effects are on, but its pitch is updated whenever it is
	/// playing, so a loop that is already running keeps tracking speed even after effects are
	/// switched off.
	/// </summary>
	public virtual void  PlayCarEngineSound(float pitch)
	{
		if(isSFXOn && !CarEngineIdleSound.isPlaying )
		{
			CarEngineIdleSound.Play();
		}
		if( CarEngineIdleSound.isPlaying)
		{
			CarEngineIdleSound.pitch = pitch;
		}
	}
	public virtual void  StopCarEngineSound()
	{
		if(CarEngineIdleSound.isPlaying)
		{
			CarEngineIdleSound.Stop();
		}
	}
	public virtual void  PlayCarCrashSound()
	{
		if(isSFXOn && !CarCrashSound.isPlaying )
		{
			CarCrashSound.Play();
		}
	}
	public virtual void  PlayCarSkidSound()
	{
		if(isSFXOn && !CarSkidSound.isPlaying )
		{
			CarSkidSound.Play();
		}
	}
	public virtual void  Start()
	{
		// Both keys are written only when "bgm" is missing, so "sfx" is expected to exist whenever
		// "bgm" does.
		if(!PlayerPrefs.HasKey("bgm") )
		{
			PlayerPrefs.SetInt("bgm", 1);
			PlayerPrefs.SetInt("sfx", 1);
			PlayerPrefs.Save();
		}
		instance = (AudioManager)gameObject.GetComponent(typeof(AudioManager));
		instance.isBackgroundMusicOn = PlayerPrefs.GetInt("bgm") == 1;
		instance.isSFXOn = PlayerPrefs.GetInt("sfx") == 1;
	}
	public virtual void  PlayBackgroundMusic()
	{
		if(instance == null)
		{
			instance = (AudioManager)gameObject.GetComponent(typeof(AudioManager));
		}
		if(instance.isBackgroundMusicOn)
		{
			bgm.Play();
		}
	}
	public virtual void  PauseBackgroundMusic()
	{
		if(instance == null)
		{
			instance = (AudioManager)gameObject.GetComponent(typeof(AudioManager));
		}
		bgm.Pause();
	}
	public virtual void  StopBackgroundMusic()
	{
		if(instance == null)
		{
			instance = (AudioManager)gameObject.GetComponent(typeof(AudioManager));
		}
		bgm.Stop();
	}
	public virtual void  PlayButtonSound()
	{
		if(instance.isSFXOn)
		{
			buttonsSound.Play();
		}
	}
	public virtual void  PlayBeepSound()
	{
		if(instance.isSFXOn)
		{
			beepSound.Play();
		}
	}
	public virtual void  SetBackgroundMusicOn(bool v)
	{
		instance.isBackgroundMusicOn = v;
		// Off pauses the track rather than stopping it; on calls PlayBackgroundMusic only when the
		// source is not playing, so a running track is not restarted.
		if(!instance.isBackgroundMusicOn)
		{
			PauseBackgroundMusic();
			PlayerPrefs.SetInt("bgm", 0);
		}
		else
		{
			if(!bgm.isPlaying)
			{
				PlayBackgroundMusic();
			}
			PlayerPrefs.SetInt("bgm", 1);
		}
		PlayerPrefs.Save();
	}
	public virtual void  SetSFXOn(bool v)
	{
		instance.isSFXOn = v;
		if(!instance.isSFXOn)
		{
			PlayerPrefs.SetInt("sfx", 0);
		}
		else
		{
			PlayerPrefs.SetInt("sfx", 1);
		}
		PlayerPrefs.Save();
	}
	public static AudioManager SharedInstance()
	{
		return instance;
	}
	public virtual void  Main()
	{
	}
}
