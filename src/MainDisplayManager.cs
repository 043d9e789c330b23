/*
 * Draws the result screen while DisplayOn has set the phase: a headline, a high-score table and
 * the info text. Start loads seven saved scores and builds the table. SetResult scores a finished
 * run, inserts it into the sorted table, saves the table when the run placed, and rebuilds the
 * texts. Scores are stored times ten with the level in the last digit, and are shown divided by
 * ten.
 */
using System;
using UnityEngine;

[Serializable]
public class MainDisplayManager : MonoBehaviour
{
	public TextAsset itsVersionText;
	public TextAsset itsInfoText;
	public GUIStyle itsDisplayStyle;
	public GUIStyle itsRecordStyle;
	private string itsDisplayText;
	private string itsRecordTextL;
	private string itsRecordTextR;
	private string itsRecordTextU;
	private string itsHelpText;
	private int itsPhase;
	private float itsLastDepth;
	private int itsLastPoint;
	private bool itsLastClear;
	private int itsLastScore;
	/// <summary>
	/// Holds seven saved scores, highest first, plus slot 7, which takes whatever is pushed off the
	/// bottom and is never saved.
	/// </summary>
	private int[] itsRecord;
	/// <summary>
	/// This is the slot of the newest score, or 7 when it did not place.
	/// </summary>
	private int itsLastRecordIndex;
	private float[] itsScoreRate;
	private Matrix4x4 itsGuiMatrix;

	public virtual  void Awake()
	{
		this.itsDisplayText = string.Empty;
		this.itsRecordTextL = string.Empty;
		this.itsRecordTextR = string.Empty;
		this.itsRecordTextU = string.Empty;
		this.itsPhase = 0;
		this.itsLastDepth = 0;
		this.itsLastPoint = 0;
		this.itsLastClear = false;
		// These are score multipliers indexed by level, so the level passed to SetResult must be
		// 0–3.
		this.itsScoreRate = new float[4];
		this.itsScoreRate[0] = 0.02f;
		this.itsScoreRate[1] = 0.2f;
		this.itsScoreRate[2] = 1;
		this.itsScoreRate[3] = 5;
	}

	public virtual  void Start()
	{
		this.itsRecord = new int[8];
		this.itsRecord[0] = PlayerPrefs.GetInt("UserPrefs_ScoreRecord1", 0);
		this.itsRecord[1] = PlayerPrefs.GetInt("UserPrefs_ScoreRecord2", 0);
		this.itsRecord[2] = PlayerPrefs.GetInt("UserPrefs_ScoreRecord3", 0);
		this.itsRecord[3] = PlayerPrefs.GetInt("UserPrefs_ScoreRecord4", 0);
		this.itsRecord[4] = PlayerPrefs.GetInt("UserPrefs_ScoreRecord5", 0);
		this.itsRecord[5] = PlayerPrefs.GetInt("UserPrefs_ScoreRecord6", 0);
		this.itsRecord[6] = PlayerPrefs.GetInt("UserPrefs_ScoreRecord7", 0);
		this.itsLastRecordIndex = 7;
		this.MakeRecordText();
		this.itsDisplayText = "Welcome to " + this.itsVersionText.text;
		this.itsHelpText = this.itsInfoText.text;
		this.itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
	}

	public virtual  void OnGUI()
	{
		if (0 < this.itsPhase)
		{
			this.useGUILayout = false;
			UnityEngine.GUI.matrix = this.itsGuiMatrix;
			UnityEngine.GUI.BeginGroup(new Rect(120, 20, 560, 560));
			UnityEngine.GUI.Label(new Rect(0, 0, 560, 40), this.itsDisplayText, this.itsDisplayStyle);
			UnityEngine.GUI.Label(new Rect(0, 42, 120, 240), this.itsRecordTextL, this.itsDisplayStyle);
			UnityEngine.GUI.Label(new Rect(0, 42, 120, 240), this.itsRecordTextR, this.itsRecordStyle);
			UnityEngine.GUI.Label(new Rect(125, 42, 100, 240), this.itsRecordTextU, this.itsDisplayStyle);
			UnityEngine.GUI.Label(new Rect(0, 294, 560, 260), this.itsHelpText, this.itsDisplayStyle);
			UnityEngine.GUI.EndGroup();
		}
	}

	public virtual  void DisplayOn()
	{
		this.itsPhase = 1;
	}

	public virtual  void DisplayOff()
	{
		this.itsPhase = 0;
	}

	public virtual  void SetResult(int theLevel, float theDepth, int thePoint, int theBonus, bool theClearFlag)
	{
		this.itsLastDepth = theDepth;
		this.itsLastPoint = thePoint;
		this.itsLastClear = theClearFlag;
		// A cleared run scores floor(500 × points × rate) plus the bonus squared; a failed run
		// scores floor(depth × points × rate). For example, a cleared level-2 run with 30 points
		// and bonus 4 gives (15000 + 16) × 10 + 2 = 150162, shown as 15,016. The checked blocks
		// make overflow throw.
		if (theClearFlag)
		{
			this.itsLastScore = checked((Mathf.FloorToInt(500f * thePoint * this.itsScoreRate[theLevel]) + theBonus * theBonus) * 10 + theLevel);
		}
		else
		{
			this.itsLastScore = checked(Mathf.FloorToInt(theDepth * thePoint * this.itsScoreRate[theLevel]) * 10 + theLevel);
		}
		this.itsLastRecordIndex = 7;
		// A zero base leaves only the level digit, so such a run never enters the table.
		if (9 < this.itsLastScore)
		{
			// This moves the new score up from the bottom: each lower entry shifts down one slot
			// until a score at least as high stops it. For example, with 900, 500 and the rest 0,
			// a new 600 moves 500 to slot 2 and lands in slot 1.
			for (int j = 6; 0 <= j; j--)
			{
				if (this.itsRecord[j] < this.itsLastScore)
				{
					this.itsRecord[j + 1] = this.itsRecord[j];
					this.itsRecord[j] = this.itsLastScore;
					this.itsLastRecordIndex = j;
				}
				else
				{
					break;
				}
			}
		}
		if (this.itsLastRecordIndex < 7)
		{
			PlayerPrefs.SetInt("UserPrefs_ScoreRecord1", this.itsRecord[0]);
			PlayerPrefs.SetInt("UserPrefs_ScoreRecord2", this.itsRecord[1]);
			PlayerPrefs.SetInt("UserPrefs_ScoreRecord3", this.itsRecord[2]);
			PlayerPrefs.SetInt("UserPrefs_ScoreRecord4", this.itsRecord[3]);
			PlayerPrefs.SetInt("UserPrefs_ScoreRecord5", this.itsRecord[4]);
			PlayerPrefs.SetInt("UserPrefs_ScoreRecord6", this.itsRecord[5]);
			PlayerPrefs.SetInt("UserPrefs_ScoreRecord7", this.itsRecord[6]);
			PlayerPrefs.Save();
		}
		this.MakeRecordText();
		this.itsDisplayText = (this.itsLastClear ? "ゲームクリア" : "ゲーム失敗") + "　得点：" + Mathf.FloorToInt(this.itsLastScore / 10).ToString("N0");
	}

	private void MakeRecordText()
	{
		// No table text is built while the top score is 0. Rows stop at the first empty slot, and
		// the newest entry gets a marker in the right-hand column.
		if (0 < this.itsRecord[0])
		{
			this.itsRecordTextL = " 【高得点記録】\n";
			this.itsRecordTextR = "\n";
			this.itsRecordTextU = "\n";
			for (int j = 0; j < 7; j++)
			{
				if (0 < this.itsRecord[j])
				{
					this.itsRecordTextL = this.itsRecordTextL + "  " + (j + 1).ToString("F0") + ":\n";
					this.itsRecordTextR = this.itsRecordTextR + Mathf.FloorToInt(this.itsRecord[j] / 10).ToString("N0") + "\n";
					if (j == this.itsLastRecordIndex)
					{
						this.itsRecordTextU = this.itsRecordTextU + "<更新\n";
					}
					else
					{
						this.itsRecordTextU = this.itsRecordTextU + "\n";
					}
				}
				else
				{
					break;
				}
			}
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
