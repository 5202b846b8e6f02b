/*
 * Base class that turns mouse button 0 into touch events. Each LateUpdate it compares the button
 * with its own touchStarted flag to call OnTouchStart once on press, OnTouchMoved while the button
 * is held, and OnTouchEnd once on release, and then resets all tracking state. While the button is
 * held it also checks for a long press and calls OnTouchLong once per touch. The raycast helpers
 * need the protected cam field set and return null without it.
 */
using UnityEngine;


public abstract class TouchHandler : MonoBehaviour 
{
	public enum ScreenTouchType
	{
		TouchNormal,
		TouchLong
	}

	[SerializeField] protected Camera cam;

	private Vector3 initialMousePos = Vector3.zero;
	private Vector3 currMousePos = Vector3.zero;
	private Vector3 prevMousePos = Vector3.zero;
	private Vector3 deltaMove = Vector3.zero;

	private bool touchStarted;
	private bool touchIsMoving; 
	private bool touchEnded;

	private float touchStartTime;
	private float duration;
	/// <summary>
	/// When true, OnTouchMoved fires every held frame; otherwise it fires only on frames where the
	/// pointer moved.
	/// </summary>
	public bool isTouchMovedConstantlyCalled;

	private ScreenTouchType touchType;

	/// <summary>
	/// Largest distance in screen pixels from the press point that still counts as a long press.
	/// </summary>
	[SerializeField] protected float touchLongSensitivity = 20f;
	[SerializeField] protected float touchLongTriggTime;
	private bool touchLongIsDone;

	protected abstract void OnTouchStart(Vector3 tapPositon, ScreenTouchType touchType);
	protected abstract void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType);
	protected abstract void OnTouchEnd(Vector3 tapPosition, float duration, ScreenTouchType touchType);
	protected virtual void OnTouchLong() {}


	public Vector3 ConvertScreenToWorld(Vector3 tapPosition)
	{
		return cam.ScreenToWorldPoint(tapPosition);
	}

	public GameObject GetTouchedGameObj(Vector3 tapPosition)
	{
		if(cam != null)
		{
			RaycastHit hitInfo;

			// A 3D physics raycast through the tap point, limited to twice the camera's far
			// distance, returns the nearest hit. 2D colliders are not found.
			if(Physics.Raycast(cam.ScreenPointToRay(tapPosition), out hitInfo, cam.far * 2))
			{

				return hitInfo.transform.gameObject;

			}

			return null;
		}
		else return null;
	}

	public GameObject[] GetTouchedGameObjs(Vector3 tapPosition)
	{
		if(cam != null)
		{
			// Converts the tap to a world point and casts along world forward, returning every hit
			// in the order RaycastAll gives.
			RaycastHit[] hits = Physics.RaycastAll(ConvertScreenToWorld(tapPosition), Vector3.forward, cam.far * 2);

			if(hits.Length > 0)
			{
				GameObject[] touchedObj = new GameObject[hits.Length];

				for(int i = 0; i < hits.Length; i++)
				{
					touchedObj[i] = hits[i].transform.gameObject;
				}

				return touchedObj;
			}
			else
			{	
				Debug.LogError("No gameObjs is under touch");
				return null;
			}
		}
		else return null;
	}
	void LateUpdate()
	{
		// calc curr and prev raw pos
		currMousePos = Input.mousePosition;
		
		// Both values are taken before the branches, so they use the last stored prevMousePos and
		// touchStartTime; on the press frame neither is passed on.
		duration = Time.time - touchStartTime;
		deltaMove = currMousePos - prevMousePos;

		if(Input.GetMouseButton(0) && !touchStarted)
		{
			currMousePos = Input.mousePosition;

			// update touch var
			touchStarted = true;
			prevMousePos = currMousePos;
			initialMousePos = currMousePos;

			touchStartTime = Time.time;

			OnTouchStart(currMousePos, touchType);
		}
		else if (Input.GetMouseButton(0) && touchStarted)
		{
			touchIsMoving = true;
			SetTouchTypeAndTriggerEvent();

			// Advanced after deltaMove was taken, so the next frame's delta covers only that
			// frame's motion.
			prevMousePos = currMousePos;

			if (isTouchMovedConstantlyCalled)
			{
				OnTouchMoved(currMousePos, deltaMove, duration, touchType);
				
			}
			else if(deltaMove != Vector3.zero)
			{
				OnTouchMoved(currMousePos, deltaMove, duration, touchType);
			}
		}
		else if(Input.GetMouseButton(0) == false)
		{
			// End fires once per touch; the reset clears touchStarted, so later frames without the
			// button do nothing.
			if(touchStarted == true || touchIsMoving == true)
			{
				OnTouchEnd(currMousePos, duration, touchType);

				ResetAllVarOnTouchEnd();

			}

		}

	}

	void SetTouchTypeAndTriggerEvent()
	{
		float dist = Vector3.Distance(initialMousePos, currMousePos);

		// With touchLongTriggTime 0.5 and the default sensitivity of 20, holding for 0.5 s within
		// 20 pixels of the press point sets TouchLong. touchLongIsDone blocks repeats until
		// release.
		if (!touchLongIsDone && dist <= touchLongSensitivity && duration >= touchLongTriggTime)
		{
			touchType = ScreenTouchType.TouchLong;

			OnTouchLong();

			touchLongIsDone = true;
		}
	}

	void ResetAllVarOnTouchEnd()
	{
		touchStarted = false;
		touchIsMoving = false;
		touchLongIsDone = false;

		// Resetting here means OnTouchStart receives TouchNormal unless TouchType is set from
		// outside.
		touchType = ScreenTouchType.TouchNormal;

		prevMousePos = Vector3.zero;
		initialMousePos = Vector3.zero;
	}


	#region publicVar_getter_setters
	public ScreenTouchType TouchType
	{
		get
		{
			return touchType;
		}
		set
		{
			touchType = value;
		}
	}

	public Camera Cam
	{
		get
		{	
			return cam;
		}
		set
		{
			cam = value;
		}
	}

	public bool IsTouchMovedConstantlyCalled
	{
		get
		{
			return isTouchMovedConstantlyCalled;
		}
		set
		{
			isTouchMovedConstantlyCalled = value;
		}
	}
	#endregion
}
