using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The typed commands: each drives the engine's frames and input; after it, the screen is printed
/// when it differs from the last one printed.
/// </summary>
public class Host
{
	public const string itsUsage = "commands: wait S | click NAME | click X Y | drag NAME DY | mouse X Y | keys K... | axis NAME V | press NAME | hold NAME | release NAME | screen W H | show | quit";

	TextWriter itsOut;
	string itsLastScreen = "";


	public Host(TextWriter theOut)
	{
		itsOut = theOut;
	}


	/// <summary>False when the program ends: on quit, or once the game has quit.</summary>
	public bool Command(string theLine)
	{
		string[] theWords = theLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (theWords.Length == 0)
			return true;
		try {
			switch (theWords[0]) {
				case "quit":
					return false;
				case "wait":
					Engine.Run(Number(theWords[1]));
					break;
				case "click":
					if (!MoveTo(theWords))
						return true;
					Press();
					Release();
					break;
				case "drag":
					float theMove = Number(theWords[2]);
					if (!MoveTo(theWords))
						return true;
					Press();
					float theStart = Input.mousePosition.y;
					for (int i = 1; i <= 5; i++) {
						Input.mousePosition.y = theStart + theMove * i / 5;
						Engine.Frame();
					}
					Release();
					break;
				case "mouse":
					Input.mousePosition = new Vector3(Number(theWords[1]), Number(theWords[2]), 0);
					break;
				case "keys":
					Input.keys.Clear();
					Input.keys.UnionWith(theWords.Skip(1));
					break;
				case "axis":
					Input.axes[theWords[1]] = Number(theWords[2]);
					break;
				case "press":
					Input.buttons.Add(theWords[1]);
					Input.buttonsDown.Add(theWords[1]);
					Engine.Frame();
					Input.buttons.Remove(theWords[1]);
					break;
				case "hold":
					Input.buttons.Add(theWords[1]);
					break;
				case "release":
					Input.buttons.Remove(theWords[1]);
					break;
				case "screen":
					Screen.width = (int)Number(theWords[1]);
					Screen.height = (int)Number(theWords[2]);
					Engine.Frame();
					break;
				case "show":
					itsLastScreen = null;
					break;
				default:
					itsOut.WriteLine(itsUsage);
					return true;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			itsOut.WriteLine(itsUsage);
			return true;
		}
		Print();
		if (Application.hasQuit)
			itsOut.WriteLine("-- the game has quit");
		return !Application.hasQuit;
	}


	/// <summary>Puts the mouse on the point X Y, or where the console camera sees the named object's centre.</summary>
	bool MoveTo(string[] theWords)
	{
		if (float.TryParse(theWords[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float theX) && theWords[0] == "click") {
			Input.mousePosition = new Vector3(theX, Number(theWords[2]), 0);
			return true;
		}
		GameObject theObject = GameObject.Find(theWords[1]);
		if (theObject == null) {
			itsOut.WriteLine("-- no object named " + theWords[1]);
			return false;
		}
		Vector3 thePoint = Camera.main.WorldToScreenPoint(theObject.transform.position);
		Input.mousePosition = new Vector3(Mathf.RoundToInt(thePoint.x), Mathf.RoundToInt(thePoint.y), 0);
		return true;
	}


	static void Press()
	{
		Input.isMouseHeld = true;
		Engine.Frame();
	}


	/// <summary>Lets go, and runs one more frame so that the screen printed has settled.</summary>
	static void Release()
	{
		Input.isMouseHeld = false;
		Engine.Frame();
		Engine.Frame();
	}


	static float Number(string theWord) => float.Parse(theWord, CultureInfo.InvariantCulture);


	/// <summary>Each label at its top-left corner, lines joined by " / ", and each button at its centre, in pixels from the bottom-left.</summary>
	void Print()
	{
		StringBuilder theScreen = new StringBuilder();
		foreach ((Rect theRect, string theText) in GUI.labels)
			if (theText.TrimEnd('\n') != "")
				theScreen.AppendLine($"({theRect.x:F0},{Screen.height - theRect.y:F0}) {theText.TrimEnd('\n').Replace("\n", " / ")}");
		foreach (Rect theRect in GUI.buttons)
			theScreen.AppendLine($"[button {theRect.x + theRect.width / 2:F0} {Screen.height - theRect.y - theRect.height / 2:F0}]");
		if (theScreen.ToString() != itsLastScreen) {
			itsLastScreen = theScreen.ToString();
			itsOut.Write($"-- {Time.time:F2} s\n{itsLastScreen}");
		}
	}
}
