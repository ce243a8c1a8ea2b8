/*
 * Moves a wheel model to follow a WheelCollider built at run time. When the shared CarReady flag
 * is set, AddCollider puts a sibling object under the same parent with a WheelCollider whose
 * radius comes from a temporary collider on the wheel itself. Update then casts a ray down from
 * that collider's center to seat the wheel on the ground or at full suspension drop, turns it by
 * accumulated spin and steer angle, and spawns the skid prefab with sound on strong sideways slip.
 */
using UnityEngine;

[System.Serializable]
public enum WheelType
{
	WHEEL_FRONT_LEFT,
	WHEEL_FRONT_RIGHT,
	WHEEL_REAR_LEFT,
	WHEEL_REAR_RIGHT,
	WHEEL_NONE
}



[System.Serializable]
public class WheelControlScript : MonoBehaviour
{
	
	private WheelCollider CorrespondingCollider;
	public GameObject SlipPrefab;
	private float RotationValue = 0.0f;
	[System.NonSerialized]
	public static bool CarReady = false;
	
	private bool ColliderAdded = false;
	public WheelType wheelType = WheelType.WHEEL_NONE;
	
	// Use this for initialization
	public virtual void Awake()
	{
		if(wheelType == WheelType.WHEEL_NONE)
			Debug.Log("WheelType not specified.");
	}
	public virtual void AddCollider()
	{
		ColliderAdded = true;
		GameObject GO = new GameObject();
		GO.transform.parent = transform.parent;
		GO.transform.position = transform.position;
		GO.transform.rotation = transform.rotation;
		GO.transform.localRotation = transform.localRotation;
		GO.transform.localScale = transform.localScale;
		if(wheelType == WheelType.WHEEL_FRONT_LEFT)
			GO.name = "FrontLeftWheelCollider";
		else if(wheelType == WheelType.WHEEL_FRONT_RIGHT)
			GO.name = "FrontRightWheelCollider";
		else if(wheelType == WheelType.WHEEL_REAR_LEFT)
			GO.name = "RearLeftWheelCollider";
		else if(wheelType == WheelType.WHEEL_REAR_RIGHT)
			GO.name = "RearRightWheelCollider";
		else
			GO.name = "WCollider";
		
		// The collider added to the wheel itself only supplies the radius and is destroyed below.
		gameObject.AddComponent(typeof(WheelCollider));
		WheelCollider WC = (WheelCollider)gameObject.GetComponent(typeof(WheelCollider));
		
		GO.AddComponent(typeof(WheelCollider));
		CorrespondingCollider = (WheelCollider)GO.GetComponent(typeof(WheelCollider));
		CorrespondingCollider.radius = WC.radius;
		// A radius of 0.4 gives 0.1 of suspension travel.
		CorrespondingCollider.suspensionDistance = WC.radius/4;
		
		Destroy(WC);
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		// Colliders are created only once the static CarReady flag is set; the frame ends early so
		// the rest runs with a collider present, and until then it ends at once.
		if(CarReady && !ColliderAdded)
		{
			AddCollider();
			return;
		}
		if(!ColliderAdded)
			return;
		
		RaycastHit hit = new RaycastHit();
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint( CorrespondingCollider.center );
		
		// The ray length is travel plus radius, 0.5 for a radius of 0.4.
		if ( Physics.Raycast( ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius ) )
		{
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		}
		else
		{
			transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
		}
		
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue,CorrespondingCollider.steerAngle, 0 );
		// rpm times 6 is degrees per second (360 degrees over 60 seconds), so 100 rpm adds 600
		// degrees each second.
		RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
		
		WheelHit CorrespondingGroundHit = new WheelHit();
		CorrespondingCollider.GetGroundHit( out CorrespondingGroundHit );
		
		// While the slip stays above 2, a new prefab and sound come every frame; neither happens
		// without SlipPrefab.
		if (Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 2.0f)
		{
			if(SlipPrefab)
			{
				Instantiate(SlipPrefab, CorrespondingGroundHit.point, Quaternion.identity);
				AudioManager.SharedInstance().PlayCarSkidSound();
			}
		}
	}
	
	
}
