/*
 * Holds the twelve level scene names and the unlock state of each level, stored in PlayerPrefs
 * under the scene name. A key's presence means unlocked; its value is never read. The object
 * survives scene loads and is reached through SharedInstance, which is assigned only in Start, so
 * it returns null before then. Update caches the loaded scene's name every frame, and the
 * parameterless GetNextLevelName and UnlockNextLevel work from that cached name. Level 1 is seeded
 * as unlocked on the first run.
 */
using UnityEngine;

public class LevelsManager : MonoBehaviour
{
	[System.NonSerialized]
	private static LevelsManager instance;
	public string MainMenuSceneName;
	public string LevelsMenuSceneName;
	public string Levels1SceneName;
	public string Levels2SceneName;
	public string Levels3SceneName;
	public string Levels4SceneName;
	public string Levels5SceneName;
	public string Levels6SceneName;
	public string Levels7SceneName;
	public string Levels8SceneName;
	public string Levels9SceneName;
	public string Levels10SceneName;
	public string Levels11SceneName;
	public string Levels12SceneName; 
	/// <summary>
	/// Null until the first Update has run.
	/// </summary>
	private string CurrentlyLoadedLevelName;
	
	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(transform.gameObject);
		transform.gameObject.name = "LevelsManager";
	}
	
	public virtual void Update()
	{
		CurrentlyLoadedLevelName = Application.loadedLevelName;
	}
	
	public virtual string CurrentLevelName()
	{
		return CurrentlyLoadedLevelName;
	}
	
	public virtual string GetNextLevelName()
	{
		return this.GetNextLevelName(CurrentlyLoadedLevelName);
	}
	
	public virtual void UnlockNextLevel()
	{
		string levelName = GetNextLevelName();
		// Only the key's presence matters to IsNextLevelUnlocked and IsLevelUnlocked; the stored 1
		// is never read.
		PlayerPrefs.SetInt(levelName, 1);
	}
	
	public virtual void Start()
	{
		instance = (LevelsManager)transform.gameObject.GetComponent(typeof(LevelsManager));
		if(!PlayerPrefs.HasKey(this.Levels1SceneName))
			PlayerPrefs.SetInt(Levels1SceneName,1);
	}
	
		/// <summary>
		/// Maps each level name to the one after it, e.g. Levels3SceneName gives Levels4SceneName;
		/// the last level or any unknown name logs an error and returns null.
		/// </summary>
		public virtual string GetNextLevelName(string CurrentLevelName )
	{
		string nextLevel = null;
		if(CurrentLevelName.Equals(this.Levels1SceneName))
			nextLevel = Levels2SceneName;
		else if(CurrentLevelName.Equals(Levels2SceneName))
			nextLevel = Levels3SceneName;
		else if(CurrentLevelName.Equals(Levels3SceneName))
			nextLevel = Levels4SceneName;
		else if(CurrentLevelName.Equals(Levels4SceneName))
			nextLevel = Levels5SceneName;
		else if(CurrentLevelName.Equals(Levels5SceneName))
			nextLevel = Levels6SceneName;
		else if(CurrentLevelName.Equals(Levels6SceneName))
			nextLevel = Levels7SceneName;
		else if(CurrentLevelName.Equals(Levels7SceneName))
			nextLevel = Levels8SceneName;	
		else if(CurrentLevelName.Equals(Levels8SceneName))
			nextLevel = Levels9SceneName;
		else if(CurrentLevelName.Equals(Levels9SceneName))
			nextLevel = Levels10SceneName;
		else if(CurrentLevelName.Equals(Levels10SceneName))
			nextLevel = Levels11SceneName;
		else if(CurrentLevelName.Equals(Levels11SceneName))
			nextLevel = Levels12SceneName; 
		else
		{
			Debug.LogError("Invalid Level");
		}
		return nextLevel;
	}
	
	/// <summary>
	/// True when the following level's name exists as a PlayerPrefs key.
	/// </summary>
	public virtual bool IsNextLevelUnlocked(string CurrentLevelName)
	{
		string nextLevel = this.GetNextLevelName(CurrentLevelName);
		
		return PlayerPrefs.HasKey(nextLevel);
	}
	
	public virtual bool IsLevelUnlocked(int LevelNumber)
	{
		string levelName = this.GetLevelName(LevelNumber);
		return PlayerPrefs.HasKey(levelName);
	}
	
		public virtual string GetLevelName( int level)
	{
		// An out-of-range number logs an error and then falls through to the default case, so
		// level 1's name is returned.
		if (level < 1 || level > 12)
			Debug.LogError("Invalid Level Number.");
		string levelName = null;
		switch (level)
		{
			case 1:
				levelName = Levels1SceneName;
				break;
			case 2:
				levelName = Levels2SceneName;
				break;
			case 3:
				levelName = Levels3SceneName;
				break;
			case 4:
				levelName = Levels4SceneName;
				break;
			case 5:
				levelName = Levels5SceneName;
				break;
			case 6:
				levelName = Levels6SceneName;
				break;
			case 7:
				levelName = Levels7SceneName;
				break;
			case 8:
				levelName = Levels8SceneName;
				break;
			case 9:
				levelName = Levels9SceneName;
				break;
			case 10:
				levelName = Levels10SceneName;
				break;
			case 11:
				levelName = Levels11SceneName;
				break;
			case 12:
				levelName = Levels12SceneName;
				break;
			default:
				levelName = Levels1SceneName;
				break;
		}
		return levelName;
	}
	
	public static LevelsManager SharedInstance()
	{
		return instance;
	}
	
	public virtual void Main()
	{
	}
}
