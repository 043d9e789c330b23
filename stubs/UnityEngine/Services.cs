// Stand-in for the Unity engine's services: Time, Input, Screen, Application, Shader, PlayerPrefs,
// WaitForSeconds and the immediate-mode GUI, which keeps each frame's labels and buttons with their
// screen rectangles for the host to print. The host sets the input and the screen size.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime => 1 / 60f;
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		/// <summary>Pixels, origin bottom-left.</summary>
		public static Vector3 mousePosition;
		public static bool isMouseHeld;
		internal static bool isMouseReleased;
		public static HashSet<string> keys = new HashSet<string>();
		public static HashSet<string> buttons = new HashSet<string>();
		/// <summary>Pressed in this frame; cleared at its end.</summary>
		public static HashSet<string> buttonsDown = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKey(string theName) => keys.Contains(theName);
		public static bool GetButton(string theName) => buttons.Contains(theName);
		public static bool GetButtonDown(string theName) => buttonsDown.Contains(theName);
		public static float GetAxis(string theName) => axes.GetValueOrDefault(theName);

		internal static void Reset()
		{
			mousePosition = Vector3.zero;
			isMouseHeld = isMouseReleased = false;
			keys.Clear();
			buttons.Clear();
			buttonsDown.Clear();
			axes.Clear();
		}
	}

	public static class Screen
	{
		public static int width = 800, height = 600;
	}

	public static class Application
	{
		/// <summary>Set by Quit: the host ends after that frame.</summary>
		public static bool hasQuit;
		public static bool isWebPlayer => false;
		public static bool isEditor => false;
		public static void Quit() => hasQuit = true;
	}

	public static class Shader
	{
		public static void WarmupAllShaders() { }
	}

	public class WaitForSeconds
	{
		internal float itsSeconds;
		public WaitForSeconds(float theSeconds) { itsSeconds = theSeconds; }
	}

	/// <summary>Kept as key=value lines in the file that PLAYER_PREFS_PATH names, default player-prefs.txt.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> itsValues;
		static string itsPath;

		static Dictionary<string, string> Values {
			get {
				string thePath = Environment.GetEnvironmentVariable("PLAYER_PREFS_PATH") ?? "player-prefs.txt";
				if (itsValues == null || thePath != itsPath) {
					itsPath = thePath;
					itsValues = File.Exists(thePath) ? File.ReadLines(thePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return itsValues;
			}
		}

		public static int GetInt(string theKey, int theDefault) => Values.TryGetValue(theKey, out string theValue) ? int.Parse(theValue, CultureInfo.InvariantCulture) : theDefault;
		public static float GetFloat(string theKey, float theDefault) => Values.TryGetValue(theKey, out string theValue) ? float.Parse(theValue, CultureInfo.InvariantCulture) : theDefault;
		public static void SetInt(string theKey, int theValue) => Values[theKey] = theValue.ToString(CultureInfo.InvariantCulture);
		public static void SetFloat(string theKey, float theValue) => Values[theKey] = theValue.ToString(CultureInfo.InvariantCulture);
		public static void Save()
		{
			Dictionary<string, string> theValues = Values;
			File.WriteAllLines(itsPath, theValues.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		/// <summary>This frame's labels and buttons, in screen pixels with y down from the top.</summary>
		public static List<(Rect theRect, string theText)> labels = new List<(Rect, string)>();
		public static List<Rect> buttons = new List<Rect>();
		static Stack<Vector2> itsGroups = new Stack<Vector2>();

		public static void Label(Rect theRect, string theText, GUIStyle theStyle) => labels.Add((ToScreen(theRect), theText));

		/// <summary>True in the frame the mouse is released inside it.</summary>
		public static bool Button(Rect theRect, string theText, GUIStyle theStyle)
		{
			Rect theScreenRect = ToScreen(theRect);
			buttons.Add(theScreenRect);
			return Input.isMouseReleased && theScreenRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static void DrawTexture(Rect theRect, Texture theTexture) { }

		public static void BeginGroup(Rect theRect)
		{
			Vector2 theOffset = itsGroups.Count == 0 ? Vector2.zero : itsGroups.Peek();
			itsGroups.Push(new Vector2(theOffset.x + theRect.x, theOffset.y + theRect.y));
		}

		public static void EndGroup() => itsGroups.Pop();

		static Rect ToScreen(Rect theRect)
		{
			Vector2 theOffset = itsGroups.Count == 0 ? Vector2.zero : itsGroups.Peek();
			Vector3 theMin = matrix.MultiplyPoint3x4(new Vector3(theOffset.x + theRect.x, theOffset.y + theRect.y, 0));
			Vector3 theMax = matrix.MultiplyPoint3x4(new Vector3(theOffset.x + theRect.x + theRect.width, theOffset.y + theRect.y + theRect.height, 0));
			return new Rect(theMin.x, theMin.y, theMax.x - theMin.x, theMax.y - theMin.y);
		}
	}
}
