/*
 * Console push button with an optional latch. A static active-button reference plus a static
 * interlock flag, shared by all instances, block presses on other buttons while one is held or
 * latched. Press and release swap the shadow's UV rect and play sounds; a completed click toggles
 * the latch when isSelfLock or isSelfUnlock allows it and reports the new state in a ButtonLocked
 * message to sibling components.
 */
using UnityEngine;

[System.Serializable]
public class ConsoleButtonAction : MonoBehaviour
{
	public AudioClip itsInSound;
	public AudioClip itsOutSound;
	public float itsSoundVolume;

	public bool isSelfLock;
	public bool isSelfUnlock;


	// -------- --------
	static GameObject itsActiveButton;
	static bool itsInterlockFlag;


	// -------- --------
	AudioSource itsAudioSource;
	UnitPlaneUtil itsButtonShadow;
	bool isButtonPushed;
	bool isButtonActive;
	bool isButtonLocked;


	// -------- --------
	public void Awake()
	{
		itsAudioSource = audio;

		isButtonPushed = false;
		isButtonActive = false;
		isButtonLocked = false;
	}


	// -------- --------
	public void Start()
	{
		// 影の UnitPlaneUtil コンポーネントを取得する
		itsButtonShadow = (UnitPlaneUtil)transform.Find("ButtonShadow").gameObject.GetComponent(typeof(UnitPlaneUtil));
	}


	// -------- --------
	public void OnMouseDown()
	{
		if (! isButtonPushed) {
			// While any button is held or latched, or the interlock is on, the only press accepted
			// is on the active button itself when it may unlock itself.
			if (itsActiveButton != null || itsInterlockFlag) {
				if (isButtonActive && isSelfUnlock) {
					isButtonPushed = true;
					itsAudioSource.PlayOneShot(itsInSound, itsSoundVolume);
				}
			} else {
				isButtonPushed = true;
				isButtonActive = true;
				itsActiveButton = gameObject;
				itsButtonShadow.SetUV(new Rect(0.0703125f, 0.03515625f, 0.046875f, 0.0234375f), 0);
				itsAudioSource.PlayOneShot(itsInSound, itsSoundVolume);
			}
		}
	}


	// -------- --------
	public void OnMouseUp()
	{
		if (isButtonPushed) {
			isButtonPushed = false;

			// A latched button stays active and remains the static active button after release,
			// which keeps the other buttons blocked.
			if (isButtonLocked)
				itsButtonShadow.SetUV(new Rect(0.0703125f, 0.06640625f, 0.046875f, 0.0234375f), 0);
			else {
				isButtonActive = false;
				itsActiveButton = null;
				itsButtonShadow.SetUV(new Rect(0.0703125f, 0.00390625f, 0.046875f, 0.0234375f), 0);
			}

			itsAudioSource.PlayOneShot(itsOutSound, itsSoundVolume);
		}
	}


	// -------- --------
	public void OnMouseUpAsButton()
	{
		if (isButtonPushed) {
			if (isButtonLocked) {
				if (isSelfUnlock) {
					isButtonLocked = false;
					SendMessage("ButtonLocked", false, SendMessageOptions.DontRequireReceiver);
				}
			} else if (isSelfLock) {
				isButtonLocked = true;
				SendMessage("ButtonLocked", true, SendMessageOptions.DontRequireReceiver);
			}
		}
	}


	// -------- --------
	public void UnlockButton()
	{
		// Only a latched button is cleared here; a button that is merely held is left alone.
		if (isButtonLocked) {
			isButtonLocked = false;
			isButtonActive = false;
			itsActiveButton = null;
			itsButtonShadow.SetUV(new Rect(0.0703125f, 0.00390625f, 0.046875f, 0.0234375f), 0);
		}
	}


	// -------- --------
	public static void SetInterlock(bool theValue)
	{
		itsInterlockFlag = theValue;
	}
}
