/*
 * Draws an animated main menu with Unity's immediate-mode GUI: a background panel, a play button
 * and a title slide onto the screen, and two sound toggles drop in from the top. On each call,
 * OnGUI runs ShowGUI or HideGUI depending on ShowMenu. Both move the shared position fields by
 * AnimationSpeed × Time.deltaTime and use the done flags to chain the stages, so the panel moves
 * first, then play, rate and more, then the sound buttons. Pressing play clears the flags and
 * switches to hiding. Once hiding has put the sound buttons back at -GetValue(80), OnGUI loads the
 * levels menu scene named by LevelsManager. All sizes are given for a screen 640 units high and
 * are scaled by GetValue.
 */
using UnityEngine;

[System.Serializable]
public class GUI_MainMenu : MonoBehaviour {
	
	public string RateURL = string.Empty;
	public string MoreAppsURL = string.Empty;
	
	/// <summary>
	/// Pixels per second, not scaled by GetValue, while the distances to travel are scaled, so on a
	/// taller screen every slide takes longer.
	/// </summary>
	public int AnimationSpeed = 400;
	public Texture2D texture_BGMOn;
	public Texture2D texture_BGMOff;
	public Texture2D texture_SFXOn;
	public Texture2D texture_SFXOff;
	
	public Texture2D bg_transparent;
	public Texture2D title_game;
	public GUIStyle playButtonStyle;
	public GUIStyle rateButtonStyle;
	public GUIStyle moreButtonStyle;
	
	/// <summary>
	/// Current screen-pixel positions, shared by ShowGUI and HideGUI, so hiding starts from
	/// wherever showing stopped.
	/// </summary>
	private float tbgX;
	private float playButtonX;
	private float rateButtonX;
	private float moreButtonX;
	private float titleX;
	private float soundButtonY;
	/// <summary>
	/// A stage moves only after the flag before it is set. Both directions reuse these flags, so
	/// they must be cleared whenever the direction changes.
	/// </summary>
	private bool tbgDone;
	private bool playButtonDone;
	private bool rateButtonDone;
	private bool moreButtonDone;
	
	/// <summary>
	/// True runs the show animation and false runs the hide animation.
	/// </summary>
	private bool ShowMenu;
	
	/// <summary>
	/// Applied only while hiding, so hiding is 1.5 times faster: with AnimationSpeed 400 and
	/// deltaTime 0.02 the panel moves 12 px per call instead of 8.
	/// </summary>
	private float reverseSpeed = 1.5f;
	
	void  Start (){
		AudioManager.SharedInstance().PlayBackgroundMusic();
		// Starts every element just off-screen: panel and buttons left of x=0 by their own width,
		// sound buttons above the top by their height, title past the right edge.
		tbgX = -1 * GetValue(423);
		playButtonX = -1 * GetValue(300);
		rateButtonX = -1 * GetValue(300);
		moreButtonX = -1 * GetValue(300);
		soundButtonY = -1 * GetValue(80);
		titleX = Screen.width;
		ShowMenu = true;
	}
	
	public void ClearDoneFlags (){
		tbgDone = false;
		playButtonDone = false;
		rateButtonDone = false;
		moreButtonDone = false;
	}
	
	/// <summary>
	/// Same positions as Start, but background music is not restarted.
	/// </summary>
	public void ResetToStart (){
		tbgX = -1 * GetValue(423);
		playButtonX = -1 * GetValue(300);
		rateButtonX = -1 * GetValue(300);
		moreButtonX = -1 * GetValue(300);
		soundButtonY = -1 * GetValue(80);
		titleX = Screen.width;
		
		tbgDone = false;
		playButtonDone = false;
		rateButtonDone = false;
		moreButtonDone = false;
		
		ShowMenu = true;
	}
	
	/// <summary>
	/// Runs the stages toward the Start positions. Buttons drawn here ignore clicks because their
	/// results are discarded.
	/// </summary>
	public void HideGUI (){
		//tbg x ~ -423
		if(tbgX >= -1 * GetValue(423))tbgX -= AnimationSpeed * Time.deltaTime * reverseSpeed;
		else
		{
			// Any overshoot is snapped to the exact target. The panel stage is not gated, so this
			// branch runs again on every later call.
			tbgX = -1 * GetValue(423);
			tbgDone = true;
		}
		//playbutton x ~ -300
		if(tbgDone && !playButtonDone)
		if(playButtonX >= -1 * GetValue(300))playButtonX -= AnimationSpeed * Time.deltaTime*1.2f * reverseSpeed;
		else
		{
			playButtonX = -1 * GetValue(300);
			playButtonDone = true;
		}
		
		//ratebutton x ~ -300
		if(playButtonDone && !rateButtonDone)
		if(rateButtonX >= -1 * GetValue(300))rateButtonX -= AnimationSpeed * Time.deltaTime*1.2f * reverseSpeed;
		else
		{
			rateButtonX = -1 * GetValue(300);
			rateButtonDone = true;
		}
		
		//morebutton x ~ -300
		if(rateButtonDone && !moreButtonDone)
		if(moreButtonX >= -1 * GetValue(300))moreButtonX -= AnimationSpeed * Time.deltaTime*1.2f * reverseSpeed;
		else
		{
			moreButtonX = -1 * GetValue(300);
			moreButtonDone = true;
		}
		
		//soundButton y ~ -80
		if(moreButtonDone && soundButtonY >= -1 * GetValue(80))soundButtonY -= AnimationSpeed * Time.deltaTime*0.8f * reverseSpeed;
		else if(moreButtonDone && soundButtonY < -1 * GetValue(80))soundButtonY = -1 * GetValue(80);
		
		//title x ~ screen width
		if(titleX < Screen.width)titleX += AnimationSpeed * Time.deltaTime * reverseSpeed;
		else titleX = Screen.width;
		
		
		GUI.DrawTexture(new Rect(tbgX,0,GetValue(423),GetValue(640)),bg_transparent);
		
		// Only the play button is drawn in this class; rateButtonX and moreButtonX still step
		// through the chain and delay the sound stage.
		GUI.Button(new Rect(playButtonX,(Screen.height - GetValue(96)) / 2,GetValue(300),GetValue(96)),string.Empty,playButtonStyle);
		
		
		GUI.DrawTexture(new Rect(titleX,GetValue(105),GetValue(424),GetValue(236)),title_game);
		
		// Invisible buttons sit under the sound icons; the textures drawn after them show the
		// state read from AudioManager.
		GUI.Button(new Rect(Screen.width - GetValue(80) - GetValue(20),soundButtonY,GetValue(80),GetValue(80)),string.Empty,new GUIStyle());
		GUI.Button(new Rect(Screen.width - GetValue(200),soundButtonY,GetValue(80),GetValue(80)),string.Empty,new GUIStyle());
		
		if(AudioManager.SharedInstance().isSFXOn)GUI.DrawTexture(new Rect(Screen.width - GetValue(80) - GetValue(20),soundButtonY,GetValue(80),GetValue(80)),texture_SFXOn);
		else GUI.DrawTexture(new Rect(Screen.width - GetValue(80) - GetValue(20),soundButtonY,GetValue(80),GetValue(80)),texture_SFXOff);
		
		if(AudioManager.SharedInstance().isBackgroundMusicOn)GUI.DrawTexture(new Rect(Screen.width - GetValue(200),soundButtonY,GetValue(80),GetValue(80)),texture_BGMOn);
		else GUI.DrawTexture(new Rect(Screen.width - GetValue(200),soundButtonY,GetValue(80),GetValue(80)),texture_BGMOff);
	}
	
	/// <summary>
	/// Moves elements to x=0, the sound buttons to y=GetValue(20) and the title toward mid-screen,
	/// at base speed without reverseSpeed.
	/// </summary>
	public void ShowGUI (){
		//tbg x ~ 0
		if(tbgX < 0)tbgX += AnimationSpeed * Time.deltaTime;
		else
		{
			tbgX = 0;
			tbgDone = true;
		}
		//playbutton x ~ 0
		if(tbgDone && !playButtonDone)
		if(playButtonX < 0)playButtonX += AnimationSpeed * Time.deltaTime*1.2f;
		else
		{
			playButtonX = 0;
			playButtonDone = true;
		}
		
		//ratebutton x ~ 0
		if(playButtonDone && !rateButtonDone)
		if(rateButtonX < 0)rateButtonX += AnimationSpeed * Time.deltaTime*1.2f;
		else
		{
			rateButtonX = 0;
			rateButtonDone = true;
		}
		
		//morebutton x ~ 0
		if(rateButtonDone && !moreButtonDone)
		if(moreButtonX < 0)moreButtonX += AnimationSpeed * Time.deltaTime*1.2f;
		else
		{
			moreButtonX = 0;
			moreButtonDone = true;
		}
		
		//soundButton y ~ 20
		if(moreButtonDone && soundButtonY < GetValue(20))soundButtonY += AnimationSpeed * Time.deltaTime*0.8f;
		else if(moreButtonDone && soundButtonY > GetValue(20))soundButtonY = GetValue(20);
		
		//title x ~ half the screen width
		if(titleX > (Screen.width - GetValue(423) + GetValue(423)) / 2)titleX -= AnimationSpeed * Time.deltaTime;
		else titleX = (Screen.width - GetValue(423) + GetValue(423)) / 2;
		
		
		//bg draw
		GUI.DrawTexture(new Rect(tbgX,0,GetValue(423),GetValue(640)),bg_transparent);
		
		// Switches to hiding and clears the flags so that the hide chain starts again from the
		// panel; positions are kept.
		if(GUI.Button(new Rect(playButtonX,(Screen.height - GetValue(96)) / 2,GetValue(300),GetValue(96)),string.Empty,playButtonStyle)){
			AudioManager.SharedInstance().PlayButtonSound();
			ShowMenu = false;
			ClearDoneFlags();
		}
		// titleX stops at (Screen.width - GetValue(423) + GetValue(423)) / 2, which is
		// Screen.width / 2, so on a 960-wide screen the title's left edge rests at 480.
		GUI.DrawTexture(new Rect(titleX,GetValue(105),GetValue(424),GetValue(236)),title_game);
		
		if(GUI.Button(new Rect(Screen.width - GetValue(80) - GetValue(20),soundButtonY,GetValue(80),GetValue(80)),string.Empty,new GUIStyle()))
		{
			// Flips the setting first, so the button sound follows the new SFX state.
			AudioManager.SharedInstance().SetSFXOn(!AudioManager.SharedInstance().isSFXOn);
			AudioManager.SharedInstance().PlayButtonSound();
		}
		if(GUI.Button(new Rect(Screen.width - GetValue(200),soundButtonY,GetValue(80),GetValue(80)),string.Empty,new GUIStyle()))
		{
			AudioManager.SharedInstance().SetBackgroundMusicOn(!AudioManager.SharedInstance().isBackgroundMusicOn);
			AudioManager.SharedInstance().PlayButtonSound();
		}
		
		if(AudioManager.SharedInstance().isSFXOn)GUI.DrawTexture(new Rect(Screen.width - GetValue(80) - GetValue(20),soundButtonY,GetValue(80),GetValue(80)),texture_SFXOn);
		else GUI.DrawTexture(new Rect(Screen.width - GetValue(80) - GetValue(20),soundButtonY,GetValue(80),GetValue(80)),texture_SFXOff);
		
		if(AudioManager.SharedInstance().isBackgroundMusicOn)GUI.DrawTexture(new Rect(Screen.width - GetValue(200),soundButtonY,GetValue(80),GetValue(80)),texture_BGMOn);
		else GUI.DrawTexture(new Rect(Screen.width - GetValue(200),soundButtonY,GetValue(80),GetValue(80)),texture_BGMOff);
	}
	
	public void  OnGUI (){
		//back button to start menu
		if(GUI.Button(new Rect(0,0,GetValue(100),GetValue(100)),string.Empty,new GUIStyle())){
			// Invisible 100×100 reference-unit button at the top-left. ResetToStart jumps
			// everything off-screen and restarts the show, even in mid-hide.
			AudioManager.SharedInstance().PlayButtonSound();
			ResetToStart();
		}
		
		if(ShowMenu)
		ShowGUI();
		else
		HideGUI();
		
		//go to Levels Menu Scene
		if(moreButtonDone && soundButtonY == (-1 * GetValue(80))){	
			// The float equality holds because HideGUI snaps soundButtonY to exactly
			// -GetValue(80). In ShowGUI, the call that sets moreButtonDone has already moved
			// soundButtonY away from that value.
			Application .LoadLevel(LevelsManager.SharedInstance().LevelsMenuSceneName);
		}
	}
	
	/// <summary>
	/// Scales a length from a 640-high reference to the real screen height: on a 1280-high screen
	/// GetValue(80) gives 160.
	/// </summary>
	public float GetValue(float v){
		return v * Screen.height / 640f;
	}
}
