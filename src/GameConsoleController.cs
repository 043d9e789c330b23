/*
 * Runs the console's start-up and quit flow, keyed on itsGamePhase. With buttons interlocked,
 * Start warms shaders, hides the gray screen, plays audio, then turns the display on in phase 1.
 * ButtonCommand stores the phase: above 1 it blanks the display and locks buttons. Phase 2 hides
 * the black screen and 9 starts the quit sequence. Values of 1 or less unlock, show the black
 * screen and relight the display. OnGUI draws a closing message only in phase 10.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameConsoleController : MonoBehaviour
{
public	GUIStyle	itsDisplayStyle;

private MainDisplayManager	itsMainDisplay;
private GameObject			itsBlackScreen;
private GameObject			itsGrayScreen;
private int					itsGamePhase;
private Matrix4x4			itsGuiMatrix;


public void Awake ()
{
	itsGamePhase = 0;
}

public IEnumerator Start ()
{
	itsMainDisplay = (MainDisplayManager)transform.Find("MainDisplay").GetComponent(typeof(MainDisplayManager));
	itsBlackScreen = transform.Find("BlackScreen").gameObject;
	itsGrayScreen = transform.Find("GrayScreen").gameObject;
	itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);

	yield return null;
	Shader.WarmupAllShaders();

	ConsoleButtonAction.SetInterlock(true);
	yield return new WaitForSeconds(0.5f);

	itsGrayScreen.active = false;
	audio.Play();
	yield return new WaitForSeconds(0.2f);

	itsMainDisplay.DisplayOn();
	itsGamePhase = 1;
	ConsoleButtonAction.SetInterlock(false);
}

public void OnGUI()
{
	if(itsGamePhase != 10) return;
	// Only the web player and editor show the message, since Application.Quit does not close them.
	if(!Application.isWebPlayer && !Application.isEditor) return;
	useGUILayout = false;
	GUI.matrix = itsGuiMatrix;
	GUI.BeginGroup(new Rect(120, 20, 560, 560));
	GUI.Label(new Rect(0, 0, 560, 560), "終了しました。ウインドウを閉じて下さい。", itsDisplayStyle);
	GUI.EndGroup();
}

public void ButtonCommand (int theValue)
{
	itsGamePhase = theValue;
	if(1 < itsGamePhase){
		itsMainDisplay.DisplayOff();
		ConsoleButtonAction.SetInterlock(true);
		switch(itsGamePhase){
			case 2:
				itsBlackScreen.active = false;
				break;
			case 9:
				StartCoroutine(QuitSequence());
				break;
		}	
	}
	else{
		ConsoleButtonAction.SetInterlock(false);
		itsBlackScreen.active = true;
		itsMainDisplay.DisplayOn();
	}
}

private IEnumerator QuitSequence()
{
	yield return new WaitForSeconds(0.5f);
	itsGrayScreen.active = true;
	yield return new WaitForSeconds(0.5f);
	// Phase 10 is set before quitting so OnGUI can show the message where Quit has no effect.
	itsGamePhase = 10;
	Application.Quit();
}

public void ChangeGuiMatrix (Matrix4x4 theGuiMatrix)
{
	itsGuiMatrix = theGuiMatrix;
}
}
