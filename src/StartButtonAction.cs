using UnityEngine;
using System.Collections;

/// <summary>
/// Start button: a lock turns the console to game mode (command 2) and creates the game world; once
/// the world has destroyed itself, the button is unlocked and the console gets command 1.
/// </summary>
[System.Serializable]
public class StartButtonAction : MonoBehaviour
{
	public GameObject itsGameWorld;


	GameConsoleController itsConsoleController;
	GameObject itsGameWorldInstance;


	// -------- --------
	public void Start ()
	{
		itsConsoleController = (GameConsoleController)transform.root.GetComponent(typeof(GameConsoleController));
	}


	// -------- --------
	public void ButtonLocked(bool theValue)
	{
		if (theValue) {
			itsConsoleController.ButtonCommand(2);

			// ゲームワールドを作成して終了を待つ
			itsGameWorldInstance = (GameObject) Instantiate(itsGameWorld);
			StartCoroutine(WaitGameWorld());
		}
	}


	// -------- --------
	IEnumerator WaitGameWorld ()
	{
		while (itsGameWorldInstance)
			yield return new WaitForSeconds(0.1f);
		// Leaves the in-game display its moment before the console comes back.
		yield return new WaitForSeconds(1);

		((ConsoleButtonAction)GetComponent(typeof(ConsoleButtonAction))).UnlockButton();
		itsConsoleController.ButtonCommand(1);
	}
}
