/*
 * Shows paged help text while its button stays locked. ButtonLocked sets a flag and sends command
 * 3 to the root console controller. Start's loop shows the page 0.3 s after the flag is set. Once
 * the flag clears, it hides the page and sends command 1 after another 0.3 s. OnGUI draws the
 * current text asset with a page counter and first, previous, next and last buttons, and draws
 * plain textures in place of buttons that cannot move further.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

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
	private bool itsDisplayFlag;
	/// <summary>
	/// The page count is fixed in Awake from the text asset array, so valid page indices run from 0
	/// to this value minus 1.
	/// </summary>
	private int itsPageBound;
	private int itsPageIndex;
	private Matrix4x4 itsGuiMatrix;

	public virtual  void Awake()
	{
		this.itsDisplayFlag = false;
		this.itsPageBound = this.itsHelpText.Length;
		this.itsPageIndex = 0;
	}

	public virtual  IEnumerator Start()
	{
		this.itsConsoleController = (GameConsoleController)this.transform.root.GetComponent(typeof(GameConsoleController));
		this.itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
		this.itsHelpFlag = false;
		while (true)
		{
			while (!this.itsHelpFlag)
			{
				yield return null;
			}
			yield return new WaitForSeconds(0.3f);
			this.itsDisplayFlag = true;
			// After it appears, the page stays up for at least 0.5 s even if the flag clears at
			// once; after that the flag is polled every 0.1 s.
			yield return new WaitForSeconds(0.5f);
			while (this.itsHelpFlag)
			{
				yield return new WaitForSeconds(0.1f);
			}
			this.itsDisplayFlag = false;
			yield return new WaitForSeconds(0.3f);
			this.itsConsoleController.ButtonCommand(1);
		}
	}

	public virtual  void OnGUI()
	{
		if (this.itsDisplayFlag)
		{
			this.useGUILayout = false;
			UnityEngine.GUI.matrix = this.itsGuiMatrix;
			UnityEngine.GUI.Label(new Rect(120, 20, 560, 510), this.itsHelpText[this.itsPageIndex].text, this.itsHelpStyle);
			UnityEngine.GUI.Label(new Rect(150, 555, 90, 20), "page :", this.itsPageLtStyle);
			// The counter is one-based, so index 1 of 5 pages reads "2 / 5".
			UnityEngine.GUI.Label(new Rect(150, 555, 90, 20), (this.itsPageIndex + 1).ToString() + " / " + this.itsPageBound.ToString(), this.itsPageRtStyle);
			// On the first page, the top and previous buttons are drawn as inert textures, so the
			// index cannot go below 0.
			if (0 < this.itsPageIndex)
			{
				if (UnityEngine.GUI.Button(new Rect(288, 548, 32, 32), string.Empty, this.itsTopButtonStyle))
				{
					this.itsPageIndex = 0;
				}
				if (UnityEngine.GUI.Button(new Rect(352, 548, 32, 32), string.Empty, this.itsPrevButtonStyle))
				{
					this.itsPageIndex = this.itsPageIndex - 1;
				}
			}
			else
			{
				UnityEngine.GUI.DrawTexture(new Rect(288, 548, 32, 32), this.itsTopButtonTexture);
				UnityEngine.GUI.DrawTexture(new Rect(352, 548, 32, 32), this.itsPrevButtonTexture);
			}
			// Likewise, next and last are inert on the final page, so the index stays below the
			// page count.
			if (this.itsPageIndex < this.itsPageBound - 1)
			{
				if (UnityEngine.GUI.Button(new Rect(416, 548, 32, 32), string.Empty, this.itsNextButtonStyle))
				{
					this.itsPageIndex = this.itsPageIndex + 1;
				}
				if (UnityEngine.GUI.Button(new Rect(480, 548, 32, 32), string.Empty, this.itsLastButtonStyle))
				{
					this.itsPageIndex = this.itsPageBound - 1;
				}
			}
			else
			{
				UnityEngine.GUI.DrawTexture(new Rect(416, 548, 32, 32), this.itsNextButtonTexture);
				UnityEngine.GUI.DrawTexture(new Rect(480, 548, 32, 32), this.itsLastButtonTexture);
			}
		}
	}

	public virtual  void ButtonLocked(bool theValue)
	{
		if (theValue)
		{
			this.itsConsoleController.ButtonCommand(3);
			this.itsHelpFlag = true;
		}
		else
		{
			this.itsHelpFlag = false;
		}
	}

	public virtual  void ChangeGuiMatrix(Matrix4x4 theGuiMatrix)
	{
		this.itsGuiMatrix = theGuiMatrix;
	}

	public virtual  void Main()
	{
	}
}
