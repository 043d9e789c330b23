using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests
{
	class WoundCount : MonoBehaviour
	{
		public int itsCount;
		public void VitalWound() { itsCount++; }
	}


	[Fact]
	public void ScoreTableKeepsOrderAndTiesSkipsNineOrLessAndMarksTheNewRow()
	{
		Session s = new Session(nameof(ScoreTableKeepsOrderAndTiesSkipsNineOrLessAndMarksTheNewRow),
			"UserPrefs_ScoreRecord1=30002", "UserPrefs_ScoreRecord2=10092", "UserPrefs_ScoreRecord3=5002");
		s.Type("wait 1");
		MainDisplayManager theDisplay = Session.Find<MainDisplayManager>("MainDisplay");
		// Cleared: (500 x points 2 x rate 1 + bonus 3 squared) x 10 + level 2; a tie goes below the older row.
		theDisplay.SetResult(2, 0, 2, 3, true);
		string theScreen = s.Screen();
		Assert.Contains("ゲームクリア　得点：1,009", theScreen);
		Assert.Contains(" / 3,000 / 1,009 / 1,009 / 500\n", theScreen);
		Assert.Contains("(245,538)  /  /  / <更新\n", theScreen);
		Assert.Equal(new[] { "30002", "10092", "10092", "5002", "0" }, Enumerable.Range(1, 5).Select(i => s.Saved("UserPrefs_ScoreRecord" + i)));
		// Failed: depth x points x rate, here 20.8 x 10 x 0.2 at level 1.
		theDisplay.SetResult(1, 20.8f, 10, 0, false);
		Assert.Contains("ゲーム失敗　得点：41", s.Screen());
		Assert.Equal("411", s.Saved("UserPrefs_ScoreRecord5"));
		// A score of 9 or less is not entered, and no row is marked.
		theDisplay.SetResult(3, 5, 0, 0, false);
		Assert.DoesNotContain("<更新", s.Screen());
		Assert.Equal("0", s.Saved("UserPrefs_ScoreRecord6"));
	}


	[Fact]
	public void ButtonsInterlockCancelWhenDraggedOffAndUnlockAfterARun()
	{
		Session s = new Session(nameof(ButtonsInterlockCancelWhenDraggedOffAndUnlockAfterARun));
		// Locked out while the console warms up.
		s.Type("wait 0.2", "click HelpButton", "wait 1");
		Assert.DoesNotContain("page :", s.Screen());
		// Released off the button: no lock.
		s.Type("drag HelpButton 100", "wait 1");
		Assert.DoesNotContain("page :", s.Screen());
		// While help is locked, the start button does nothing; help unlocks itself.
		s.Type("click HelpButton", "wait 1", "click StartButton", "wait 1");
		Assert.Contains("page :", s.Screen());
		Assert.Null(GameObject.Find("GameWorld"));
		s.Type("click HelpButton", "wait 1");
		// The start button does not unlock itself; the end of its run does.
		s.Type("click StartButton", "wait 3", "press Fire", "click StartButton", "wait 20");
		Assert.Null(GameObject.Find("GameWorld"));
		s.Type("click StartButton", "wait 1");
		Assert.NotNull(GameObject.Find("GameWorld"));
	}


	[Fact]
	public void PlanesShowTheFaceOfTheirRectTurnedByQuarters()
	{
		Session s = new Session(nameof(PlanesShowTheFaceOfTheirRectTurnedByQuarters));
		s.Type("wait 1", "click HelpButton");
		Mesh theShadow = GameObject.Find("HelpButton").transform.Find("ButtonShadow").GetComponent<MeshFilter>().mesh;
		Assert.Equal((0.0703125f, 0.06640625f), (theShadow.uv[0].x, theShadow.uv[0].y));
		UnitPlaneUtil thePlane = Session.Find<UnitPlaneUtil>("InPanelLt");
		thePlane.SetUV(new Rect(0, 0, 0.5f, 0.25f), 1);
		Vector2[] theUV = thePlane.GetComponent<MeshFilter>().mesh.uv;
		Assert.Equal(new[] { (0.5f, 0f), (0.5f, 0.25f), (0f, 0.25f), (0f, 0f) }, theUV.Select(v => (v.x, v.y)));
	}


	[Fact]
	public void KnobAndSelectorMapDragToValueAndAngleAndSaveOnRelease()
	{
		Session s = new Session(nameof(KnobAndSelectorMapDragToValueAndAngleAndSaveOnRelease));
		s.Type("wait 1", "click InPanelLt", "click InPanelRt");
		// Knob: 0.01 a pixel, clamped to 0..1; from +150 to -150 degrees.
		Transform theKnob = GameObject.Find("MasterVolumeKnob").transform;
		Assert.Equal(270, theKnob.localEulerAngles.z, 2);
		s.Type("drag MasterVolumeKnob 50");
		Assert.Equal(210, theKnob.localEulerAngles.z, 2);
		Assert.Equal("1", s.Saved("UserPrefs_AudoiVolumeMaster"));
		// Turning applies at once but saves only on release.
		ConsoleKnobAction theAction = theKnob.GetComponent<ConsoleKnobAction>();
		theAction.OnMouseDown();
		Input.mousePosition.y -= 60;
		theAction.OnMouseDrag();
		Assert.Equal(0.4f, AudioListener.volume, 3);
		Assert.Equal("1", s.Saved("UserPrefs_AudoiVolumeMaster"));
		theAction.OnMouseUp();
		Assert.Equal(0.4f, float.Parse(s.Saved("UserPrefs_AudoiVolumeMaster")), 3);
		// Selector: a step each 10 pixels, rounded and clamped to 0..3; 45 - 30 degrees a step.
		Transform theSelector = GameObject.Find("GameLevelKnob").transform;
		s.Type("drag GameLevelKnob -14");
		Assert.Equal(15, theSelector.localEulerAngles.z, 2);
		Assert.Equal("1", s.Saved("UserPrefs_GameLevel"));
		s.Type("drag GameLevelKnob -100");
		Assert.Equal(45, theSelector.localEulerAngles.z, 2);
		Assert.Equal("0", s.Saved("UserPrefs_GameLevel"));
	}


	[Fact]
	public void PanelsCloseOnlyOnceLeftAndNoKnobHeldForTheHoldTime()
	{
		Session s = new Session(nameof(PanelsCloseOnlyOnceLeftAndNoKnobHeldForTheHoldTime));
		Transform theKnob = GameObject.Find("BgmVolumeKnob").transform;
		// A release off the panel leaves it closed.
		s.Type("wait 1", "drag InPanelLt 300", "wait 0.1");
		Assert.Equal(-1, theKnob.localPosition.x);
		// Open, the mouse over it keeps it open.
		s.Type("click InPanelLt", "wait 5");
		Assert.Equal(0, theKnob.localPosition.x);
		// So does a knob held, however long.
		s.Type("click BgmVolumeKnob");
		Input.isMouseHeld = true;
		s.Type("wait 5");
		Assert.Equal(0, theKnob.localPosition.x);
		Input.isMouseHeld = false;
		s.Type("wait 1.5");
		Assert.Equal(0, theKnob.localPosition.x);
		s.Type("wait 1");
		Assert.Equal(-1, theKnob.localPosition.x);
		// The right panel's knob goes back to x 1.
		s.Type("click InPanelRt", "mouse 400 300", "wait 2.5");
		Assert.Equal(1, GameObject.Find("GameLevelKnob").transform.localPosition.x);
	}


	[Fact]
	public void ShaftAndWorldIgnoreCallsOutOfOrder()
	{
		Session s = new Session(nameof(ShaftAndWorldIgnoreCallsOutOfOrder));
		s.Type("wait 1");
		GameShaftController theShaft = Session.Find<GameShaftController>("GameShaft");
		theShaft.StartGame(null);
		theShaft.AbortGame();
		s.Type("wait 1");
		Assert.Equal(0, GameObject.Find("ShaftAnchor").transform.position.y);
		Assert.Equal("", s.Type("wait 1"));
		// In the prologue: a failure, a second music start and an epilogue's end are all ignored.
		s.Type("click StartButton", "wait 1");
		GameWorldController theWorld = Session.Find<GameWorldController>("GameWorld");
		theWorld.GameFailed();
		theWorld.PrologueTiming(1);
		theWorld.EpilogueTiming(2);
		Assert.Contains("ゲームクリア", s.Type("wait 60"));
		Assert.Null(GameObject.Find("BgmPlayer"));
	}


	[Fact]
	public void BeatsOfEveryLoopAfterTheFirstRunFromOneToTheTotalWithoutZero()
	{
		new Session(nameof(BeatsOfEveryLoopAfterTheFirstRunFromOneToTheTotalWithoutZero));
		BgmPlayer thePlayer = ((GameObject)Object.Instantiate(Session.Find<BgmButtonAction>("BgmButton").itsBgmPlayer)).GetComponent<BgmPlayer>();
		List<int> theBeats = new List<int>();
		for (int i = 0; i < 60 * 8; i++) {
			Engine.Frame();
			if (1 < thePlayer.GetLoopCount() && (theBeats.Count == 0 || theBeats[^1] != thePlayer.GetBeatCount()))
				theBeats.Add(thePlayer.GetBeatCount());
		}
		Assert.True(40 < theBeats.Count);
		Assert.Equal(theBeats.Select((b, i) => i % 16 + 1), theBeats);
	}


	[Fact]
	public void LevelSetsVitalityAndScoreRateAndAWoundComesOnce()
	{
		Session s = new Session(nameof(LevelSetsVitalityAndScoreRateAndAWoundComesOnce));
		s.Type("wait 1");
		GameObject thePrefab = Session.Find<EnemyMother>("GameShaft").itsSequence[0];
		float[] theVitality = { 5, 10, 20, 40 };
		string[] theScore = { "10", "100", "500", "2,500" };
		for (int i = 0; i < 4; i++) {
			EnemyVital.SetGameLevel(i);
			Assert.Equal(theVitality[i], ((GameObject)Object.Instantiate(thePrefab)).GetComponent<EnemyVital>().itsVitality);
			Session.Find<MainDisplayManager>("MainDisplay").SetResult(i, 0, 1, 0, true);
			Assert.Contains("得点：" + theScore[i] + "\n", s.Screen());
		}
		EnemyVital theEnemy = ((GameObject)Object.Instantiate(thePrefab)).GetComponent<EnemyVital>();
		WoundCount theCount = theEnemy.gameObject.AddComponent<WoundCount>();
		theEnemy.HitDamage(39);
		Assert.Equal(0, theCount.itsCount);
		theEnemy.HitDamage(1);
		theEnemy.HitDamage(1);
		Assert.Equal(1, theCount.itsCount);
	}
}
