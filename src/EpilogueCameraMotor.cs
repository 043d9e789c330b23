/*
 * Moves this camera down a fixed path for the ending sequence, using itsMoveMode as a small state
 * machine. StartEpilogue sets a downward speed and mode 1. Update then runs the modes in turn: a
 * straight drop, a drop while pitching, and an eased settle. The coroutine waits for mode 4,
 * signals the host, starts the goal anthem and restores the start pose. Start's loop sends the
 * distance descended to the player display every 0.1 seconds while a move is active.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EpilogueCameraMotor : MonoBehaviour
{
private GameWorldController	itsHost;
private PlayerDisplayManager	itsPlayerDisplay;

private Transform	itsTransform;

private Vector3	itsSpeed;
private Vector3	itsStartPoint;
private Vector3	itsStartRotation;
/// <summary>
/// Frame on which the epilogue began; mode 1 holds the camera still during that frame.
/// </summary>
private int		itsStartFrame;

private int		itsMoveMode;
private float	itsStartDepth;


public void Awake ()
{
	itsSpeed = Vector3.zero;
	itsTransform = transform;
	itsStartPoint = itsTransform.position;
	itsStartRotation = itsTransform.eulerAngles;
	itsMoveMode = 0;
}

public IEnumerator Start ()
{
	itsPlayerDisplay = (PlayerDisplayManager)GameObject.Find("PlayerDisplay").GetComponent(typeof(PlayerDisplayManager));
	yield return null;
	camera.enabled = false;
	while(true){
		if(0 < itsMoveMode) itsPlayerDisplay.EpilogueInfo(itsStartDepth - itsTransform.position.y);
		yield return new WaitForSeconds(0.1f);
	}
}

public void Update ()
{
	switch(itsMoveMode){
		case 1:
			if(itsStartFrame < Time.frameCount){
				itsTransform.Translate(itsSpeed * Time.deltaTime, Space.World);
				if(itsTransform.position.y < -4.1f) itsMoveMode = 2;
			}
			break;
		case 2:
			itsTransform.Translate(itsSpeed * Time.deltaTime, Space.World);	
			
			// Pitch falls from 90 at y=-4.1 by 15 degrees per unit: at y=-7.1, 90 + (-3)*15 = 45,
			// and from y=-10.1 down the clamp gives 0.
			float theX = Mathf.Clamp(90 + (itsTransform.position.y + 4.1f) * 15, 0, 90);
			Vector3 theR = itsTransform.eulerAngles;
			theR.x = theX;
			itsTransform.eulerAngles = theR;

			if(itsTransform.position.y < -10.1f) itsMoveMode = 3;
			break;
		case 3:
			// Moves up at a rate equal to its gap below -9.9, so it slows as it nears; mode 4
			// starts once y rises above -10.
			itsTransform.Translate(Vector3.up * (-9.9f - itsTransform.position.y) * Time.deltaTime, Space.World);
			if(-10 < itsTransform.position.y) itsMoveMode = 4;
			break;
	}
}

public IEnumerator StartEpilogue (GameWorldController theHost, float theDepth)
{
	itsHost = theHost;
	itsStartDepth = theDepth;

	camera.enabled = true;
	itsSpeed = Vector3.up * -1.75f;
	itsTransform.Translate(itsSpeed * 0.5f * Time.deltaTime, Space.World);
	itsMoveMode = 1;
	itsStartFrame = Time.frameCount;
	while(itsMoveMode < 4) yield return new WaitForSeconds(0.1f);
	itsHost.EpilogueTiming(1);

	yield return new WaitForSeconds(0.3f);
	GoalPointAction theGoal = (GoalPointAction)itsTransform.parent.Find("ShaftGoal").GetComponent(typeof(GoalPointAction));
	theGoal.StartCoroutine(theGoal.GoalAnthem());
	yield return new WaitForSeconds(1.2f);
	itsPlayerDisplay.StopInfo();
	
	itsHost.EpilogueTiming(2);
	yield return new WaitForSeconds(0.5f);
	camera.enabled = false;

	itsTransform.position = itsStartPoint;
	itsTransform.eulerAngles = itsStartRotation;
	itsSpeed = Vector3.zero;
	itsMoveMode = 0;
}
}
