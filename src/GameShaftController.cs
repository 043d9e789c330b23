/*
 * Scrolls the shaft and tracks depth through itsPhase. ReadyGame, only from phase 0, zeroes
 * position and speed. StartGame, only from 1, records the start time, sets speed 1.75 and starts
 * the enemy sequence. Update derives position from elapsed time, moves the anchor and wraps the
 * wall. It calls GameTiming(1) past the boss depth and GameTiming(2) four units later, then resets
 * in phase 4. AbortGame jumps to that reset during play. GameHeltz steps the enemy sequence at the
 * current position.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameShaftController : MonoBehaviour
{
private GameWorldController		itsHost;
private PlayerDisplayManager		itsPlayerDisplay;

private Transform		itsWallTransform;
private Transform		itsAnchorTransform;

private EnemyMother		itsEnemyMother;
private float			itsBossDepth;

private float			itsShaftPosition;
private float			itsShaftSpeed;

private int				itsPhase;
private float			itsStartTime;


public void Awake ()
{
	itsPhase = 0;
}

public IEnumerator Start ()
{
	itsPlayerDisplay = (PlayerDisplayManager)GameObject.Find("PlayerDisplay").GetComponent(typeof(PlayerDisplayManager));
	itsWallTransform = transform.Find("ShaftWall");
	itsAnchorTransform = transform.Find("ShaftAnchor");
	itsEnemyMother = (EnemyMother)GetComponent(typeof(EnemyMother));
	itsBossDepth = itsEnemyMother.GetBossDepth();

	while(true){
		if(1 < itsPhase && itsPhase < 4) itsPlayerDisplay.GameInfo(itsShaftPosition);
		yield return null;
		// Only while idle does the loop slow to 0.1-second checks; in other phases it runs every
		// frame.
		if(itsPhase < 1) yield return new WaitForSeconds(0.1f);
	}
}

public void Update ()
{
	if(1 < itsPhase){
		// Computed from elapsed time rather than summed deltas: 4 seconds at 1.75 gives 7.
		itsShaftPosition = itsShaftSpeed * (Time.time - itsStartTime);
		// The wall loops every 2 units: at position 5.3 its local y is 1.3.
		itsWallTransform.localPosition = new Vector3(itsWallTransform.localPosition.x, Mathf.Repeat(itsShaftPosition, 2), itsWallTransform.localPosition.z);
		itsAnchorTransform.position = new Vector3(itsAnchorTransform.position.x, itsShaftPosition, itsAnchorTransform.position.z);
		switch(itsPhase){
			case 2:
				if(itsBossDepth < itsShaftPosition){
					itsPhase = 3;
					itsHost.GameTiming(1, itsShaftPosition);
				}
				break;
			case 3:
				if(itsBossDepth + 4 < itsShaftPosition){
					itsPhase = 4;
					itsHost.GameTiming(2, itsShaftPosition);
				}
				break;
			// Phase 4 lasts one frame: it zeroes wall and anchor, tells enemies the shaft stopped,
			// and returns to phase 0.
			case 4:
				itsShaftPosition = 0;
				itsWallTransform.localPosition = Vector3.zero;
				itsAnchorTransform.localPosition = Vector3.zero;
				itsPhase = 0;
				EnemyAction.ShaftStopped();
				break;
		}
	}
}

public void ReadyGame ()
{
	if(itsPhase == 0){
		itsShaftPosition = 0;
		itsShaftSpeed = 0;
		itsPhase = 1;
	}
}

public void StartGame (GameWorldController theHost)
{
	if(itsPhase == 1){
		itsHost = theHost;
		itsStartTime = Time.time;
		itsShaftSpeed = 1.75f;
		EnemyAction.ShaftStarted();
		itsEnemyMother.StartCoroutine(itsEnemyMother.StartSequence());
		itsPhase = 2;	
	}
}

public void AbortGame ()
{
	if(itsPhase == 2){
		itsEnemyMother.StopSequence();
		itsPlayerDisplay.StartCoroutine(itsPlayerDisplay.FailInfo());
		itsPhase = 4;	
	}
}

public void GameHeltz(int theLoopCount, int theBeatCount)
{
	itsEnemyMother.StepSequence(itsShaftPosition);
}
}
