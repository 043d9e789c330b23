/*
 * Open-and-timeout panel for the game level selector: opening moves GameLevelKnob to local x 0 and
 * closing moves it back to x 1. Update keeps it open while the mouse is over the panel or the
 * selector is being dragged, and closes it with a half-volume sound once itsHoldTime seconds pass
 * with neither.
 */
using UnityEngine;


[System.Serializable]
public class ConsoleInPanelRtAction : MonoBehaviour
{
	public float itsHoldTime;

	public AudioClip itsPushSound;
	public AudioClip itsOpenSound;
	public AudioClip itsCloseSound;
	public float itsSoundVolume;


	// -------- --------
	UnitPlaneUtil itsPlane;

	Transform itsLevelSwitch;
	ConsoleSelectorAction itsLevelSwitchAction;

	Camera itsMainCamera;

	AudioSource itsAudioSource;
	Renderer itsRenderer;

	bool isPanelOpen;
	bool isPanelPushed;

	float itsCloseTime;


	// -------- --------
	public void Awake()
	{
		itsAudioSource = audio;
		itsRenderer = renderer;


		isPanelOpen = false;
		isPanelPushed = false;
	}


	// -------- --------
	public void Start()
	{
		itsPlane = (UnitPlaneUtil)GetComponent(typeof(UnitPlaneUtil));

		// The selector must be a sibling named GameLevelKnob that carries ConsoleSelectorAction.
		itsLevelSwitch = transform.parent.Find("GameLevelKnob");
		itsLevelSwitchAction = (ConsoleSelectorAction)itsLevelSwitch.GetComponent(typeof(ConsoleSelectorAction));

		itsMainCamera = Camera.main;
	}


	// -------- --------
	public void Update()
	{
		if (isPanelOpen) {
			if (itsRenderer.bounds.IntersectRay(itsMainCamera.ScreenPointToRay(Input.mousePosition))) {
				itsCloseTime = Time.time + itsHoldTime;
			} else if (itsLevelSwitchAction.GetBusy()) {
				itsCloseTime = Time.time + itsHoldTime;
			} else if (itsCloseTime < Time.time) {
				itsLevelSwitch.localPosition = new Vector3(1, itsLevelSwitch.localPosition.y, itsLevelSwitch.localPosition.z);

				itsAudioSource.PlayOneShot(itsCloseSound, itsSoundVolume * 0.5f);
				itsPlane.SetUV(new Rect(0.1482375f, 0.0234375f, 0.078125f, 0.140625f), 0);
				isPanelOpen = false;
			}
		}
	}


	// -------- --------
	public void OnMouseDown()
	{
		// Presses are ignored while open, so only the timeout closes the panel.
		if (! isPanelOpen && ! isPanelPushed) {
			isPanelPushed = true;
			itsAudioSource.PlayOneShot(itsPushSound, itsSoundVolume);
			itsPlane.SetUV(new Rect(0.2732375f, 0.0234375f, 0.078125f, 0.140625f), 0);
		}
	}


	// -------- --------
	public void OnMouseUp()
	{
		if (isPanelPushed) {
			isPanelPushed = false;

			// isPanelOpen is set only by OnMouseUpAsButton, so a release that is not a click falls
			// through to restoring the closed face.
			if (isPanelOpen) {
				itsAudioSource.PlayOneShot(itsOpenSound, itsSoundVolume);

				itsPlane.SetUV(new Rect(0.5232375f, 0.0234375f, 0.078125f, 0.140625f), 0);
				itsLevelSwitch.localPosition = new Vector3(0, itsLevelSwitch.localPosition.y, itsLevelSwitch.localPosition.z);

				// The hold time starts at release; Update then re-arms it while the panel is
				// hovered or in use.
				itsCloseTime = Time.time + itsHoldTime;
			} else
				itsPlane.SetUV(new Rect(0.1482375f, 0.0234375f, 0.078125f, 0.140625f), 0);
		}
	}


	// -------- --------
	public void OnMouseUpAsButton()
	{
		if (isPanelPushed)
			isPanelOpen = true;
	}
}
