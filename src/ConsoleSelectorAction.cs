/*
 * Four-position selector driven like the knob: vertical drag picks an integer from 0 to 3 at 10
 * pixels per step, turns the switch to 45 degrees minus 30 per step and plays the attached audio
 * on each change. KnobTurnd and KnobStopped carry the integer value to sibling components, and
 * GetBusy marks a drag in progress; the value starts at 2.
 */
using UnityEngine;

[System.Serializable]
public class ConsoleSelectorAction : MonoBehaviour
{
	Transform itsTransform;
	int itsValue;
	int itsBasePoint;
	bool isKnobPushed;


	// -------- --------
	public void Awake ()
	{
		itsTransform = transform;

		itsValue = 2;
		isKnobPushed = false;
	}


	// -------- --------
	public void OnMouseDown ()
	{
		isKnobPushed = true;
		// At value 2 and mouse y 300 the base is 280; dragging to y 296 gives round(1.6) = 2, and
		// to y 306 gives round(2.6) = 3.
		itsBasePoint = (int)(Input.mousePosition.y - Mathf.FloorToInt(itsValue * 10));
	}


	// -------- --------
	public void OnMouseDrag ()
	{
		int theValue = Mathf.RoundToInt(Mathf.Clamp((Input.mousePosition.y - itsBasePoint) * 0.1f, 0, 3));

		if (theValue != itsValue) {
			float theAngle = 45 - theValue * 30;
			Vector3 theRote = itsTransform.localEulerAngles;
			theRote.z = theAngle;
			itsTransform.localEulerAngles = theRote;

			itsValue = theValue;

			SendMessage("KnobTurnd", itsValue, SendMessageOptions.DontRequireReceiver);

			audio.Play();
		}
	}


	// -------- --------
	public void OnMouseUp ()
	{
		SendMessage("KnobStopped", itsValue, SendMessageOptions.DontRequireReceiver);
		isKnobPushed = false;
	}


	// -------- --------
	public void SetValue (int theValue)
	{
		// Unlike a drag, this sends no message and plays no sound.
		itsValue = theValue;

		float theAngle = 45 - theValue * 30;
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
