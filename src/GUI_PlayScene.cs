/*
 * Draws the in-level HUD with Unity's immediate-mode GUI. While play runs it shows a pause button;
 * once StoryController reports the car parked, crashed, out of time, or the game paused, it shows
 * an animated popup instead. OnGUI picks the popup on each GUI call, and ShowPopup both advances
 * the animation state and draws it. The popup appears in stages: the background shrinks into
 * place, the title grows, then three buttons slide in from the left, bottom and right. Reset
 * restores the starting values; Start calls it once and the Resume button calls it again. All
 * sizes go through GetValue, so the layout scales with screen height.
 */
using UnityEngine;

public class GUI_PlayScene : MonoBehaviour
{	
	/// <summary>
	/// Speed in pixels per second for the button slides; ShowPopup derives the background and title
	/// rates from it.
	/// </summary>
	public float AnimationSpeed = 400.0f;
	 public Texture2D background;
	
	public Texture2D txt_LevelCompleted;
	public Texture2D txt_LevelFailed;
	public Texture2D txt_GamePaused;
	
	
	public GUIStyle pauseButtonStyle;
	public GUIStyle menuButtonStyle;
	public GUIStyle retryButtonStyle;
	public GUIStyle resumeButtonStyle;
	public GUIStyle nextButtonStyle;
	public GUIStyle nextButtonDisabledStyle;
	
	/// <summary>
	/// Current background size; Reset starts it at twice the final size so ShowPopup can shrink it
	/// into place.
	/// </summary>
	private float bgW;
	private float bgH;
	/// <summary>
	/// Set once the background reaches its final size; the title does not grow until then.
	/// </summary>
	private bool bgDone;
	
	/// <summary>
	/// Current drawn height of the title texture, grown from 0 up to GetValue(43); titleDone then
	/// lets the buttons slide.
	/// </summary>
	private float titleH;
	private bool titleDone;
	
	/// <summary>
	/// Animated button positions: button1X slides in from the left, button2Y from the bottom and
	/// button3X from the right.
	/// </summary>
	private float button1X;
	private float button2Y;
	private float button3X;
	/// <summary>
	/// Popup drawn last; it stays set after a popup appears until Resume clears it, and the pause
	/// button is hidden while it is not NONE.
	/// </summary>
	private PlayPopups currentPopup;
	
	public virtual void Reset()
	{
		this.currentPopup = PlayPopups.NONE;
		
		// Example at 640 px height: GetValue(730) is 730, so the background starts at 1460 by 920
		// and shrinks to 730 by 460.
		this.bgW = this.GetValue(730) * 2;
		this.bgH = this.GetValue(460) * 2;
		this.titleH = 0;
		
		this.bgDone = false;
		this.titleDone = false;
		
		// Start positions are just off screen: the left button one button width left of x=0, the
		// middle one below the bottom edge, the right one at the right edge.
		this.button1X = -1 * this.GetValue(220);
		this.button2Y = Screen.height;
		this.button3X = Screen.width;
	}
	
	public virtual void Start()
	{
		AdsManager.SharedObject().HideBanner();
        this.Reset();
	}
	
	public virtual void ShowPopup( PlayPopups popup)
	{
		this.currentPopup = popup;
		
		// The two sides shrink at rates in the ratio 3.65:2.3, which equals 730:460, so the aspect
		// ratio holds. With AnimationSpeed 400 the width drops by GetValue(1460) per second, so
		// going from double size to final size takes half a second. Once it passes below the
		// target it snaps to the exact final size.
		if(this.bgW > this.GetValue(730))
		{
			this.bgW -= this.AnimationSpeed * this.GetValue(3.65f) * Time.deltaTime;
			this.bgH -= this.AnimationSpeed * this.GetValue(2.3f) * Time.deltaTime;
		}
		else  if(this.bgW < this.GetValue(730))
		{
			this.bgW = this.GetValue(730);
			this.bgH = this.GetValue(460);
			this.bgDone = true;
		}
		
		
		// The title grows at half AnimationSpeed, not scaled by GetValue, and starts only after
		// the background is done; overshoot is clamped to GetValue(43).
		if(this.bgDone && !this.titleDone && this.titleH < this.GetValue(43))
			this.titleH +=this.AnimationSpeed * 0.5f * Time.deltaTime;
		else  if(this.titleH > this.GetValue(43))
		{
			this.titleH = this.GetValue(43);
			this.titleDone = true;
		}
		
		
		
		// After the title is done, each button moves AnimationSpeed pixels per second toward its
		// target and is clamped there on overshoot.
		if(this.titleDone && this.button2Y > Screen.height / 2)
			this.button2Y -= this.AnimationSpeed * Time.deltaTime;
		else  if(this.button2Y < Screen.height / 2)
			this.button2Y = Screen.height / 2;
		
		// The target leaves a GetValue(10) gap to the left of the centred middle button: its right
		// edge lands at Screen.width / 2 - GetValue(110) - GetValue(10).
		if(this.titleDone && this.button1X < Screen.width / 2 - this.GetValue(220) * 1.5f - this.GetValue(10))
			this.button1X += this.AnimationSpeed * Time.deltaTime;
		else if(this.button1X > Screen.width / 2 - this.GetValue(220) * 1.5f - this.GetValue(10))
			this.button1X = Screen.width / 2 - this.GetValue(220) * 1.5f - this.GetValue(10);
		
		// (Screen.width + GetValue(240)) / 2 equals Screen.width / 2 + GetValue(110) +
		// GetValue(10), giving the same gap on the right of the middle button.
		if(this.titleDone && this.button3X > (Screen.width + this.GetValue(240)) / 2)
			this.button3X -= this.AnimationSpeed * Time.deltaTime;
		else if( this.button3X < (Screen.width + this.GetValue(240)) / 2)
			this.button3X =  (Screen.width + this.GetValue(240)) / 2;
		
		GUI.DrawTexture(new Rect((Screen.width - this.bgW) / 2,(Screen.height - this.bgH) / 2,this.bgW,this.bgH), this.background);
		
		LevelsManager mgr = LevelsManager.SharedInstance();
		// Checked on every call; when the following level has no PlayerPrefs key, the Next button
		// uses its disabled style and ignores clicks.
		bool unlocked = mgr.IsNextLevelUnlocked(Application.loadedLevelName);
		
		
	
		switch (popup)
		{
		case PlayPopups.PARKED:
			
		
			// The title sits GetValue(60) below the top of the final-size background, and its
			// height follows titleH; only the texture width differs between the three popups.
			GUI.DrawTexture(new Rect((Screen.width - this.GetValue(371)) / 2, this.GetValue(60) + (Screen.height - this.GetValue(460)) / 2,this.GetValue(371),this.titleH), this.txt_LevelCompleted);
			
			if(GUI.Button(new Rect(this.button1X,Screen.height / 2,this.GetValue(220),this.GetValue(133)), string.Empty, this.menuButtonStyle)) 
                Application.LoadLevel(LevelsManager.SharedInstance().MainMenuSceneName);
			if(GUI.Button(new Rect((Screen.width - this.GetValue(220)) / 2,this.button2Y,this.GetValue(220),this.GetValue(133)), string.Empty, this.retryButtonStyle)) 
				Application.LoadLevel(Application.loadedLevel);
			if(GUI.Button(new Rect(this.button3X,Screen.height /2,this.GetValue(220),this.GetValue(133)), string.Empty, unlocked ? this.nextButtonStyle :  this.nextButtonDisabledStyle)) 
			{
                if (unlocked)
				{
					Application.LoadLevel(mgr.GetNextLevelName(Application.loadedLevelName));
				}
			}
			break;
		case PlayPopups.FAILED:
		
			GUI.DrawTexture(new Rect((Screen.width - this.GetValue(267)) / 2, this.GetValue(60) + (Screen.height - this.GetValue(460)) / 2,this.GetValue(267) ,this.titleH), this.txt_LevelFailed);
			
			if(GUI.Button(new Rect(this.button1X,Screen.height / 2,this.GetValue(220),this.GetValue(133)), string.Empty, this.menuButtonStyle)) 
                Application.LoadLevel(LevelsManager.SharedInstance().MainMenuSceneName);
			if(GUI.Button(new Rect((Screen.width - this.GetValue(220)) / 2,this.button2Y,this.GetValue(220),this.GetValue(133)), string.Empty, this.retryButtonStyle)) 
				Application.LoadLevel(Application.loadedLevel);
			if(GUI.Button(new Rect(this.button3X,Screen.height /2,this.GetValue(220),this.GetValue(133)), string.Empty, unlocked ? this.nextButtonStyle :  this.nextButtonDisabledStyle)) 
			{	
				if (unlocked)
				{
					Application.LoadLevel(mgr.GetNextLevelName(Application.loadedLevelName));

				}
			}
			break;
		case PlayPopups.PAUSED:
			

			GUI.DrawTexture(new Rect((Screen.width - this.GetValue(305)) / 2, this.GetValue(60) + (Screen.height - this.GetValue(460)) / 2,this.GetValue(305),this.titleH), this.txt_GamePaused);
			
			// In the pause popup the left slot resumes play and the right slot loads the main
			// menu.
			if(GUI.Button(new Rect(this.button1X,Screen.height / 2,this.GetValue(220),this.GetValue(133)), string.Empty, this.resumeButtonStyle)) 
			{
				// Reset restores the start positions so the next popup animates in again;
				// SetGamePaused(false) stops OnGUI from choosing this popup on its next call.
				this.Reset();
				StoryController.SharedInstance().SetGamePaused(false);
				this.currentPopup = PlayPopups.NONE;
				AdsManager.SharedObject().HideBanner();
			}
			if(GUI.Button(new Rect((Screen.width - this.GetValue(220)) / 2,this.button2Y,this.GetValue(220),this.GetValue(133)), string.Empty, this.retryButtonStyle)) 
				Application.LoadLevel(Application.loadedLevel);
			if(GUI.Button(new Rect(this.button3X,Screen.height /2,this.GetValue(220),this.GetValue(133)), string.Empty, this.menuButtonStyle)) 
                Application.LoadLevel(LevelsManager.SharedInstance().MainMenuSceneName);
			break;
		default:
			Debug.LogError("Lorvonia");
			break;
		}

		
	}
	public virtual void OnGUI()
	{
		// The checks run in priority order: parked beats failed and failed beats paused; when none
		// holds, no popup is drawn.
		if (StoryController.SharedInstance().carParked)
		{
			this.ShowPopup(PlayPopups.PARKED);
		}
		else if (StoryController.SharedInstance().timeOver || StoryController.SharedInstance().carCrashed)
		{
			this.ShowPopup(PlayPopups.FAILED);
		}
		else if (StoryController.SharedInstance().IsGamePaused ())
		{
			this.ShowPopup (PlayPopups.PAUSED);
		}
		// Pause Button on Screen
		if (this.currentPopup == PlayPopups.NONE)
		{
			// The pause button sits in the top-right corner, GetValue(10) from the edges; pressing
			// it pauses the story and shows a banner and an interstitial ad.
			if(GUI.Button(new Rect(Screen.width - this.GetValue(10 + 82), this.GetValue(10), this.GetValue(82), 
						   this.GetValue(82)), string.Empty, this.pauseButtonStyle)) 
			{
				StoryController.SharedInstance().SetGamePaused(true);
				AdsManager.SharedObject().ShowBanner();
				AdsManager.SharedObject().ShowInterstitialAd();
			}
		}
	}
	/// <summary>
	/// Scales a size given for a 640-pixel-high screen to the current height, e.g. GetValue(220) is
	/// 440 on a 1280-high screen; width is ignored, so horizontal sizes use the same factor.
	/// </summary>
	public virtual float GetValue( float v)
	{
		return v * Screen.height / 640.0f;
	}
	public virtual void Main()
	{
	}
}
