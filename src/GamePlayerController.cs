/*
 * Drives the player's turret, camera and four guns through itsPhase: 0 idle, 1 ready, 2 playing, 3
 * stopping, 9 crashed. ReadyGame, StartGame and then StopGame or PlayerCrash move it through these
 * phases. In phase 2, Update turns axis input into aim values itsRotateH and itsRotateV in -1..1
 * and points the turret at a spot scaled by itsRotateRange. Phase 3 shrinks that range to
 * recentre. GameHeltz fires one gun per beat while the fire toggle is on. GunSequence angles that
 * gun toward the raycast hit and emits particles for 0.15 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GamePlayerController : MonoBehaviour
{
private GameWorldController	itsHost;

private Transform			itsTurret;
private Camera				itsCamera;
private Transform[]			itsGunTransform = new Transform[4];
private ParticleEmitter[]	itsGun = new ParticleEmitter[4];

private int					itsPhase;

/// <summary>
/// Aim scale: 5 during play and eased to 0 in phase 3, so full aim offsets the look target 5 units.
/// </summary>
private float				itsRotateRange;
private float				itsRotateCount;
private float				itsRotateSpeed;
private float				itsRotateH;
private float				itsRotateV;

private bool				itsFireTrigger;
private float				itsTargetDistance;


public void Awake ()
{
	itsPhase = 0;
	itsRotateRange = 0;
	itsRotateCount = 0;
	itsRotateSpeed = 0.25f;
	itsRotateH = 0;
	itsRotateV = 0;
	itsFireTrigger = false;
	itsTargetDistance = 0;
}

public IEnumerator Start ()
{
	itsTurret = transform.Find("PlayerTurret");
	itsCamera = itsTurret.Find("PlayerCamera").camera;
	itsGunTransform[0] = itsTurret.Find("PlayerGun0");
	itsGunTransform[1] = itsTurret.Find("PlayerGun1");
	itsGunTransform[2] = itsTurret.Find("PlayerGun2");
	itsGunTransform[3] = itsTurret.Find("PlayerGun3");
	itsGun[0] = itsGunTransform[0].particleEmitter;
	itsGun[1] = itsGunTransform[1].particleEmitter;
	itsGun[2] = itsGunTransform[2].particleEmitter;
	itsGun[3] = itsGunTransform[3].particleEmitter;

	yield return null;
	itsCamera.enabled = false;
}

public void Update ()
{
	if(itsPhase == 2){
		bool theUpdate = false;
		// While "Void" is held, all input is ignored, including the fire toggle.
		if(!Input.GetButton("Void")){
			if(Input.GetButtonDown("Fire")) itsFireTrigger = !itsFireTrigger;
			if(Input.GetAxis("Horizontal") != 0){
				if(0 < Input.GetAxis("Horizontal")) itsRotateH = Mathf.Min(itsRotateH + itsRotateSpeed * 1.01f * Time.deltaTime, 1);
				else itsRotateH = Mathf.Max(itsRotateH - itsRotateSpeed * 1.01f * Time.deltaTime, -1);
				theUpdate = true;
			}
			if(Input.GetAxis("Vertical") != 0){
				if(0 < Input.GetAxis("Vertical")) itsRotateV = Mathf.Min(itsRotateV + itsRotateSpeed * Time.deltaTime, 1);
				else itsRotateV = Mathf.Max(itsRotateV - itsRotateSpeed * Time.deltaTime, -1);
				theUpdate = true;
			}
		}

		if(theUpdate){
			itsRotateCount += Time.deltaTime;
			// After a direction is held over 0.3 seconds, turn speed grows from 0.25 by 1.5 per
			// second until it reaches 1; at 60 fps that is 0.025 per frame. Letting go resets
			// both.
			if(itsRotateSpeed < 1 && 0.3f < itsRotateCount) itsRotateSpeed += 1.5f * Time.deltaTime;
		}
		else{
			itsRotateCount = 0;
			itsRotateSpeed = 0.25f;
		}
		// With no aim the turret looks at (0, -10.5, 0); Vector3.forward is used as its up
		// direction.
		itsTurret.LookAt(new Vector3(itsRotateH * itsRotateRange, -10.5f, itsRotateV * itsRotateRange), Vector3.forward);
	}
	else if(itsPhase == 3){
		// Range drops 2.5 per second, so from 5 it reaches 0 in 2 seconds, inside StopGame's
		// 5-second wait.
		itsRotateRange = Mathf.Max(itsRotateRange - 5 / 2.0f * Time.deltaTime, 0);
		itsTurret.LookAt(new Vector3(itsRotateH * itsRotateRange * 1.01f, -10.5f, itsRotateV * itsRotateRange), Vector3.forward);
	}
}

public void ReadyGame ()
{
	itsCamera.enabled = true;
	itsFireTrigger = false;
	itsPhase = 1;
}

public void StartGame (GameWorldController theHost)
{
	itsHost = theHost;
	itsRotateRange = 5;
	itsRotateH = 0;
	itsRotateV = 0;
	itsFireTrigger = true;
	itsPhase = 2;
}

public IEnumerator StopGame ()
{
	itsPhase = 3;
	yield return new WaitForSeconds(5);
	itsCamera.enabled = false;
	itsPhase = 0;
}

public IEnumerator PlayerCrash ()
{
	// Only a crash during play counts; phase 9 stops a second call from reporting failure again.
	if(itsPhase == 2){
		itsHost.GameFailed();
		itsPhase = 9;
		yield return new WaitForSeconds(1);
		itsCamera.enabled = false;
		itsTurret.localEulerAngles = Vector3.zero;
		itsPhase = 0;
	}
}

public void GameHeltz(int theLoopCount, int theBeatCount)
{
	if(itsFireTrigger){
		// Repeat by 4 cycles the guns: beat 6 fires gun 2. Outside play the toggle is cleared
		// instead of firing.
		if(itsPhase == 2) StartCoroutine(GunSequence((int)Mathf.Repeat(theBeatCount, 4)));
		else itsFireTrigger = false;
	}
}

private IEnumerator GunSequence(int theGunIndex)
{
	RaycastHit	theHitInfo = new RaycastHit();
	float		theTargetAngle = 0;

	if(Physics.Raycast(itsCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0)), out theHitInfo, 40)){
		itsTargetDistance = theHitInfo.distance;
		// Angle whose tangent is 0.49 over the hit distance: at 10 units about 2.8 degrees. Each
		// gun takes it on a different axis and sign.
		theTargetAngle = Mathf.Atan(0.49f / itsTargetDistance) * Mathf.Rad2Deg;
		switch(theGunIndex){
			case 0:
				itsGunTransform[0].localEulerAngles = new Vector3(itsGunTransform[0].localEulerAngles.x, -theTargetAngle, itsGunTransform[0].localEulerAngles.z);
				break;
			case 1:
				itsGunTransform[1].localEulerAngles = new Vector3(-theTargetAngle, itsGunTransform[1].localEulerAngles.y, itsGunTransform[1].localEulerAngles.z);
				break;
			case 2:
				itsGunTransform[2].localEulerAngles = new Vector3(itsGunTransform[2].localEulerAngles.x, theTargetAngle, itsGunTransform[2].localEulerAngles.z);
				break;
			case 3:
				itsGunTransform[3].localEulerAngles = new Vector3(theTargetAngle, itsGunTransform[3].localEulerAngles.y, itsGunTransform[3].localEulerAngles.z);
				break;
		}
	}
	else{
		itsTargetDistance = 0;
		// With no hit within 40 units, the gun is reset to its straight rotation.
		itsGunTransform[theGunIndex].localRotation = Quaternion.identity;
	}

	itsGun[theGunIndex].emit = true;
	yield return new WaitForSeconds(0.15f);
	itsGun[theGunIndex].emit = false;
}
}
