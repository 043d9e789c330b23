/*
 * Stores the chosen game level: Start loads it (default 2) onto the selector knob, and KnobStopped
 * clamps it to 0–3 and saves it.
 */
using UnityEngine;

[System.Serializable]
public class GameLevelSelectAction : MonoBehaviour
{
private int	itsGameLevel;


public void Start()
{
	itsGameLevel = PlayerPrefs.GetInt("UserPrefs_GameLevel", 2);
	((ConsoleSelectorAction)GetComponent(typeof(ConsoleSelectorAction))).SetValue(itsGameLevel);
}

public void KnobStopped (int theValue)
{
	itsGameLevel = Mathf.Clamp(theValue, 0, 3);
	PlayerPrefs.SetInt("UserPrefs_GameLevel", itsGameLevel);
	PlayerPrefs.Save();
}
}
