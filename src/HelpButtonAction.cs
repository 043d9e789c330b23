using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Help pager: it waits for the help flag, shows the pages after a short delay, and hands control
/// back to the console when the flag clears.
/// </summary>
[Serializable]
public class HelpButtonAction : MonoBehaviour
{
	public TextAsset[] itsHelpText;
	public GUIStyle itsHelpStyle;
	public GUIStyle itsPageLtStyle;
	public GUIStyle itsPageRtStyle;
	public GUIStyle itsTopButtonStyle;
	public GUIStyle itsPrevButtonStyle;
	public GUIStyle itsNextButtonStyle;
	public GUIStyle itsLastButtonStyle;
	public Texture2D itsTopButtonTexture;
	public Texture2D itsPrevButtonTexture;
	public Texture2D itsNextButtonTexture;
	public Texture2D itsLastButtonTexture;
	private GameConsoleController itsConsoleController;
	private bool itsHelpFlag;
	private bool itsDislayFlag;
	private int itsPageBound;
	private int itsPageIndex;
	private Matrix4x4 itsGuiMatrix;

	public virtual  void Awake()
	{
		this.itsDislayFlag = (bool)false;
		// One page per text asset; an empty array would make the first OnGUI index out of range.
		this.itsPageBound = (int)this.itsHelpText.Length;
		this.itsPageIndex = (int)0;
	}

	public virtual  IEnumerator Start()
	{
		this.itsConsoleController = (GameConsoleController)this.transform.root.GetComponent(typeof(GameConsoleController));
		this.itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, (int)1, (int)0);
		this.itsHelpFlag = (bool)false;
		while (true)
		{
			while (!this.itsHelpFlag)
			{
				yield return null;
			}
			// The 0.3 delays on opening and closing pause before the text appears and before the
			// console is released; the extra 0.5 holds the display at least that long once shown.
			yield return new WaitForSeconds((float)0.3f);
			this.itsDislayFlag = (bool)true;
			yield return new WaitForSeconds((float)0.5f);
			while (this.itsHelpFlag)
			{
				yield return new WaitForSeconds((float)0.1f);
			}
			this.itsDislayFlag = (bool)false;
			yield return new WaitForSeconds((float)0.3f);
			// Sent only after help has closed, while command 3 is sent when it opens.
			this.itsConsoleController.ButtonCommand((int)1);
		}
	}

	public virtual  void OnGUI()
	{
		if (this.itsDislayFlag)
		{
			this.useGUILayout = (bool)false;
			UnityEngine.GUI.matrix = (Matrix4x4)this.itsGuiMatrix;
			UnityEngine.GUI.Label(new Rect((float)120, (float)20, (float)560, (float)510), (string)this.itsHelpText[this.itsPageIndex].text, (GUIStyle)this.itsHelpStyle);
			UnityEngine.GUI.Label(new Rect((float)150, (float)555, (float)90, (float)20), (string)"page :", (GUIStyle)this.itsPageLtStyle);
			// Pages show 1-based, so index 0 of 5 reads "1 / 5".
			UnityEngine.GUI.Label(new Rect((float)150, (float)555, (float)90, (float)20), (string)(checked(this.itsPageIndex + 1).ToString() + " / " + this.itsPageBound.ToString()), (GUIStyle)this.itsPageRtStyle);
			// On the first page the top and previous controls are drawn as plain textures, so they
			// cannot be clicked; the next and last controls do the same on the last page.
			if (0 < this.itsPageIndex)
			{
				if (UnityEngine.GUI.Button(new Rect((float)288, (float)548, (float)32, (float)32), (string)string.Empty, (GUIStyle)this.itsTopButtonStyle))
				{
					this.itsPageIndex = (int)0;
				}
				if (UnityEngine.GUI.Button(new Rect((float)352, (float)548, (float)32, (float)32), (string)string.Empty, (GUIStyle)this.itsPrevButtonStyle))
				{
					this.itsPageIndex = (int)checked(this.itsPageIndex - 1);
				}
			}
			else
			{
				UnityEngine.GUI.DrawTexture(new Rect((float)288, (float)548, (float)32, (float)32), (Texture)this.itsTopButtonTexture);
				UnityEngine.GUI.DrawTexture(new Rect((float)352, (float)548, (float)32, (float)32), (Texture)this.itsPrevButtonTexture);
			}
			if (this.itsPageIndex < checked(this.itsPageBound - 1))
			{
				if (UnityEngine.GUI.Button(new Rect((float)416, (float)548, (float)32, (float)32), (string)string.Empty, (GUIStyle)this.itsNextButtonStyle))
				{
					this.itsPageIndex = (int)checked(this.itsPageIndex + 1);
				}
				if (UnityEngine.GUI.Button(new Rect((float)480, (float)548, (float)32, (float)32), (string)string.Empty, (GUIStyle)this.itsLastButtonStyle))
				{
					this.itsPageIndex = (int)checked(this.itsPageBound - 1);
				}
			}
			else
			{
				UnityEngine.GUI.DrawTexture(new Rect((float)416, (float)548, (float)32, (float)32), (Texture)this.itsNextButtonTexture);
				UnityEngine.GUI.DrawTexture(new Rect((float)480, (float)548, (float)32, (float)32), (Texture)this.itsLastButtonTexture);
			}
		}
	}

	public virtual  void ButtonLocked(bool theValue)
	{
		if (theValue)
		{
			this.itsConsoleController.ButtonCommand((int)3);
			this.itsHelpFlag = (bool)true;
		}
		else
		{
			this.itsHelpFlag = (bool)false;
		}
	}

	public virtual  void ChangeGuiMatrix(Matrix4x4 theGuiMatrix)
	{
		this.itsGuiMatrix = (Matrix4x4)theGuiMatrix;
	}

	public virtual  void Main()
	{
	}
}
