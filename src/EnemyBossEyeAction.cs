/*
 * Animates an eye by stepping through eight UV quarters of the texture, forward then back, at
 * seven cycles a second measured from each instance's Awake. The frame table is static, built once
 * and shared by all instances, and Update calls SetUV only when the frame index changes.
 */
using UnityEngine;


[System.Serializable]
public class EnemyBossEyeAction : MonoBehaviour
{
	static Rect[] itsUvTable;


	UnitPlaneUtil itsPlane;
	int itsPhase;
	float itsStartTime;


	// -------- --------
	public void Awake()
	{
		// クラス唯一のUVテーブルを初期化
		if (itsUvTable == null) {
			itsUvTable = new Rect [8];
			itsUvTable[0] = new Rect(0.000f, 0.000f, 0.5f, 0.5f);
			itsUvTable[1] = new Rect(0.500f, 0.000f, 0.5f, 0.5f);
			itsUvTable[2] = new Rect(0.000f, 0.500f, 0.5f, 0.5f);
			itsUvTable[3] = new Rect(0.500f, 0.500f, 0.5f, 0.5f);
			itsUvTable[4] = new Rect(0.500f, 0.500f, 0.5f, 0.5f);
			itsUvTable[5] = new Rect(0.000f, 0.500f, 0.5f, 0.5f);
			itsUvTable[6] = new Rect(0.500f, 0.000f, 0.5f, 0.5f);
			itsUvTable[7] = new Rect(0.000f, 0.000f, 0.5f, 0.5f);
		}


		// コンポーネントを初期化
		itsPlane = GetComponent<UnitPlaneUtil>();
		// -1 matches no frame, so the first Update always sets the UV.
		itsPhase = -1;
		itsStartTime = Time.time;
	}


	// -------- --------
	public void Update()
	{
		// 重複変更を除外して変更がある場合はUV情報を設定する
		int theNewPhase = Mathf.FloorToInt(Mathf.Repeat((Time.time - itsStartTime) * 7, 1) * 7 + 0.5f);

		if (theNewPhase != itsPhase) {
			itsPhase = theNewPhase;
			itsPlane.SetUV(itsUvTable[itsPhase], 0);
		}
	}
}
