/*
 * Cycles the camera through three views: two outer views that differ only in the SmoothFollow
 * distance and height, and an inner camera that replaces the outer one. AdjustCamera applies the
 * current view once in Awake and again after each button press.
 */
using System; using UnityEngine; using UnityScript.Lang;
[Serializable]
public class CameraController : MonoBehaviour
{
	public GUIStyle buttonStyle;
	public CameraView cameraView;
	public GameObject innerCamera;
	public Camera outerCamera;
	public CameraController()
	{
		cameraView = CameraView.CAMERA_1;
	}
	public virtual void  Awake()
	{
		AdjustCamera();
	}
	public virtual void  AdjustCamera()
	{
		SmoothFollow sf = (SmoothFollow)gameObject.GetComponent(typeof(SmoothFollow));
		switch(cameraView)
		{
		case CameraView.CAMERA_1:
			innerCamera.SetActive(false);
			outerCamera.enabled = true;
			sf.enabled = true;
			sf.distance = 5;
			sf.height = 3;
			sf.rotationDamping = 2;
			break;
		case CameraView.CAMERA_2:
			innerCamera.SetActive(false);
			outerCamera.enabled = true;
			sf.enabled = true;
			sf.distance = 4;
			sf.height = 8;
			sf.rotationDamping = 2;
			break;
		case CameraView.CAMERA_3:
			sf.enabled = false;
			outerCamera.enabled = false;
			innerCamera.SetActive(true);
			break;
		default:
			break;
		}
	}
	public virtual void  OnGUI()
	{
		// The view button is hidden after a crash, timeout or parking, and while the game is
		// paused.
		if(StoryController.SharedInstance().carCrashed || StoryController.SharedInstance().timeOver || StoryController.SharedInstance().carParked || StoryController.SharedInstance().IsGamePaused())
		{
			return;
		}
		if(GUI.Button(new Rect(Screen.width - GetValue(200), GetValue(10), GetValue(80), GetValue(80)), String.Empty, buttonStyle))
		{
			cameraView = cameraView + 1;
			// Wraps after the last view.
			if(cameraView > CameraView.CAMERA_3)
			{
				cameraView = CameraView.CAMERA_1;
			}
			AdjustCamera();
		}
	}
	public virtual float GetValue(float v)
	{
		// Scales a size given for a 640-pixel-high screen to the current height; at 1080 pixels,
		// 80 becomes 135.
		return v * Screen.height / 640.0f;
	}
	public virtual void  Main()
	{
	}
}
