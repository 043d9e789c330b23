using UnityEngine;

/// <summary>
/// Lays the 800 x 600 GUI layout onto the screen with its aspect kept, and tells the displays below
/// the console (ChangeGuiMatrix) when the screen size changes.
/// </summary>
[System.Serializable]
public class ScreenManager : MonoBehaviour
{
	int itsScreenWidth;
	int itsScreenHeight;


	// -------- --------
	public void Awake()
	{
		itsScreenWidth = Screen.width;
		itsScreenHeight = Screen.height;
	}


	// -------- --------
	public void Update()
	{
		// 解像度が変わったらGUIマトリクスを配り直す
		if (itsScreenWidth != Screen.width || itsScreenHeight != Screen.height) {
			itsScreenWidth = Screen.width;
			itsScreenHeight = Screen.height;

			BroadcastMessage("ChangeGuiMatrix", GetGuiMatrix(Vector2.zero, 1, 0), SendMessageOptions.DontRequireReceiver);
		}
	}


	// -------- --------
	public static Matrix4x4 GetGuiMatrix(Vector2 theOffset, int theAlignH, int theAlignV)
	{
		// Alignment 0 puts the layout at the start of the spare room, 1 in its centre and 2 at its
		// end; e.g. 1000 x 600 with 1, 0 gives scale 1 and x 100.
		float theScale = Mathf.Min(Screen.width / 800.0f, Screen.height / 600.0f);
		Vector3 thePosition = new Vector3((Screen.width - 800 * theScale) * theAlignH * 0.5f + theOffset.x, (Screen.height - 600 * theScale) * theAlignV * 0.5f + theOffset.y, 0);

		return Matrix4x4.TRS(thePosition, Quaternion.identity, new Vector3(theScale, theScale, 1));
	}
}
