using UnityEngine;

/// <summary>
/// Makes sure the scene's "ENVIRONMENT" object is active when this scene loads.
/// </summary>
public class LevelsScene : MonoBehaviour
{
	
	
	public virtual void Awake()
	{
        // Find does not return inactive objects, so this needs the object to be active already.
        GameObject environment = GameObject.Find("ENVIRONMENT");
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
