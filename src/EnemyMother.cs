using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns the enemies of its sequence, one step a beat, below the player under the shaft's anchor,
/// so that they rise with the shaft; the boss comes alone so as to meet the player at the boss depth.
/// </summary>
[System.Serializable]
public class EnemyMother : MonoBehaviour
{
	public float itsBossDepth;
	public GameObject itsBoss;
	// One entry a beat, looped; an empty entry spawns nothing.
	public GameObject[] itsSequence;
	public Vector3 itsSpawnPoint;


	Transform itsAnchor;
	int itsStep;
	bool isSequenceOn;
	bool isBossSpawned;


	// -------- --------
	public void Start()
	{
		itsAnchor = transform.Find("ShaftAnchor");
	}


	// -------- --------
	public float GetBossDepth()
	{
		return itsBossDepth;
	}


	// -------- --------
	public IEnumerator StartSequence()
	{
		itsStep = 0;
		isBossSpawned = false;
		isSequenceOn = true;
		yield break;
	}


	// -------- --------
	public void StepSequence(float theDepth)
	{
		if (isSequenceOn && ! isBossSpawned) {
			// Enemies rise as fast as the shaft goes down, so one spawned at depth d meets the
			// player at d - itsSpawnPoint.y.
			if (itsBossDepth + itsSpawnPoint.y < theDepth) {
				Spawn(itsBoss);
				isBossSpawned = true;
			} else {
				Spawn(itsSequence[itsStep % itsSequence.Length]);
				itsStep++;
			}
		}
	}


	// -------- --------
	public void StopSequence()
	{
		isSequenceOn = false;
	}


	// -------- --------
	void Spawn(GameObject theEnemy)
	{
		if (theEnemy) {
			GameObject theInstance = (GameObject) Instantiate(theEnemy, itsSpawnPoint, Quaternion.identity);
			theInstance.transform.parent = itsAnchor;
		}
	}
}
