/*
 * Links a console knob to the global audio volume. Start restores the saved level, or 0.8 if none,
 * into both the knob and the listener; turning changes the volume live, and stopping also saves
 * it.
 */
using System;
using UnityEngine;

[Serializable]
public class MasterVolumeAction : MonoBehaviour
{
	private float itsValumeLevel;

	public virtual  void Start()
	{
		this.itsValumeLevel = PlayerPrefs.GetFloat("UserPrefs_AudoiVolumeMaster", 0.8f);
		((ConsoleKnobAction)this.GetComponent(typeof(ConsoleKnobAction))).SetValue(this.itsValumeLevel);
		AudioListener.volume = this.itsValumeLevel;
	}

	public virtual  void KnobTurnd(float theValue)
	{
		// The level is clamped to 0–1, whatever the knob reports.
		this.itsValumeLevel = Mathf.Clamp(theValue, 0, 1);
		AudioListener.volume = this.itsValumeLevel;
	}

	public virtual  void KnobStopped(float theValue)
	{
		this.itsValumeLevel = Mathf.Clamp(theValue, 0, 1);
		AudioListener.volume = this.itsValumeLevel;
		PlayerPrefs.SetFloat("UserPrefs_AudoiVolumeMaster", this.itsValumeLevel);
		PlayerPrefs.Save();
	}

	public virtual  void Main()
	{
	}
}
