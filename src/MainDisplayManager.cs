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
	private int[] itsRecord;
	private int itsLastRecordIndex;
	private float[] itsScoreRate;
	private Matrix4x4 itsGuiMatrix;

	public virtual  void Awake()
	{
		this.itsDisplayText = string.Empty;
		this.itsRecordTextL = string.Empty;
		this.itsRecordTextR = string.Empty;
		this.itsRecordTextU = string.Empty;
		this.itsPhase = (int)0;
		this.itsLastDepth = (float)0;
		this.itsLastPoint = (int)0;
		this.itsLastClear = (bool)false;
		// Score multiplier per game level, indexed directly by the level number.
		this.itsScoreRate = (float[])new float[4];
		this.itsScoreRate[0] = (float)0.02f;
		this.itsScoreRate[1] = (float)0.2f;
		this.itsScoreRate[2] = (float)1;
		this.itsScoreRate[3] = (float)5;
	}

	public virtual  void Start()
	{
		MainDisplayManager x = this;
		// Eight slots for seven kept scores: slot 7 takes what shifts out of the table during
		// insertion and is never saved.
		this.itsRecord = (int[])new int[8];
		this.itsRecord[0] = (int)PlayerPrefs.GetInt("UserPrefs_ScoreRecord1", 0);
		this.itsRecord[1] = (int)PlayerPrefs.GetInt("UserPrefs_ScoreRecord2", 0);
		this.itsRecord[2] = (int)PlayerPrefs.GetInt("UserPrefs_ScoreRecord3", 0);
		this.itsRecord[3] = (int)PlayerPrefs.GetInt("UserPrefs_ScoreRecord4", 0);
		this.itsRecord[4] = (int)PlayerPrefs.GetInt("UserPrefs_ScoreRecord5", 0);
		this.itsRecord[5] = (int)PlayerPrefs.GetInt("UserPrefs_ScoreRecord6", 0);
		this.itsRecord[6] = (int)PlayerPrefs.GetInt("UserPrefs_ScoreRecord7", 0);
		// 7 means no entry was set in this session, so no row is marked as new.
		this.itsLastRecordIndex = (int)7;
		x.MakeRecordText();
		this.itsDisplayText = (string)("Welcome to " + this.itsVersionText.text);
		this.itsHelpText = (string)this.itsInfoText.text;
		this.itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, (int)1, (int)0);
	}

	public virtual  void OnGUI()
	{
		if (0 < this.itsPhase)
		{
			this.useGUILayout = (bool)false;
			UnityEngine.GUI.matrix = (Matrix4x4)this.itsGuiMatrix;
			UnityEngine.GUI.BeginGroup(new Rect((float)120, (float)20, (float)560, (float)560));
			UnityEngine.GUI.Label(new Rect((float)0, (float)0, (float)560, (float)40), (string)this.itsDisplayText, (GUIStyle)this.itsDisplayStyle);
			UnityEngine.GUI.Label(new Rect((float)0, (float)42, (float)120, (float)240), (string)this.itsRecordTextL, (GUIStyle)this.itsDisplayStyle);
			UnityEngine.GUI.Label(new Rect((float)0, (float)42, (float)120, (float)240), (string)this.itsRecordTextR, (GUIStyle)this.itsRecordStyle);
			UnityEngine.GUI.Label(new Rect((float)125, (float)42, (float)100, (float)240), (string)this.itsRecordTextU, (GUIStyle)this.itsDisplayStyle);
			UnityEngine.GUI.Label(new Rect((float)0, (float)294, (float)560, (float)260), (string)this.itsHelpText, (GUIStyle)this.itsDisplayStyle);
			UnityEngine.GUI.EndGroup();
		}
	}

	public virtual  void DisplayOn()
	{
		this.itsPhase = (int)1;
	}

	public virtual  void DisplayOff()
	{
		this.itsPhase = (int)0;
	}

	/// <summary>
	/// Stored scores are the points times 10 plus the level, so the level can be read back from the
	/// last digit and display divides by 10. A cleared run scores 500 times the points times the
	/// rate, plus the bonus squared; for example points 2 at level 2 with bonus 3 give (1000 + 9)
	/// times 10 plus 2, which is 10092.
	/// </summary>
	public virtual  void SetResult(int theLevel, float theDepth, int thePoint, int theBonus, bool theClearFlag)
	{
		MainDisplayManager x = this;
		int j = default(int);
		this.itsLastDepth = (float)theDepth;
		this.itsLastPoint = (int)thePoint;
		this.itsLastClear = (bool)theClearFlag;
		if (theClearFlag)
		{
			this.itsLastScore = (int)checked((Mathf.FloorToInt((float)((float)((float)500 * (float)thePoint) * (float)this.itsScoreRate[theLevel])) + theBonus * theBonus) * 10 + theLevel);
		}
		else
		{
			this.itsLastScore = (int)checked(Mathf.FloorToInt((float)((float)((float)theDepth * (float)thePoint) * (float)this.itsScoreRate[theLevel])) * 10 + theLevel);
		}
		this.itsLastRecordIndex = (int)7;
		// A score of 9 or less has zero displayed points, so it is never entered.
		if (9 < this.itsLastScore)
		{
			j = (int)6;
			// Bubbles the new score up from the bottom slot while it beats the entry above; ties
			// keep the older entry higher.
			for (; 0 <= j; j = checked(j - 1))
			{
				if (this.itsRecord[j] < this.itsLastScore)
				{
					this.itsRecord[checked(j + (int)1)] = (int)this.itsRecord[j];
					this.itsRecord[j] = (int)this.itsLastScore;
					this.itsLastRecordIndex = (int)j;
				}
				else
				{
					break;
				}
			}
		}
		// Settings are written only when the table changed.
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
		x.MakeRecordText();
		this.itsDisplayText = (string)(((bool)this.itsLastClear ? (string)"ゲームクリア" : (string)"ゲーム失敗") + "　得点：" + Mathf.FloorToInt((float)(this.itsLastScore / 10)).ToString("N0"));
	}

	private void MakeRecordText()
	{
		int j = default(int);
		// Rows stop at the first empty slot, and with no scores nothing is rebuilt, so earlier
		// text stays.
		if (0 < this.itsRecord[0])
		{
			this.itsRecordTextL = (string)" 【高得点記録】\n";
			this.itsRecordTextR = (string)"\n";
			this.itsRecordTextU = (string)"\n";
			j = (int)0;
			for (; j < 7; j = checked(j + (int)1))
			{
				if (0 < this.itsRecord[j])
				{
					this.itsRecordTextL = (string)(this.itsRecordTextL + ("  " + checked(j + (int)1).ToString("F0") + ":\n"));
					this.itsRecordTextR = (string)(this.itsRecordTextR + (Mathf.FloorToInt((float)(this.itsRecord[j] / 10)).ToString("N0") + "\n"));
					if (j == this.itsLastRecordIndex)
					{
						this.itsRecordTextU = (string)(this.itsRecordTextU + "<更新\n");
					}
					else
					{
						this.itsRecordTextU = (string)(this.itsRecordTextU + "\n");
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
		this.itsGuiMatrix = (Matrix4x4)theGuiMatrix;
	}

	public virtual  void Main()
	{
	}
}
