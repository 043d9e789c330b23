using UnityEngine;
using System.Collections;

[System.Serializable]
public class PrologueCameraMotor : MonoBehaviour
{
public float	itsApproachTime;

private Transform	itsTransform;

private Vector3	itsStartPoint;
private Vector3	itsStartRotation;


public void Awake ()
{
	itsTransform = transform;
	itsStartPoint = itsTransform.position;
	itsStartRotation = itsTransform.eulerAngles;
}

public IEnumerator Start ()
{
	yield return null;
	camera.enabled = false;
}

public IEnumerator StartPrologue (GameWorldController theHost)
{
	camera.enabled = true;
	// The host takes its prologue phase only once this has yielded; then the music starts and the
	// player and the shaft get ready as the camera sets off.
	yield return null;
	theHost.PrologueTiming(1);

	// Flies straight to the player in itsApproachTime seconds, where the player's camera takes over.
	Vector3 theSpeed = (GameWorldController.itsGamePlayer.transform.position - itsStartPoint) / itsApproachTime;
	float theEndTime = Time.time + itsApproachTime;
	while(Time.time < theEndTime){
		itsTransform.Translate(theSpeed * Time.deltaTime, Space.World);
		yield return null;
	}
	theHost.PrologueTiming(2);
	camera.enabled = false;

	// Restores the pose captured in Awake, so the sequence can run again.
	itsTransform.position = itsStartPoint;
	itsTransform.eulerAngles = itsStartRotation;
}
}
