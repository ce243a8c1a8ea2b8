/*
 * Animates the level-select screen in two phases driven from OnGUI. ShowGUI shrinks the background
 * into place, drops the title in, draws a four-by-three grid of twelve level buttons and slides
 * the back button up; HideGUI slides everything off screen. Picking an unlocked level or pressing
 * Back clears the done flags and switches to hiding, and once the title is gone and the back
 * button rests at Screen.height + 2, OnGUI loads the chosen level or the main menu. Sizes are
 * scaled to a 640-pixel-high screen.
 */
using System; using UnityEngine; using UnityScript.Lang;
[Serializable]
public class GUI_LevelsMenu : MonoBehaviour
{
	public GUI_LevelsMenu()
	{
		AnimationSpeed = 200;
		reverseSpeed = 1.5f;
		LevelName = String.Empty;
	}
	public float AnimationSpeed = 200;
	public Texture2D bg_levels;
	public Texture2D title_levels;
	public GUIStyle backButtonStyle;
	private float titleY;
	private bool titleDone;
	private float bgW;
	private float bgH;
	private float bgX;
	private bool bgDone;
	private bool buttonsDone;
	public GUIStyle lockedButtonStyle;
	public GUIStyle unlockedButtonStyle;
	private float backButtonY;
	private bool ShowMenu;
	private float reverseSpeed = 1.5f;
	private bool LoadLevel;
	private string LevelName = String.Empty;
	public virtual void  Start()
	{
		titleY = -1 * GetValue(63);
		titleDone = false;
		// The background starts at twice its final 731 by 461 size and shrinks to it.
		bgW = GetValue(731) * 2;
		bgH = GetValue(461) * 2;
		bgDone = false;
		buttonsDone = false;
		backButtonY = Screen.height;
		LoadLevel = false;
		LevelName = String.Empty;
		ShowMenu = true;
	}
	public virtual void  ClearDoneFlags()
	{
		bgDone = false;
		titleDone = false;
		buttonsDone = false;
	}
	public virtual void  ShowGUI()
	{
		if(bgW > GetValue(731))
		{
			// Width and height shrink at 3.65 and 2.3 per step, close to the 731:461 ratio, so the
			// aspect stays about the same while shrinking.
			bgW -= AnimationSpeed * GetValue(3.65f) * Time.deltaTime;
			bgH -= AnimationSpeed * GetValue(2.3f) * Time.deltaTime;
			bgX = Screen.width / 2 - bgW / 2;
		}
		else
		{
		if(bgW <= GetValue(731))
		{
			bgW = GetValue(731);
			bgH = GetValue(461);
			bgX = Screen.width / 2 - bgW / 2;
			bgDone = true;
		}
		}
		if(bgDone)
		{
			bgW = GetValue(731);
			bgH = GetValue(461);
			bgX = Screen.width / 2 - bgW / 2;
		}
		if(titleY < GetValue(30) && bgDone)
		{
			titleY += AnimationSpeed * Time.deltaTime;
		}
		else
		{
		if(titleY >= GetValue(30) && !titleDone)
		{
			titleDone = true;
			titleY = GetValue(30);
		}
		}
		if(buttonsDone && backButtonY > Screen.height - GetValue(63))
		{
			backButtonY -= AnimationSpeed * Time.deltaTime;
		}
		else
		{
		if(backButtonY <= Screen.height - GetValue(63))
		{
			backButtonY = Screen.height - GetValue(63);
		}
		}
		GUI.DrawTexture(new Rect((Screen.width - GetValue(219)) / 2, titleY, GetValue(219), GetValue(63)), title_levels);
		GUI.DrawTexture(new Rect(bgX, ((Screen.height - bgH) / 2), bgW, bgH), bg_levels);
		if(titleDone)
		{
			int yidx = 1;
			int xidx = 1;
			// The grid is centred: four 150-wide buttons with three 10-wide gaps span 630, so it
			// starts 315 left of centre; three 90-high rows with two gaps span 290, so it starts
			// 145 above.
			float xBegin = Screen.width / 2 - GetValue(150) * 2 - GetValue(10) * 1.5f;
			float yBegin = Screen.height / 2 - GetValue(90) * 1.5f - GetValue(10);
			for(int i = 0; i < 12; i++)
			{
				bool isUnlocked = LevelsManager.SharedInstance().IsLevelUnlocked(i + 1);
				if(GUI.Button(new Rect(xBegin + (GetValue(150) + GetValue(10)) * (xidx - 1), yBegin + (GetValue(90) + GetValue(10)) * (yidx - 1), GetValue(150), GetValue(90)), "" + (i + 1), isUnlocked ? unlockedButtonStyle : lockedButtonStyle))
				{
					// Locked buttons are still drawn and clickable, but a click on one does
					// nothing.
					if(isUnlocked)
					{
						LoadLevel = true;
						LevelName = LevelsManager.SharedInstance().GetLevelName(i + 1);
						ClearDoneFlags();
						ShowMenu = false;
					}
				}
				xidx++;
				if(xidx > 4)
				{
					xidx = 1;
					yidx++;
				}
			}
			// The back button only starts sliding up after the grid has been drawn once.
			buttonsDone = true;
		}
		if(GUI.Button(new Rect(GetValue(30), backButtonY, GetValue(140), GetValue(63)), String.Empty, backButtonStyle))
		{
			ClearDoneFlags();
			ShowMenu = false;
			LoadLevel = false;
		}
	}
	public virtual void  HideGUI()
	{
		if(bgX < Screen.width)
		{
			// The background leaves at twice the hide speed, and the title only starts moving once
			// the background is fully off screen.
			bgX += AnimationSpeed * reverseSpeed * 2 * Time.deltaTime;
		}
		else
		{
		if(bgX >= Screen.width)
		{
			bgX = Screen.width;
			bgDone = true;
		}
		}
		if(titleY > -1 * GetValue(63) && bgDone)
		{
			titleY -= AnimationSpeed * Time.deltaTime * reverseSpeed;
		}
		else
		{
		if(titleY <= -1 * GetValue(63) && !titleDone)
		{
			titleDone = true;
			titleY = -1 * GetValue(63);
		}
		}
		if(titleDone && backButtonY < Screen.height + 2)
		{
			backButtonY += AnimationSpeed * Time.deltaTime * reverseSpeed;
		}
		else
		{
		if(backButtonY >= Screen.height + 2)
		{
			backButtonY = Screen.height + 2;
		}
		}
		GUI.DrawTexture(new Rect((Screen.width - GetValue(219)) / 2, titleY, GetValue(219), GetValue(63)), title_levels);
		GUI.DrawTexture(new Rect(bgX, ((Screen.height - bgH) / 2), bgW, bgH), bg_levels);
		GUI.Button(new Rect(GetValue(30), backButtonY, GetValue(140), GetValue(63)), String.Empty, backButtonStyle);
	}
	public virtual void  OnGUI()
	{
		unlockedButtonStyle.fontSize = (int)GetValue(44);
		lockedButtonStyle.fontSize = (int)GetValue(44);
		if(ShowMenu)
		{
			ShowGUI();
		}
		else
		{
			HideGUI();
		}
		// The load waits for backButtonY to equal Screen.height + 2 exactly, a value that only the
		// clamp in HideGUI sets.
		if(titleDone && backButtonY == Screen.height + 2)
		{
			if(LoadLevel)
			{
				Application.LoadLevel(LevelName);
			}
			else
			{
				Application.LoadLevel(LevelsManager.SharedInstance().MainMenuSceneName);
			}
		}
	}
	public virtual float GetValue(float v)
	{
		return v * Screen.height / 640.0f;
	}
	public virtual void  Main()
	{
	}
}
