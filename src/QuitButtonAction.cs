using UnityEngine;

/// <summary>
/// Quit button: a lock sends command 9, on which the console covers the screen and quits.
/// </summary>
[System.Serializable]
public class QuitButtonAction : MonoBehaviour
{
	// -------- --------
	public void ButtonLocked(bool theValue)
	{
		if (theValue)
			((GameConsoleController)transform.root.GetComponent(typeof(GameConsoleController))).ButtonCommand(9);
	}
}
