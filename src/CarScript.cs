/*
 * Drives a player car whose wheel colliders and Rigidbody are assigned in the scene, with the same
 * throttle, brake, gear and pause handling as CarMainScript but no delayed wheel setup. It also
 * holds the rear wheels with a light brake when there is neither throttle nor brake button, steers
 * at eight degrees per unit of xAxis and logs that angle each frame.
 */
using System; using UnityEngine; using UnityScript.Lang;
[Serializable]
public class CarScript : MonoBehaviour
{
	public CarScript() {}
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider RearLeftWheel;
	public WheelCollider RearRightWheel;
	public int weightInKGs;
	public float[] GearRatio = new float[] {1, 3, 5};
	private int CurrentGear;
	public float EngineTorque = 30.0f;
	public float MaxEngineRPM = 200.0f;
	public float MinEngineRPM = 60.0f;
	private float EngineRPM;
	[NonSerialized]
	public static float xAxis;
	private Vector3 notedVelocity = Vector3.zero;
	public virtual void  Awake()
	{
		gameObject.name = "PlayerCar";
	}
	public virtual void  Start()
	{
		AudioManager.SharedInstance().PlayCarIgnitionSound();
		// Only the vertical part of the centre of mass is moved to the body origin; x and z keep
		// their computed values.
		Vector3 centre = rigidbody.centerOfMass;
		centre.y = 0;
		rigidbody.centerOfMass = centre;
	}
	public virtual void  OnDestroy()
	{
		AudioManager.SharedInstance().StopCarEngineSound();
	}
	public virtual void  Update()
	{
		if(!rigidbody)
		{
			return;
		}
		if(StoryController.SharedInstance().timeOver || StoryController.SharedInstance().carParked || StoryController.SharedInstance().carCrashed)
		{
			RearLeftWheel.brakeTorque = 100;
			RearRightWheel.brakeTorque = 100;
		}
		else
		{
		if(StoryController.SharedInstance().IsGamePaused())
		{
			if((notedVelocity == Vector3.zero) && ( rigidbody.velocity != Vector3.zero))
			{
				notedVelocity = rigidbody.velocity;
			}
			RearLeftWheel.brakeTorque = 200;
			RearRightWheel.brakeTorque = 200;
		}
		else
		{
		if((notedVelocity != Vector3.zero))
		{
			rigidbody.velocity = notedVelocity;
			notedVelocity = Vector3.zero;
		}
		// Rear wheels at 30 rpm in gear 2 (ratio 5) give 150, between the default 60 and 200
		// limits, so no shift happens.
		EngineRPM = (RearLeftWheel.rpm + RearRightWheel.rpm) / 2 * GearRatio[CurrentGear];
		ShiftGears();
		if(SteeringController.acceleration == 1)
		{
			RearLeftWheel.motorTorque = (EngineTorque / GearRatio[0]) * SteeringController.acceleration * .5f;
			RearRightWheel.motorTorque = (EngineTorque / GearRatio[0]) * SteeringController.acceleration * .5f;
		}
		else
		{
			RearLeftWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear]) * SteeringController.acceleration;
			RearRightWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear]) * SteeringController.acceleration;
		}
		RearLeftWheel.brakeTorque = SteeringController.brakeTorque;
		RearRightWheel.brakeTorque = SteeringController.brakeTorque;
		// With zero throttle and the brake button up, a brake of 10 replaces the value just taken
		// from SteeringController.
		if(SteeringController.acceleration == 0 && !SteeringController.BrakeButtonPressed)
		{
			RearLeftWheel.brakeTorque = 10;
			RearRightWheel.brakeTorque = 10;
		}
		FrontLeftWheel.steerAngle = 8 * xAxis;
		FrontRightWheel.steerAngle = 8 * xAxis;
		Debug.Log(string.Empty + (8 * xAxis));
		float pitch = 1 + rigidbody.velocity.magnitude / 40;
		AudioManager.SharedInstance().PlayCarEngineSound(pitch);
		}
		}
	}
	public virtual void  ShiftGears()
	{
		if(EngineRPM >= MaxEngineRPM)
		{
			int gear = CurrentGear;
			for(int i = 0; i < GearRatio.Length; i++)
			{
				// Same gear search as CarMainScript: the gear holds unless rpm is outside the range.
				if(FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM)
				{
					gear = i;
					break;
				}
			}
			CurrentGear = gear;
		}
		if(EngineRPM <= MinEngineRPM)
		{
			int gear = CurrentGear;
			// The downshift search takes the highest ratio whose front-left rpm exceeds the
			// minimum: at 15 rpm, ratio 5 gives 75, so gear 2 is chosen.
			for(int i = (GearRatio.Length - 1); i >= 0; i--)
			{
				if(FrontLeftWheel.rpm * GearRatio[i] > MinEngineRPM)
				{
					gear = i;
					break;
				}
			}
			CurrentGear = gear;
		}
	}
	public virtual void  Main()
	{
	}
}
