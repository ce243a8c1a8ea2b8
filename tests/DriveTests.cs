/*
 * Drives the car with scripted frames, touches and clicks, then checks what the car scripts write
 * to the wheel colliders, the rigidbody and the engine and skid sounds. Each test runs inside
 * Fresh.Run, so it starts from a new copy of the game and its static state. Most tests first call
 * LevelOne, which starts the game, opens Level1 and waits 30 frames so the wheels are set up.
 * Nothing is simulated, so the tests set wheel rpm, ground hits and velocities by hand and read
 * back what the scripts write on the frames that follow.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DriveTests
{
	/// <summary>
	/// Finds the object with this name in the loaded scene and takes its WheelCollider.
	/// </summary>
	static WheelCollider Wheel(string name) { return Play.Get<WheelCollider>(name); }

	/// <summary>Level 1 with its wheels set up, 0.3 s in.</summary>
	static void LevelOne()
	{
		Play.Start();
		Play.Open("Level1");
		// These 30 frames matter: right after opening, the wheel springs are still 0, and they are
		// set only after this wait.
		Play.Do("frames 30");
	}

	[Fact]
	public void SteeringWheelTurnsTheFrontWheelsAndSpringsBack() => Fresh.Run(() =>
	{
		LevelOne();
		// Touch 0 moves a quarter turn around the steering wheel. Level1 turns the drawn wheel 90
		// degrees and gives 5.4 of steer on both front wheels, which is 0.06 of steer per wheel
		// degree.
		Play.Do("touch 0 144 234.4", "frames 1", "touch 0 244 134.4", "frames 2");
		Assert.Equal(5.4f, Wheel("FrontLeftWheelCollider").steerAngle, 3);
		Assert.Equal(5.4f, Wheel("FrontRightWheelCollider").steerAngle, 3);
		Assert.Equal(90, Play.Drawn("wheelTexture").angle, 3);
		// After release the wheel springs back, and within 31 frames both the drawn angle and the
		// steer are back to zero.
		Play.Do("release 0", "frames 31");
		Assert.Equal(0, Play.Drawn("wheelTexture").angle, 3);
		Assert.Equal(0, Wheel("FrontLeftWheelCollider").steerAngle);

		Play.Open("Level2");
		CarScript car = Play.Get<CarScript>("PlayerCar");
		// Level2 uses CarScript instead of CarMainScript. The mirrored drag is expected to give
		// -7.2 on the front left wheel, so the same turn steers further here than Level1's 5.4.
		Play.Do("touch 0 144 234.4", "frames 1", "touch 0 44 134.4", "frames 2");
		Assert.Equal(-7.2f, car.FrontLeftWheel.steerAngle, 3);
	});

	[Fact]
	public void ForwardReverseAndBrakeButtonsDriveTheRearWheels() => Fresh.Run(() =>
	{
		LevelOne();
		WheelCollider rear = Wheel("RearLeftWheelCollider");
		// Touch 0 at this point holds the forward button. Forward shows as -30 torque on both rear
		// wheels, and the button is drawn shorter than its resting height of 185 while it is
		// pressed.
		Play.Do("touch 0 900 140", "frames 2");
		Assert.Equal(-30, rear.motorTorque);
		Assert.Equal(-30, Wheel("RearRightWheelCollider").motorTorque);
		Assert.True(Play.Drawn("ForwardButtonTexture").rect.height < 185);
		Play.Do("release 0", "frames 3");
		Assert.Equal(0, rear.motorTorque);
		Assert.Equal(185, Play.Drawn("ForwardButtonTexture").rect.height);

		// Tapping the reverse toggle with touch 1 switches to reverse. After that the same forward
		// button gives +15: the opposite sign and half the size.
		Play.Do("touch 1 850 340", "frames 1", "release 1", "frames 2");
		Assert.NotNull(Play.Drawn("ReverseToggleBtn"));
		Play.Do("touch 0 900 140", "frames 2");
		Assert.Equal(15, rear.motorTorque);

		// Touch 2 holds the brake, which puts 100 of brake torque on the rear wheel. Tapping the
		// reverse toggle while the brake is held keeps both the torque and the pressed look; only
		// releasing touch 2 clears them.
		Play.Do("release 0", "frames 2", "touch 2 780 70", "frames 2");
		Assert.Equal(100, rear.brakeTorque);
		Assert.True(Play.Drawn("BrakeButtonTexture").rect.height < 86);
		Play.Do("touch 1 850 340", "frames 1", "release 1", "frames 3");
		Assert.Equal(100, rear.brakeTorque);
		Assert.True(Play.Drawn("BrakeButtonTexture").rect.height < 86);
		Play.Do("release 2", "frames 3");
		Assert.Equal(0, rear.brakeTorque);

		Play.Open("Level2");
		// In Level2, CarScript leaves 10 of brake torque on the rear wheel with no button pressed.
		Assert.Equal(10, Play.Get<CarScript>("PlayerCar").RearLeftWheel.brakeTorque);
	});

	[Fact]
	public void CarMainScriptSetsUpTheWheelCollidersAfterAThirdOfASecond() => Fresh.Run(() =>
	{
		Play.Start();
		Play.Open("Level1");
		// Right after opening, before any frame has run, gravity is off, the spring is 0 and the
		// visible WHEEL_FRONT_LEFT object has no collider of its own.
		Rigidbody body = Play.Get<CarMainScript>("PlayerCar").rigidbody;
		Assert.False(body.useGravity);
		Assert.Equal(0, Wheel("FrontLeftWheelCollider").suspensionSpring.spring);
		Assert.Null(GameObject.Find("WHEEL_FRONT_LEFT").GetComponent(typeof(WheelCollider)));
		// After 30 frames every wheel collider has a spring of 7000, and the body has a mass of
		// 1000, gravity, a zero centre of mass and interpolation.
		Play.Do("frames 30");
		foreach (string wheel in new[] { "FrontLeft", "FrontRight", "RearLeft", "RearRight" })
			Assert.Equal(7000, Wheel(wheel + "WheelCollider").suspensionSpring.spring);
		Assert.Equal(1000, body.mass);
		Assert.True(body.useGravity);
		Assert.Equal(Vector3.zero, body.centerOfMass);
		Assert.Equal(RigidbodyInterpolation.Interpolate, body.interpolation);
		// Moving the car and running one frame shows that the visible rear right wheel follows its
		// collider, drawn 0.125 below it.
		Play.Do("put PlayerCar 20 30", "frames 1");
		Assert.Equal(Wheel("RearRightWheelCollider").transform.position - new Vector3(0, 0.125f, 0), GameObject.Find("WHEEL_REAR_RIGHT").transform.position);
	});

	[Fact]
	public void GearIsChosenFromTheEngineAndFrontWheelRpm() => Fresh.Run(() =>
	{
		LevelOne();
		// The forward button stays held while the rpm values are set by hand. With the front left
		// wheel at 20 rpm the torque is -6, a fifth of -30. With the rear wheels at 500 and the
		// front at 100 it is back to -30.
		Play.Do("touch 0 900 140");
		Wheel("FrontLeftWheelCollider").rpm = 20;
		Play.Do("frames 2");
		Assert.Equal(-6, Wheel("RearLeftWheelCollider").motorTorque);
		Wheel("RearLeftWheelCollider").rpm = Wheel("RearRightWheelCollider").rpm = 500;
		Wheel("FrontLeftWheelCollider").rpm = 100;
		Play.Do("frames 1");
		Assert.Equal(-30, Wheel("RearLeftWheelCollider").motorTorque);
	});

	[Fact]
	public void EngineSoundsFollowTheCarAndAreSilentWithEffectsOff() => Fresh.Run(() =>
	{
		Play.Start();
		// Opening Level1 plays the start sound. With the body moving at 20, the idle sound starts
		// within 30 frames at pitch 1.5, and opening Level3 stops it.
		Assert.Contains("Play CarEngineStartSound", Play.Open("Level1"));
		Play.Get<CarMainScript>("PlayerCar").rigidbody.velocity = new Vector3(20, 0, 0);
		Assert.Contains("Play CarEngineIdleSound", Play.Do("frames 30"));
		Assert.Equal(1.5f, Play.Get<AudioSource>("CarEngineIdleSound").pitch);
		Assert.Contains("Stop CarEngineIdleSound", Play.Open("Level3"));

		Play.Do("frames 30");
		// With effects switched off through AudioManager, reopening Level1 stops the old idle
		// sound and plays no engine sound. Pausing and hitting the hurdle afterwards print no
		// engine sound either.
		AudioManager.SharedInstance().SetSFXOn(false);
		string opened = Play.Open("Level1");
		Assert.Contains("Stop CarEngineIdleSound", opened);
		Assert.DoesNotContain("Play CarEngine", opened);
		Assert.DoesNotContain("CarEngine", Play.Do("frames 60", "click 910 50", "frames 1", "hit Hurdle PlayerCar"));
	});

	[Fact]
	public void SlippingWheelLeavesASkidMarkWithItsSound() => Fresh.Run(() =>
	{
		LevelOne();
		WheelCollider wheel = Wheel("FrontLeftWheelCollider");
		// A sideways slip of 2 gives no mark and no sound. A slip of -2.5 plays the skid sound and
		// places a SkidMark at the ground hit point.
		wheel.groundHit = new WheelHit { point = new Vector3(12, 0, 13), sidewaysSlip = 2 };
		Assert.DoesNotContain("CarSkidSound", Play.Do("frames 1"));
		Assert.Null(GameObject.Find("SkidMark"));
		wheel.groundHit.sidewaysSlip = -2.5f;
		Assert.Contains("Play CarSkidSound", Play.Do("frames 1"));
		Assert.Equal(new Vector3(12, 0, 13), GameObject.Find("SkidMark").transform.position);
	});

	[Fact]
	public void WheelStopsAtFiveHundredDegreesAndATouchBegunOutsideItDoesNotSteer() => Fresh.Run(() =>
	{
		LevelOne();
		// Touch 1 begins away from the steering wheel, so dragging it leaves the steer at 0.
		Play.Do("touch 1 500 300", "frames 1", "touch 1 600 300", "frames 2");
		Assert.Equal(0, Wheel("FrontLeftWheelCollider").steerAngle);
		Play.Do("release 1", "frames 2", "touch 0 144.5 234.4", "frames 1");
		// Touch 0 goes round the wheel a quarter turn per step. Seven steps make 630 degrees, more
		// than the angle is allowed to reach, so it stops at -500. At Level1's 0.06 ratio that
		// gives 500 × 0.06 = 30 of steer.
		foreach (string at in new[] { "244 134.4", "144.5 34.4", "44 134.4", "143.5 234.4", "244 134.4", "144.5 34.4", "44 134.4" })
			Play.Do("touch 0 " + at, "frames 1");
		Play.Do("frames 1");
		SteeringController steering = Play.Get<SteeringController>("PlayUI");
		Assert.Equal(-500, steering.GetAngle());
		Assert.Equal(30, Wheel("FrontLeftWheelCollider").steerAngle, 3);
		Play.Do("release 0", "frames 60");
		// The expected value assumes the wheel returns 200 degrees per 60 frames, starting one
		// frame after the release: -500 + 59 × 200 / 60 ≈ -303.3. After 100 more frames the angle
		// and the steer rest at 0.
		Assert.Equal(-500 + 59 * 200 / 60f, steering.GetAngle(), 2);
		Play.Do("frames 100");
		Assert.Equal(0, steering.GetAngle());
		Assert.Equal(0, Wheel("FrontLeftWheelCollider").steerAngle);
	});

	[Fact]
	public void PauseBrakesCarMainScriptAndKeepsItsSpeedForResume() => Fresh.Run(() =>
	{
		LevelOne();
		Rigidbody body = Play.Get<CarMainScript>("PlayerCar").rigidbody;
		// The velocity is set before the pause button is clicked, and pausing brakes the rear
		// wheels with 200. The test then zeroes the velocity by hand to show that resume restores
		// the saved (3, 0, 4) rather than the current value, and that resume sets angular drag to
		// 0.5.
		body.velocity = new Vector3(3, 0, 4);
		Play.Do("click 910 50", "frames 2");
		Assert.Equal(200, Wheel("RearLeftWheelCollider").brakeTorque);
		body.velocity = Vector3.zero;
		Play.Do("frames 120", "click 250 380", "frames 2");
		Assert.Equal(new Vector3(3, 0, 4), body.velocity);
		Assert.Equal(0.5f, body.angularDrag);
	});

	[Fact]
	public void WheelWithNoTypeSaysSoAndGetsAPlainColliderOnceACarIsReady() => Fresh.Run(() =>
	{
		Play.Start();
		// The object is kept across loads and its WheelControlScript has no wheel type. It logs
		// the message without throwing, and it makes a WCollider only once Level1 and its car are
		// open.
		GameObject spare = new GameObject("Spare");
		Object.DontDestroyOnLoad(spare);
		spare.AddComponent(typeof(WheelControlScript));
		string waiting = Play.Do("frames 1");
		Assert.Contains("WheelType not specified.", waiting);
		Assert.DoesNotContain("Exception", waiting);
		Assert.Null(GameObject.Find("WCollider"));
		Play.Open("Level1");
		Assert.True(GameObject.Find("WCollider"));
	});
}
