// Stand-in for the Unity engine's physics, sound and camera parts (UnityEngine): they hold their
// values only. No physics is simulated, no sound is played and nothing is rendered; a sound
// source prints what it was asked to do.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public float mass = 1;
		public Vector3 centerOfMass;
		public RigidbodyInterpolation interpolation;
		public Vector3 velocity;
		public float angularDrag;
	}

	public enum RigidbodyInterpolation { None, Interpolate }

	public class Collider : Component { }

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle, rpm;
		public float radius = 0.5f, suspensionDistance;
		public JointSpring suspensionSpring;
		public Vector3 center;
		/// <summary>What the wheel touches; set by the host or a test, since nothing is simulated.</summary>
		public WheelHit groundHit;
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = groundHit;
			return true;
		}
	}

	public struct JointSpring { public float spring; }
	public struct WheelHit { public Vector3 point; public float sidewaysSlip; }
	public struct RaycastHit { public Vector3 point; }
	public struct ContactPoint { public Collider otherCollider; }
	public class Collision { public ContactPoint[] contacts; }

	public static class Physics
	{
		/// <summary>There is no geometry here, so nothing is hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public class Camera : Behaviour { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play() { Report("Play", true); }
		public void Pause() { Report("Pause", false); }
		public void Stop() { Report("Stop", false); }
		void Report(string what, bool playing)
		{
			isPlaying = playing;
			Engine.Out.WriteLine(what + " " + name);
		}
	}
}
