/*
 * Turns the first collision between this object and an object named PlayerCar into a crash: it
 * sets carCrashed, stops the engine sound, shows ads and plays the crash sound.
 */
using UnityEngine;

public class HurdleScript : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
		public virtual void OnCollisionEnter(Collision collision )
	{
        // This flag check makes later contacts do nothing once a crash has been recorded.
        if(StoryController.SharedInstance().carCrashed == false)
        {
    		foreach(ContactPoint contact in collision.contacts)
    		{
    			if(contact.otherCollider.name.Equals("PlayerCar"))
    			{
    				StoryController.SharedInstance().carCrashed = true;
    				AudioManager.SharedInstance().StopCarEngineSound();
    				AdsManager.SharedObject().ShowBanner();
					AdsManager.SharedObject().ShowInterstitialAd();
    				AudioManager.SharedInstance().PlayCarCrashSound();
    				break;
    			}
    		}
        }
	}
	public virtual void Main()
	{
	}
}
