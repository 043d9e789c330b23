using UnityEngine;

/// <summary>
/// An enemy's vitality, scaled at birth by the rate of the game level; the first time it reaches 0
/// the enemy gets VitalWound.
/// </summary>
[System.Serializable]
public class EnemyVital : MonoBehaviour
{
	public float itsVitality;
	// Rate per game level, indexed by the level number like the main display's score rate.
	public float[] itsVitalityRate;


	// -------- --------
	static int itsGameLevel;


	// -------- --------
	bool isWounded;


	// -------- --------
	public void Awake()
	{
		itsVitality *= itsVitalityRate[itsGameLevel];
		isWounded = false;
	}


	// -------- --------
	public void HitDamage(float theDamage)
	{
		itsVitality -= theDamage;

		if (itsVitality <= 0 && ! isWounded) {
			isWounded = true;
			SendMessage("VitalWound");
		}
	}


	// -------- --------
	public static void SetGameLevel(int theGameLevel)
	{
		itsGameLevel = theGameLevel;
	}
}
