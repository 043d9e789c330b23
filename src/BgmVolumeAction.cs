/*
 * Binds the knob on this object to the shared BGM volume: Start loads the saved level into the
 * knob and BgmPlayer, KnobTurnd applies it live while dragging, and KnobStopped also stores it in
 * PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class BgmVolumeAction : MonoBehaviour
{
	float itsValumeLevel;


	// -------- --------
	public void Start ()
	{
		// 保存してある音量を取得
		itsValumeLevel = PlayerPrefs.GetFloat("UserPrefs_AudoiVolumeBgm", 0.3f);

		// 対応するツマミの位置を調整して値を反映させる
		((ConsoleKnobAction)GetComponent(typeof(ConsoleKnobAction))).SetValue(itsValumeLevel);
		BgmPlayer.SetSoundVolume(itsValumeLevel);
	}


	// -------- --------
	public void KnobTurnd(float theValue)
	{
		itsValumeLevel = Mathf.Clamp(theValue, 0, 1);

		BgmPlayer.SetSoundVolume(itsValumeLevel);
	}


	// -------- --------
	public void KnobStopped(float theValue)
	{
		itsValumeLevel = Mathf.Clamp(theValue, 0, 1);

		BgmPlayer.SetSoundVolume(itsValumeLevel);
		PlayerPrefs.SetFloat("UserPrefs_AudoiVolumeBgm", itsValumeLevel);
		PlayerPrefs.Save();
	}
}
