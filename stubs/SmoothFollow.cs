// Stand-in for the follow camera script from the engine's standard assets: places its object
// behind the target by distance and above it by height, its heading turning toward the target's.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10;
	public float height = 5;
	/// <summary>How fast the heading closes on the target's, per second.</summary>
	public float rotationDamping = 3;

	void LateUpdate()
	{
		if (!target) return;
		float heading = transform.rotation.eulerAngles.y;
		float turn = ((target.rotation.eulerAngles.y - heading) % 360 + 540) % 360 - 180;
		heading += turn * System.Math.Min(1, rotationDamping * Time.deltaTime);
		transform.rotation = Quaternion.Euler(0, heading, 0);
		transform.position = target.position - transform.rotation * new Vector3(0, 0, distance) + new Vector3(0, height, 0);
	}
}
