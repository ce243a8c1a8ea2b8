/*
 * Runs one parking level from the area object it sits on, reachable through a static instance set
 * in Start. Update counts a time-mode clock down in whole seconds and tests whether the object
 * named PlayerCar lies inside the area's x/z bounds. Timing out sets timeOver; parking unlocks the
 * next level and sets carParked; both stop the engine sound and show an interstitial ad. The
 * carParked, carCrashed, timeOver and pause flags gate the countdown, the parking test and OnGUI's
 * clock.
 */
using UnityEngine;

[System.Serializable]
public class StoryController : MonoBehaviour
{
	[System.NonSerialized]
	static StoryController instance;
	
	private GameObject parkingArea;
	private GameObject playerCar;
	public bool carParked = false;
	public bool timeMode = false;
	public bool timeOver = false;
	public bool carCrashed = false;
	private bool isGamePaused = false;
	public int timeInSeconds = 0;
	private float lastNotedTime = 0;
	
	public Texture2D bgTimeLabel;

	
	public void SetGamePaused(bool pause)
	{
		isGamePaused = pause;
		// The engine sound is stopped on both pausing and resuming.
		AudioManager.SharedInstance().StopCarEngineSound();
	}
	
	public bool IsGamePaused()
	{
		return isGamePaused;
	}
	
	public static StoryController SharedInstance()
	{
		return instance;
	}
	
	void Start ()
	{
		instance = this;	
		isGamePaused = false;
		carParked = false;
		parkingArea = this.gameObject;
		playerCar = GameObject.Find("PlayerCar");
		
		// With no time allowed, time mode starts already over, so Update's timeout block, which
		// needs timeOver false, never shows its ad.
		if(timeMode && timeInSeconds <= 0)
		{
			Debug.LogError("Time Mode is enabled..But time allowed is too much less.");
			timeOver = true;
		}
		
		if(timeMode)	lastNotedTime = Time.time;
	}
	
	
	
	void Update ()
	{
		// Runs every frame, but only decrements once at least one second has passed since the last
		// tick, so the countdown stays in whole seconds; it holds while paused and ends with the run.
		if(Time.time - lastNotedTime >= 1)
		{
			if(timeMode && !timeOver && !carParked && !carCrashed && !isGamePaused)
			{
				timeInSeconds --;
				lastNotedTime = Time.time;
				if(timeInSeconds < 11)
					AudioManager.SharedInstance().PlayBeepSound();
			}
		}
		
		
		// The !timeOver guard makes this block run once, since it sets timeOver itself.
		if(timeInSeconds <= 0 && timeMode && !timeOver)
		{
			timeOver = true;
			AudioManager.SharedInstance().StopCarEngineSound();
			AdsManager.SharedObject().ShowInterstitialAd();
		}
		if(!playerCar)
			playerCar = GameObject.Find("PlayerCar");
		else if(!carParked && !timeOver && !carCrashed)
		{
			// localScale serves as the half-extent: an area at x = 10 with scale.x = 4 accepts a
			// car x from 6 to 14, and likewise on z.
			if(playerCar.transform.position.x <= parkingArea.transform.position.x+parkingArea.transform.localScale.x)
			if(playerCar.transform.position.x >= parkingArea.transform.position.x-parkingArea.transform.localScale.x)
			if(playerCar.transform.position.z <= parkingArea.transform.position.z+parkingArea.transform.localScale.z)
			if(playerCar.transform.position.z >= parkingArea.transform.position.z-parkingArea.transform.localScale.z)
			{
				LevelsManager.SharedInstance().UnlockNextLevel();
				// Setting carParked stops further tests, so the unlock runs once.
				carParked = true;
				AudioManager.SharedInstance().StopCarEngineSound();
				AdsManager.SharedObject().ShowInterstitialAd();
				AdsManager.SharedObject().ShowBanner();
			}
		}
	}
	
	public void OnGUI()
	{
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.fontSize = (int) GetValue (40);
		if(!carParked && !carCrashed && !isGamePaused && timeMode)
		if(timeInSeconds >= 0)
		{
			// 125 seconds gives "2:05".
			int minutes = timeInSeconds / 60;
			int seconds = timeInSeconds % 60;
			
			GUI.DrawTexture (new Rect((Screen.width/2) - (GetValue (170) / 2), GetValue (10), GetValue (170), GetValue (60)), bgTimeLabel);
			GUI.Label(new Rect((Screen.width/2) - (GetValue (170) / 2) , GetValue (10), GetValue (170), GetValue (60)), minutes + ":" + (seconds >= 10 ? "" + seconds : "0" + seconds));
		}
	}
	
	/// <summary>
	/// Maps a size in 640-pixel-tall design units to the screen: 40 becomes 80 on a 1280-pixel-high
	/// screen.
	/// </summary>
	public float GetValue(float v)
	{
		return  (v*Screen.height/640f);
	}

}
