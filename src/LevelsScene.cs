using UnityEngine;

/// <summary>
/// Makes sure the scene's "ENVIRONMENT" object is active when this scene loads.
/// </summary>
public class LevelsScene : MonoBehaviour
{
	
	
	public virtual void Awake()
	{
        // Find does not return inactive objects, so every loaded object is searched by name.
        GameObject environment = System.Array.Find(Resources.FindObjectsOfTypeAll(typeof(GameObject)), o => o.name == "ENVIRONMENT") as GameObject;
        if (environment.activeInHierarchy == false)
        {
            environment.SetActive(true);
        }
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
