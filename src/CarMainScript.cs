/*
 * Drives the player car: it adds its own Rigidbody with gravity off, waits briefly before wiring
 * the four wheel colliders found by name, then each frame turns input into wheel torque, brake and
 * steer angle. Update does nothing until SetupWheels sets WheelsReady and turns gravity on.
 * End-of-run and pause flags come from StoryController, throttle and brake from
 * SteeringController, steering from the static xAxis, and engine pitch goes to AudioManager every
 * frame.
 */
using System; using UnityEngine; using UnityScript.Lang;
[Serializable]
public class CarMainScript : MonoBehaviour
{
	public CarMainScript() {}
	private WheelCollider FrontLeftWheel;
	private WheelCollider FrontRightWheel;
	private WheelCollider RearLeftWheel;
	private WheelCollider RearRightWheel;
	public int weightInKGs;
	/// <summary>
	/// CurrentGear indexes this array and starts at 0, the ratio 1.
	/// </summary>
	public float[] GearRatio = new float[] {1, 3, 5};
	private int CurrentGear;
	public float EngineTorque = 30.0f;
	public float MaxEngineRPM = 200.0f;
	public float MinEngineRPM = 60.0f;
	private float EngineRPM;
	[NonSerialized]
	public static float xAxis;
	private bool WheelsReady;
	private Vector3 notedVelocity = Vector3.zero;
	public virtual void  Awake()
	{
		gameObject.name = "PlayerCar";
		gameObject.AddComponent(typeof(Rigidbody));
		rigidbody.useGravity = false;
		WheelControlScript.CarReady = true;
	}
	public virtual System.Collections.IEnumerator SetupWheels()
	{
		// Waits 0.3 seconds before the lookups, since all four wheel objects must exist in the
		// scene when GameObject.Find runs.
		yield return new WaitForSeconds(.3f);
		FrontLeftWheel = (WheelCollider)GameObject.Find("FrontLeftWheelCollider").GetComponent(typeof(WheelCollider));
		FrontRightWheel = (WheelCollider)GameObject.Find("FrontRightWheelCollider").GetComponent(typeof(WheelCollider));
		RearLeftWheel = (WheelCollider)GameObject.Find("RearLeftWheelCollider").GetComponent(typeof(WheelCollider));
		RearRightWheel = (WheelCollider)GameObject.Find("RearRightWheelCollider").GetComponent(typeof(WheelCollider));
		JointSpring sp = FrontLeftWheel.suspensionSpring;
		// Spring stiffness is seven times the mass: a 1000 kg car gets a spring of 7000 on each
		// wheel.
		sp.spring = weightInKGs * 7;
		FrontLeftWheel.suspensionSpring = sp;
		JointSpring sp2 = FrontRightWheel.suspensionSpring;
		sp2.spring = weightInKGs * 7;
		FrontRightWheel.suspensionSpring = sp2;
		JointSpring sp3 = RearLeftWheel.suspensionSpring;
		sp3.spring = weightInKGs * 7;
		RearLeftWheel.suspensionSpring = sp3;
		JointSpring sp4 = RearRightWheel.suspensionSpring;
		sp4.spring = weightInKGs * 7;
		RearRightWheel.suspensionSpring = sp4;
		WheelsReady = true;
		rigidbody.mass = weightInKGs;
		// The centre of mass is moved to the body's local origin one axis at a time, after the
		// mass has been set.
		Vector3 centre = rigidbody.centerOfMass;
		centre.x = 0;
		rigidbody.centerOfMass = centre;
		Vector3 centre2 = rigidbody.centerOfMass;
		centre2.y = 0;
		rigidbody.centerOfMass = centre2;
		Vector3 centre3 = rigidbody.centerOfMass;
		centre3.z = 0;
		rigidbody.centerOfMass = centre3;
		rigidbody.useGravity = true;
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
	}
	public virtual void  Start()
	{
		StartCoroutine(SetupWheels());
		AudioManager.SharedInstance().PlayCarIgnitionSound();
	}
	public virtual void  OnDestroy()
	{
		AudioManager.SharedInstance().StopCarEngineSound();
	}
	public virtual void  Update()
	{
		if(!rigidbody || !WheelsReady)
		{
			return;
		}
		if(StoryController.SharedInstance().timeOver || StoryController.SharedInstance().carParked || StoryController.SharedInstance().carCrashed)
		{
			// After a crash, timeout or parking the rear wheels get a fixed brake of 100, and
			// throttle and steering are no longer updated.
			RearLeftWheel.brakeTorque = 100;
			RearRightWheel.brakeTorque = 100;
		}
		else
		{
		if(StoryController.SharedInstance().IsGamePaused())
		{
			// While paused, the first non-zero velocity is saved once and the rear wheels brake at
			// 200; on resume the saved velocity is written back and cleared, so the car continues
			// at its pre-pause speed.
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
		// Angular drag grows with speed: at 20 units per second it is 2.
		rigidbody.angularDrag = rigidbody.velocity.magnitude / 10;
		// Engine rpm is the average rear-wheel rpm times the current ratio: rear wheels at 50 and
		// 70 rpm in gear 1 (ratio 3) give 180.
		EngineRPM = (RearLeftWheel.rpm + RearRightWheel.rpm) / 2 * GearRatio[CurrentGear];
		ShiftGears();
		// At exactly full throttle the torque uses the first ratio and is halved, so with the
		// defaults each rear wheel gets 30 / 1 * 1 * 0.5 = 15; any other throttle value uses the
		// current gear's ratio.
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
		// Both front wheels steer six degrees per unit of xAxis, so an xAxis of 1 gives 6 degrees.
		FrontLeftWheel.steerAngle = 6 * xAxis;
		FrontRightWheel.steerAngle = 6 * xAxis;
		// Pitch starts at 1 at rest and rises by one for every 40 units of speed; at 20 it is 1.5.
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
				// Shifting up picks the first ratio whose front-left rpm stays below the maximum;
				// if none does, the gear stays as it is.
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
			// Shifting down searches from the highest ratio for the first one that puts front-left
			// rpm above the minimum.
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
