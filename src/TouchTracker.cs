/*
 * Holds the state of one finger, created by SteeringController when the finger first appears and
 * ended when it disappears. Begin runs once, at creation, and records which control the finger
 * started on, testing SteeringController's static rects with y flipped to GUI space. A finger that
 * starts elsewhere changes nothing, even if it later slides onto a button. Update runs every frame
 * the finger is present and keeps writing acceleration and brake torque while the matching flags
 * hold.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TouchTracker 
{
	public int fingerId;
	public Touch touch;
	public bool isDirty;
	public float totalTime;
	public Touch firstTouch;
	private Transform cube;
	private Camera cameraC;
	public bool gearChanged;
	public Transform target;
	public bool moveForward;
	public bool moveBackward;
	public bool applyBrake;
	public bool Accelerate;
	public bool isSteering;
	public bool steer;
	public bool m = true;
	public bool cs;
	
	public TouchTracker( UnityEngine.Touch firstTouch)
	{
		fingerId = firstTouch.fingerId;
		this.firstTouch = firstTouch;
		// Begin runs before Update so the controls this finger pressed take effect in its first
		// frame.
		this.Begin(firstTouch);
		this.Update(firstTouch);
	}
	
	public virtual void Begin(UnityEngine.Touch touch)
	{
		Vector2 v;
		v = new Vector2(touch.position.x,Screen.height - touch.position.y);
		
		if(SteeringController.btnForwardRect.Contains(v))
		{
			SteeringController.ForwardButtonPressed = true;
			if (SteeringController.isParkingGear == true && SteeringController.ForwardButtonPressed == true)
			{
				moveForward = true;
			}
			else if (!SteeringController.isParkingGear && SteeringController.ForwardButtonPressed == true)
			{
				moveBackward = true;
			}
		}
	
		// The gear flips once per touch start, so holding the toggle does not keep flipping it.
		if(SteeringController.tglbtnParkingRect.Contains(v))
		{	
			isSteering = true;
			if (SteeringController.isParkingGear == false)
			{
				SteeringController.isParkingGear = true;
			}
			else 
			{
				SteeringController.isParkingGear = false;
			}
		}
		
		if(SteeringController.btnBrakeRect.Contains(v))
		{
			applyBrake = true;
			SteeringController.BrakeButtonPressed = true;
		}
		
		
	}
	
	
	public virtual void Update(UnityEngine.Touch touch)
	{
		this.touch = touch;
		
		Vector2 v ;
		v = new Vector2(touch.position.x,Screen.height - touch.position.y);

		// Marks the tracker as present this frame; Clean resets the flag before the next touch
		// scan.
		isDirty = true;
		
		
		// Acceleration is -1 for forward and 1 for backward, written only while the gear still
		// matches the direction chosen in Begin; after a gear change mid-press neither branch runs
		// and acceleration keeps its last value.
		if (moveForward && SteeringController.isParkingGear)
		{	
			SteeringController.acceleration = -1;
		}
		if (moveBackward && !SteeringController.isParkingGear)
		{			
			SteeringController.acceleration = 1;
		}
		if (applyBrake && SteeringController.BrakeButtonPressed)
		{
			SteeringController.brakeTorque = 100;
			
		}
		
	}
	
	public virtual void Clean()
	{
		isDirty = false;
	}
	
 	public enum eDirections
 	{
 		Right,
 		Left,
 		Down,
 		Up
 	}
	
	/// <summary>
	/// Releasing a tracked finger clears the acceleration or brake and the button flag that this
	/// finger set, so another finger can still hold a button.
	/// </summary>
	public virtual void End()
	{
		if(moveForward || moveBackward)
		{
			SteeringController.acceleration = 0;
			SteeringController.ForwardButtonPressed = false;
		}
		if(applyBrake)
		{
			SteeringController.brakeTorque = 0;
			SteeringController.BrakeButtonPressed = false;
		}
		applyBrake = false;
		moveForward = false;
		moveBackward = false;
	}
}
