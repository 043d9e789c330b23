/*
 * Flip panel that, once clicked open, moves the master and BGM volume knobs to local x 0 and puts
 * them back at x -1 when it closes. A press swaps the panel's UV rect; OnMouseUp shows the open
 * face and the knobs only if OnMouseUpAsButton has already set isPanelOpen, and otherwise restores
 * the closed face. While open, Update pushes the close time forward for as long as the mouse ray
 * hits the panel's bounds or either knob is being dragged, and closes the panel once itsHoldTime
 * passes without either.
 */
using UnityEngine;

[System.Serializable]
public class ConsoleInPanelLtAction : MonoBehaviour
{
	public float itsHoldTime;

	public AudioClip itsPushSound;
	public AudioClip itsOpenSound;
	public AudioClip itsCloseSound;
	public float itsSoundVolume;


	// -------- --------
	UnitPlaneUtil itsPlane;

	Transform itsMasterVolume;
	ConsoleKnobAction itsMasterVolumeAction;

	Transform itsBgmVolume;
	ConsoleKnobAction itsBgmVolumeAction;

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

		// Both knobs must be siblings of this panel under these exact names, each carrying
		// ConsoleKnobAction.
		itsMasterVolume = transform.parent.Find("MasterVolumeKnob");
		itsMasterVolumeAction = (ConsoleKnobAction)itsMasterVolume.GetComponent(typeof(ConsoleKnobAction));

		itsBgmVolume = transform.parent.Find("BgmVolumeKnob");
		itsBgmVolumeAction = (ConsoleKnobAction)itsBgmVolume.GetComponent(typeof(ConsoleKnobAction));

		itsMainCamera = Camera.main;
	}


	// -------- --------
	public void Update()
	{
		if (isPanelOpen) {
			// Hovering keeps the panel open: the close time is re-armed on every frame the ray
			// from the mouse hits the renderer's bounds.
			if (itsRenderer.bounds.IntersectRay(itsMainCamera.ScreenPointToRay(Input.mousePosition))) {
				itsCloseTime = Time.time + itsHoldTime;
			} else if (itsMasterVolumeAction.GetBusy() || itsBgmVolumeAction.GetBusy()) {
				itsCloseTime = Time.time + itsHoldTime;
			} else if (itsCloseTime < Time.time) {
				itsMasterVolume.localPosition = new Vector3(-1, itsMasterVolume.localPosition.y, itsMasterVolume.localPosition.z);
				itsBgmVolume.localPosition = new Vector3(-1, itsBgmVolume.localPosition.y, itsBgmVolume.localPosition.z);

				// The close sound plays at half the configured volume.
				itsAudioSource.PlayOneShot(itsCloseSound, itsSoundVolume * 0.5f);
				itsPlane.SetUV(new Rect(0.1482375f, 0.0234375f, 0.078125f, 0.140625f), 0);
				isPanelOpen = false;
			}
		}
	}


	// -------- --------
	public void OnMouseDown()
	{
		// Presses on an open panel are ignored, leaving the timeout in Update as the only way to
		// close it.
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

			if (isPanelOpen) {
				itsAudioSource.PlayOneShot(itsOpenSound, itsSoundVolume);
				itsPlane.SetUV(new Rect(0.3982375f, 0.0234375f, 0.078125f, 0.140625f), 0);

				itsMasterVolume.localPosition = new Vector3(0, itsMasterVolume.localPosition.y, itsMasterVolume.localPosition.z);
				itsBgmVolume.localPosition = new Vector3(0, itsBgmVolume.localPosition.y, itsBgmVolume.localPosition.z);

				// E.g. with itsHoldTime 2, the panel closes 2 s after the mouse leaves it while
				// neither knob is busy.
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
