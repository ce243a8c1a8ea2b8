/*
 * Turns touch input into car controls. Update keeps one TouchTracker per finger, and the trackers
 * set the shared static flags for the forward button, brake and gear toggle. Update also handles
 * the steering wheel: a finger that starts inside it rotates it, and when released the wheel eases
 * back to zero. Each frame that reaches the end of Update writes the wheel angle to
 * CarMainScript.xAxis and CarScript.xAxis. OnGUI draws the buttons and the rotated wheel. The
 * button rectangles are static and set in Start, so TouchTracker's hit tests depend on Start
 * having run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;


public class SteeringController : MonoBehaviour
{
    public Texture BrakeButtonTexture;
    public Texture ForwardButtonTexture;
    public static bool BrakeButtonPressed;
    public static bool ForwardButtonPressed;
    /// <summary>
    /// Each button has two rects: the normal one, and a shorter, lower one drawn while pressed; hit
    /// tests use only the normal one.
    /// </summary>
    public static Rect btnForwardRect;
    public static Rect btnForwardRect1;
    public static Rect btnBrakeRect;
    public static Rect btnBrakeRect1;
    
    public Texture ParkingToggleBtn;
    public Texture ReverseToggleBtn;
    /// <summary>
    /// TouchTracker treats true as the forward gear: the forward button drives forward when this is
    /// true and backward when it is false.
    /// </summary>
    public static bool isParkingGear = true;
    public static Rect tglbtnParkingRect;
    public static int brakeTorque;
    public static float acceleration;
    /// <summary>
    /// Active trackers are kept in a list for iteration and by fingerId for lookup. EndTracking
    /// sets the lookup entry to null rather than removing it, and a null entry makes the next touch
    /// with that id start a new tracker.
    /// </summary>
    public ArrayList trackers;
    public Hashtable trackerLookup;
    /// <summary>
    /// Limit in degrees each way; the default of 500 allows more than a full turn.
    /// </summary>
    public float maximumAngle;
    public float wheelSize;
    public Vector2 deltaPivot;
    /// <summary>
    /// Degrees per second at which the wheel returns toward zero while no finger holds it.
    /// </summary>
    public float wheelFreeSpeed;
    public Texture2D wheelTexture;
    private float wheelAngle;
    public static bool wheelBeingHeld;
    /// <summary>
    /// wheelPosition is in GUI coordinates (top-left origin), while wheelCenter is in touch
    /// coordinates (bottom-left origin).
    /// </summary>
    public static Rect wheelPosition;
    public static Vector2 wheelCenter;
    /// <summary>
    /// Angle from straight up of the holding finger on the previous frame.
    /// </summary>
    public static float wheelTempAngle;
    /// <summary>
    /// fingerId of the finger holding the wheel; -1 until a finger grabs it.
    /// </summary>
    private int touchId;
    public static Vector2 touchPosition;
    public int w;
    public int h;
    
    
    public SteeringController()
    {
        trackers = new ArrayList();
        trackerLookup = new Hashtable();
        maximumAngle = 500;
        wheelSize = 256;
        deltaPivot = Vector2.zero;
        wheelFreeSpeed = 200;
        touchId = -1;
    }
    
    public virtual void Start()
    {
   	 	w = Screen.width;
		h = Screen.height;
		
        // Layout is computed once from an 800x480 reference through GetWidth and GetHeight, so a
        // later screen-size change is not picked up.
        SteeringController.btnForwardRect = new Rect(this.GetWidth(720), this.GetHeight(335), this.GetWidth(60), this.GetHeight(139));
        SteeringController.btnForwardRect1 = new Rect(this.GetWidth(720), this.GetHeight(350), this.GetWidth(60), this.GetHeight(125));
        
        SteeringController.btnBrakeRect = new Rect(this.GetWidth(590), this.GetHeight(400), this.GetWidth(120), this.GetHeight(65));
        SteeringController.btnBrakeRect1 = new Rect(this.GetWidth(590), this.GetHeight(414), this.GetWidth(120), this.GetHeight(55));
        
        SteeringController.tglbtnParkingRect = new Rect(this.GetWidth(660), this.GetHeight(180), this.GetWidth(130), this.GetHeight(130));
        
        SteeringController.wheelBeingHeld = false;
        // A square wheel with a side of 28% of screen width, 1% from the left edge and resting on
        // the bottom. Example at 800x480: rect (8, 256, 224, 224) and wheelCenter (120, 112), with
        // y flipped to match Touch.position.
        SteeringController.wheelPosition = new Rect(w*0.01f, h - w*0.28f,w*0.28f, w*0.28f);
        SteeringController.wheelCenter = new Vector2(SteeringController.wheelPosition.x + SteeringController.wheelPosition.width * 0.5f, Screen.height - SteeringController.wheelPosition.y - SteeringController.wheelPosition.height * 0.5f);
        this.wheelAngle = 0;
    }
    
    public virtual float GetAngle()
    {
        return wheelAngle;
    }
    
    public virtual TouchTracker BeginTracking(Touch touch)
    {
        TouchTracker tracker = new TouchTracker(touch);
        trackers.Add(tracker);
        trackerLookup[touch.fingerId] = tracker;
        return tracker;
    }
    
    public virtual void EndTracking(TouchTracker tracker)
    {
        tracker.End();
        trackers.Remove(tracker);
        trackerLookup[tracker.fingerId] = null;
    }
    
    public virtual void Update()
    {
        {
            // Clears isDirty on every tracker; only trackers updated by a current touch below
            // become dirty again.
            IEnumerator trackers;
            trackers = UnityRuntimeServices.GetEnumerator(this.trackers);
            while (trackers.MoveNext())
            {
                TouchTracker tracker;
                tracker = (TouchTracker)trackers.Current;
                tracker.Clean();
                UnityRuntimeServices.Update(trackers, tracker);
            }
        }
        {
            Touch[] touches;
            touches = Input.touches;
            {
                int t;
                // A known finger updates its tracker; a new fingerId gets one through
                // BeginTracking, whose constructor runs Begin and Update.
                for (t = 0;t < touches.Length; ++t)
                {
                    TouchTracker tracker;
                    tracker = (TouchTracker)trackerLookup[touches[t].fingerId];
                    if (tracker != null)
                    {
                        tracker.Update(touches[t]);
                    }
                    else
                    {
                        this.BeginTracking(touches[t]);
                    }
                }
            }
        }
        // Trackers left clean have no touch this frame and are ended. They are gathered first and
        // ended in a second pass because EndTracking removes them from the list being iterated. A
        // touch in its Ended phase is still listed in the frame it ends, so its tracker ends one
        // frame later.
        ArrayList toEnd;
        toEnd = new ArrayList();
        {
            IEnumerator trackers2;
            trackers2 = UnityRuntimeServices.GetEnumerator(this.trackers);
            while (trackers2.MoveNext())
            {
                TouchTracker tracker;
                tracker = (TouchTracker)trackers2.Current;
                if (!tracker.isDirty)
                {
                    toEnd.Add(tracker);
                    UnityRuntimeServices.Update(trackers2, tracker);
                }
            }
        }
        {
            IEnumerator end;
            end = UnityRuntimeServices.GetEnumerator(toEnd);
            while (end.MoveNext())
            {
                TouchTracker tracker;
                tracker = (TouchTracker)end.Current;
                this.EndTracking(tracker);
                UnityRuntimeServices.Update(end, tracker);
            }
        }
        if (SteeringController.wheelBeingHeld)
        {
            Touch[] touches;
            touches = UnityEngine.Input.touches;
            {
                int t;
                for (t = 0;t < touches.Length; ++t)
                {
                    // Follows only the finger that grabbed the wheel. When that finger ends or is
                    // cancelled, its last position is still applied this frame, and the return to
                    // zero starts on the next frame.
                    if (touches[t].fingerId == this.touchId)
                    {
                        SteeringController.touchPosition = touches[t].position;
                        if ((touches[t].phase == TouchPhase.Ended) || (touches[t].phase == TouchPhase.Canceled))
                        {
                            SteeringController.wheelBeingHeld = false;
                        }
                    }
                }
            }
            float angle;
            // Vector2.Angle is unsigned, 0 to 180 degrees from straight up, so the side of the
            // centre sets the sign: on the right, a growing angle means clockwise and lowers
            // wheelAngle. Example: a finger on the right moving from straight up to level with the
            // centre takes 90 off wheelAngle. Within 20 pixels of the centre the move is skipped,
            // but wheelTempAngle is still updated.
            angle = UnityEngine.Vector2.Angle(UnityEngine.Vector2.up, SteeringController.touchPosition - SteeringController.wheelCenter);
            if (UnityEngine.Vector2.Distance(SteeringController.touchPosition, SteeringController.wheelCenter) > 20)
            {
                if (SteeringController.touchPosition.x > SteeringController.wheelCenter.x)
                {
                    this.wheelAngle -=  angle - SteeringController.wheelTempAngle;
                }
                else
                {
                    this.wheelAngle +=  angle - SteeringController.wheelTempAngle;
                }
            }
            if (this.wheelAngle > this.maximumAngle)
            {
                this.wheelAngle = this.maximumAngle;
            }
            else
            {
            	if (this.wheelAngle < -this.maximumAngle)
	            {
	                this.wheelAngle = -this.maximumAngle;
	            }
            }
            SteeringController.wheelTempAngle = angle;
            
           
        }
        else
        {
            {
                Touch[] touches;
                touches = Input.touches;
                {
                    int t;
                    for (t = 0;t < touches.Length; ++t)
                    {
                        if (touches[t].phase == TouchPhase.Began)
                        {
                            // Touch positions have a bottom-left origin, so y is flipped for the
                            // rect test, while the start angle uses the unflipped position against
                            // wheelCenter. If several fingers begin inside the wheel in one frame,
                            // the last one holds it.
                            if (wheelPosition.Contains(new Vector2(touches[t].position.x, Screen.height - touches[t].position.y)))
                            {
                                SteeringController.wheelBeingHeld = true;
                                SteeringController.wheelTempAngle = UnityEngine.Vector2.Angle(UnityEngine.Vector2.up, touches[t].position - SteeringController.wheelCenter);
                                this.touchId = touches[t].fingerId;
                            }
                        }
                    }
                }
            }
            // Eases back by wheelFreeSpeed * deltaTime per frame. When that step would pass zero,
            // the angle is set to 0 and Update returns before the axis update below, so the axes
            // keep the previous frame's value for that frame.
            if (!Mathf.Approximately(0, wheelAngle))
            {
                float speed;
                speed = this.wheelFreeSpeed * Time.deltaTime;
                if (Mathf.Abs(speed) > Mathf.Abs(this.wheelAngle))
                {
                    this.wheelAngle = 0;
                    return;
                }
                else
                {
                    if (this.wheelAngle > 0)
                    {
                        this.wheelAngle -= speed;
                    }
                    else
                    {
                        this.wheelAngle += speed;
                    }
                }
            }
        }
        
        // Both branches give -wheelAngle / 100 with no clamp: a wheelAngle of 100 gives -1, and
        // the 500 limit gives -5.
        if (wheelAngle < 0)
        {
            CarMainScript.xAxis = 0.01f * -wheelAngle;    
        	CarScript.xAxis = 0.01f*-wheelAngle;
        }
        else
        {
            CarMainScript.xAxis = -0.01f * wheelAngle;    
        	CarScript.xAxis = -0.01f*wheelAngle;
        }
        
    }
    
    public virtual void OnGUI()
    {
        // Controls are hidden once the level is won, lost or paused.
        if (StoryController.SharedInstance().carCrashed || StoryController.SharedInstance().timeOver || StoryController.SharedInstance().carParked || StoryController.SharedInstance().IsGamePaused ())
        {
            return;
        }
        if (SteeringController.ForwardButtonPressed)
        {
            GUI.DrawTexture(SteeringController.btnForwardRect1, this.ForwardButtonTexture);
        }
        else
        {
            GUI.DrawTexture(SteeringController.btnForwardRect, this.ForwardButtonTexture);
        }
        if (SteeringController.BrakeButtonPressed)
        {
            GUI.DrawTexture(SteeringController.btnBrakeRect1, this.BrakeButtonTexture);
        }
        else
        {
            GUI.DrawTexture(SteeringController.btnBrakeRect, this.BrakeButtonTexture);
        }
        if (SteeringController.isParkingGear)
        {
            GUI.DrawTexture(SteeringController.tglbtnParkingRect, this.ParkingToggleBtn);
        }
        else
        {
            GUI.DrawTexture(SteeringController.tglbtnParkingRect, this.ReverseToggleBtn);
        }
        Matrix4x4 matrixBackup;
        matrixBackup = UnityEngine.GUI.matrix;
        // Rotating by -wheelAngle makes a clockwise drag, which lowers wheelAngle, turn the
        // drawing clockwise; GUI.matrix is restored so later GUI drawing is not rotated.
        UnityEngine.GUIUtility.RotateAroundPivot(-wheelAngle,
            SteeringController.wheelPosition.center + this.deltaPivot);
        GUI.DrawTexture(SteeringController.wheelPosition, this.wheelTexture);
        UnityEngine.GUI.matrix = matrixBackup;
    }
    
    /// <summary>
    /// Converts a y coordinate from a 480-high reference to the screen, e.g. GetHeight(335) on a
    /// 960-high screen is 670; GetWidth does the same against an 800-wide reference.
    /// </summary>
    public virtual int GetHeight( float value)
    {
        float percent = value * 100 / 480;
        return UnityScript.Lang.UnityBuiltins.parseInt(Screen.height * percent / 100);
    }
    
    public virtual int GetWidth( float value)
    {
        float percent = value * 100 / 800;
        return UnityScript.Lang.UnityBuiltins.parseInt(Screen.width * percent / 100);
    }
    
    public virtual void Main()
    {
    }
}
