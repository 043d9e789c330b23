/*
 * Rotary knob whose value from 0 to 1 follows vertical mouse drag at 100 pixels per full range,
 * shown as a z rotation from +150 degrees at 0 to -150 at 1. It sends KnobTurnd on each change and
 * KnobStopped on release to sibling components, and GetBusy reports whether a drag is in progress.
 */
using UnityEngine;

[System.Serializable]
public class ConsoleKnobAction : MonoBehaviour
{
	Transform itsTransform;
	float itsValue;
	int itsBasePoint;
	bool isKnobPushed;


	// -------- --------
	public void Awake ()
	{
		itsTransform = transform;

		itsValue = 0.5f;
		isKnobPushed = false;
	}


	// -------- --------
	public void OnMouseDown ()
	{
		isKnobPushed = true;
		// Anchors the current value to the press point: at value 0.4 and mouse y 500 the base is
		// 460, so dragging up to y 520 gives 0.6.
		itsBasePoint = (int)(Input.mousePosition.y - Mathf.FloorToInt(itsValue * 100));
	}


	// -------- --------
	public void OnMouseDrag ()
	{
		float theValue = Mathf.Clamp((Input.mousePosition.y - itsBasePoint) * 0.01f, 0, 1);

		if (theValue != itsValue)
		{
			itsValue = theValue;
			float theAngle = (0.5f - itsValue) * 300;

			Vector3 theRote = itsTransform.localEulerAngles;
			theRote.z = theAngle;
			itsTransform.localEulerAngles = theRote;

			SendMessage("KnobTurnd", itsValue, SendMessageOptions.DontRequireReceiver);
		}
	}


	// -------- --------
	public void OnMouseUp ()
	{
		SendMessage("KnobStopped", itsValue, SendMessageOptions.DontRequireReceiver);
		isKnobPushed = false;
	}


	// -------- --------
	public void SetValue (float theValue)
	{
		// Rotates the knob but sends no message, so a receiver must apply the value itself, as
		// BgmVolumeAction.Start does.
		itsValue = theValue;

		float theAngle = (0.5f - itsValue) * 300;
		Vector3 theRote = itsTransform.localEulerAngles;
		theRote.z = theAngle;
		itsTransform.localEulerAngles = theRote;
	}


	// -------- --------
	public bool GetBusy()
	{
		return isKnobPushed;
	}
}
