/*
 * Loads the MainMenu scene as soon as this component starts.
 */
using UnityEngine;

public class Splash : MonoBehaviour
{
	
		public virtual void Start()
	{
        Application.LoadLevel("MainMenu");
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
