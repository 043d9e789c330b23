/*
 * Runs a BGM player from a coroutine that first waits until keys 3 and 6 are held together, then
 * sets this object's local z to 0 and loops. On each pass it waits for ButtonLocked(true), spawns
 * a BgmPlayer from the prefab, waits for ButtonLocked(false), starts a fade, waits until the
 * instance has destroyed itself and then sends command 1 to the root GameConsoleController. OnGUI
 * draws the loop and beat counter and the title only while that instance exists; ChangeGuiMatrix
 * can replace the matrix taken from ScreenManager.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BgmButtonAction : MonoBehaviour
{
	public GameObject itsBgmPlayer;
	public GUIStyle itsDisplayStyle;
	public GUIStyle itsTitleStyle;


	GameConsoleController itsConsoleController;
	GameObject itsBgmPlayerInstance;
	BgmPlayer itsBgmPlayerScript;
	string itsBgmTitle;
	bool itsPlaybackFlag;
	Matrix4x4 itsGuiMatrix;


	// -------- --------
	public IEnumerator Start ()
	{
		// The console controller must be on the root of this hierarchy; both ButtonLocked and the
		// playback loop call into it.
		itsConsoleController = (GameConsoleController)transform.root.GetComponent(typeof(GameConsoleController));

		// ゲーム解像度情報を取得する
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);


		// 一部ボタンの同時押しが検知されるまで待つ
		while(! Input.GetKey("3") || ! Input.GetKey("6"))
			yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(0.1f);


		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);


		itsPlaybackFlag = false;


		// 再生フラグが立つまで待つ
		while (true) {
			// Polled every frame, so even a lock undone by the next click is seen.
			while (! itsPlaybackFlag)
				yield return null;

			yield return new WaitForSeconds(0.3f);


			// BGM プレイヤーを作成
			// ･再生フラグが立ったらBGMを再生し、数字を表示する
			itsBgmPlayerInstance = (GameObject) Instantiate(itsBgmPlayer);
			itsBgmPlayerScript = (BgmPlayer) itsBgmPlayerInstance.GetComponent(typeof(BgmPlayer));
			itsBgmTitle = itsBgmPlayerScript.RefBgmTitle();


			yield return new WaitForSeconds(1.143f);


			// 再生フラグが解除されて発声中ならBGM再生停止命令を出す
			while (itsPlaybackFlag)
				yield return new WaitForSeconds(0.143f);
			// 32 is a fade length in beats, which BgmPlayer turns into a fade speed using its loop
			// time and beat total.
			itsBgmPlayerScript.StopBgm(32);


			// BGMプレイヤーの完全停止を確認してからコンソールにコマンドを送る
			while (itsBgmPlayerInstance)
				yield return new WaitForSeconds(0.143f);
			yield return new WaitForSeconds(0.3f);

			itsConsoleController.ButtonCommand(1);
		}

	}


	// -------- --------
	public void OnGUI ()
	{
		if (itsBgmPlayerInstance) {	// BGM プレイヤーが存在するときだけ再生ループ情報を表示する
			useGUILayout = false;
			GUI.matrix = itsGuiMatrix;

			int theLoopCount = itsBgmPlayerScript.GetLoopCount();
			int theBeatCount = itsBgmPlayerScript.GetBeatCount();
			// Loop and beat merge into one number, e.g. loop 3 beat 12 shows as 3.012, which reads
			// as intended while the beat total stays below 1000.
			GUI.Label(new Rect(110, 200, 580, 200), (theLoopCount + theBeatCount * 0.001f).ToString("F3"), itsDisplayStyle);
			GUI.Label(new Rect(110, 400, 580, 100), itsBgmTitle, itsTitleStyle);
		}
	}


	// -------- --------
	public void ButtonLocked(bool theValue)
	{
		if (theValue) {
			// Command 4 goes out on every lock, before the flag lets the Start loop spawn a
			// player.
			itsConsoleController.ButtonCommand(4);
			itsPlaybackFlag = true;
		} else
			itsPlaybackFlag = false;
	}


	// -------- --------
	public void ChangeGuiMatrix(Matrix4x4 theGuiMatrix)
	{
		itsGuiMatrix = theGuiMatrix;
	}
}
