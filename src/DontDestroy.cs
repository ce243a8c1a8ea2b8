/*
 * Creates one persistent environment from a prefab, held in a static field so later copies of this
 * script reuse it, and keeps it active only while the main menu or levels menu scene is loaded.
 */
using System; using UnityEngine; using UnityScript.Lang;
[Serializable]
public class DontDestroy : MonoBehaviour
{
	public GameObject prefab_env;
	[NonSerialized]
	private static GameObject environment;
	public DontDestroy() {}
	public virtual void  Start()
	{
		if(environment == null)
		{
			environment = (GameObject)UnityEngine.Object.Instantiate(prefab_env, Vector3.zero, Quaternion.identity);
			// Because it survives scene loads, Update has to hide it in every other scene.
			UnityEngine.Object.DontDestroyOnLoad(environment);
			environment.name = "ENVIRONMENT";
		}
	}
	public virtual void  Update()
	{
		LevelsManager lm = LevelsManager.SharedInstance();
		if(Application.loadedLevelName.Equals(lm.MainMenuSceneName) || Application.loadedLevelName.Equals(lm.LevelsMenuSceneName))
		{
			if(!environment.activeInHierarchy )
			{
				environment.SetActive(true);
			}
			return;
		}
		if(!Application.loadedLevelName.Equals(lm.MainMenuSceneName) && !Application.loadedLevelName.Equals(lm.LevelsMenuSceneName) && environment.activeInHierarchy )
		{
			environment.SetActive(false);
		}
	}
	public virtual void  Main()
	{
	}
}
