/*
 * Keeps one run's depth, points and bonus from SetGameLevel until StopInfo or FailInfo. While the
 * phase is above 0, it draws the depth and points over the 800 x 600 layout. Either ending hands
 * the totals to the main display, with true for a finished run and false for a failed one.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// In-game display: depth and points while a run is on. A run's result goes to the main display,
/// which keeps the score table.
/// </summary>
[System.Serializable]
public class PlayerDisplayManager : MonoBehaviour
{
	public GUIStyle itsDisplayStyle;


	MainDisplayManager itsMainDisplay;
	int itsPhase;
	int itsGameLevel;
	float itsDepth;
	int itsPoint;
	int itsBonus;


	// -------- --------
	public void Start()
	{
		// Needs a sibling named MainDisplay under the same parent.
		itsMainDisplay = (MainDisplayManager)transform.parent.Find("MainDisplay").GetComponent(typeof(MainDisplayManager));
	}


	// -------- --------
	public void OnGUI()
	{
		if (0 < itsPhase) {	// 0 非表示、1 プレイ中、2 失敗表示
			useGUILayout = false;
			GUI.matrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
			// Layout pixels; the matrix scales them and centres the layout across the screen.
			GUI.BeginGroup(new Rect(120, 20, 560, 560));
			if (itsPhase == 2)
				GUI.Label(new Rect(0, 0, 560, 40), "ゲーム失敗", itsDisplayStyle);
			GUI.Label(new Rect(0, 42, 560, 40), "深度：" + itsDepth.ToString("F1"), itsDisplayStyle);
			GUI.Label(new Rect(0, 84, 560, 40), "得点：" + itsPoint.ToString("N0"), itsDisplayStyle);
			GUI.EndGroup();
		}
	}


	// -------- --------
	public void SetGameLevel(int theGameLevel)
	{
		// 新しいプレイの開始
		itsGameLevel = theGameLevel;
		itsDepth = 0;
		itsPoint = 0;
		// The bonus is never shown; it only goes into the result.
		itsBonus = 0;
		itsPhase = 1;
	}


	// -------- --------
	public void GameInfo(float theDepth)
	{
		itsDepth = theDepth;
	}


	// -------- --------
	public void EpilogueInfo(float theDepth)
	{
		itsDepth = theDepth;
	}


	// -------- --------
	public void EnemyInfo(int thePoint, int theBonus)
	{
		itsPoint += thePoint;
		itsBonus += theBonus;
	}


	// -------- --------
	public void StopInfo()
	{
		itsPhase = 0;
		itsMainDisplay.SetResult(itsGameLevel, itsDepth, itsPoint, itsBonus, true);
	}


	// -------- --------
	public IEnumerator FailInfo()
	{
		itsPhase = 2;
		// The failure label stays up for one second, so FailInfo has to run as a coroutine.
		yield return new WaitForSeconds(1);

		itsPhase = 0;
		itsMainDisplay.SetResult(itsGameLevel, itsDepth, itsPoint, itsBonus, false);
	}
}
