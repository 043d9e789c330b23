/*
 * Drives the game through Session with typed commands (waits, clicks, drags, key presses, screen
 * sizes) and checks the screen text that Type returns, the preferences that Saved reads back and
 * the objects the engine holds. Each test opens a new Session named after itself, some with
 * key=value preference lines already stored. A saved score record holds the score times ten plus
 * the level.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The ten jobs, each typed as a user would.</summary>
public class JobTests
{
	[Fact]
	public void StartUpWarmsUpThenShowsWelcomeInfoAndSavedScores()
	{
		// 10092 is 1,009 points at level 2, which is the figure the score table prints.
		Session s = new Session(nameof(StartUpWarmsUpThenShowsWelcomeInfoAndSavedScores), "UserPrefs_ScoreRecord1=10092");
		// Half a second in, the console is still warming up, so the welcome appears only within
		// the next half-second.
		Assert.DoesNotContain("Welcome", s.Type("wait 0.5"));
		string theScreen = s.Type("wait 0.5");
		Assert.Contains("(120,580) Welcome to Version 1.0", theScreen);
		Assert.Contains("スタートボタンでゲームを始めます。", theScreen);
		Assert.Contains("【高得点記録】 /   1:", theScreen);
		Assert.Contains(" / 1,009", theScreen);
	}


	[Fact]
	public void HelpPagesTurnAndCloseBackToTheConsole()
	{
		Session s = new Session(nameof(HelpPagesTurnAndCloseBackToTheConsole));
		s.Type("wait 1");
		// A lock undone by the very next click still hands the console back.
		Assert.Contains("Welcome to", s.Type("click HelpButton", "click HelpButton", "wait 2"));
		string thePage = s.Type("click HelpButton", "wait 1");
		Assert.Contains("【遊び方】", thePage);
		Assert.Contains("1 / 2", thePage);
		// Takes the two numbers of the first "[button x y]" entry on the page and clicks there,
		// which turns to page two.
		string theNext = Regex.Match(thePage, @"\[button (\d+ \d+)\]").Groups[1].Value;
		thePage = s.Type("click " + theNext);
		Assert.Contains("【操作】", thePage);
		Assert.Contains("2 / 2", thePage);
		Assert.Contains("Welcome to", s.Type("click HelpButton", "wait 1"));
	}


	[Fact]
	public void MasterVolumeIsLoadedTurnedAndSavedOnRelease()
	{
		Session s = new Session(nameof(MasterVolumeIsLoadedTurnedAndSavedOnRelease), "UserPrefs_AudoiVolumeMaster=0.4");
		s.Type("wait 1");
		Assert.Equal(0.4f, AudioListener.volume);
		// The left panel opens first; 30 pixels at 0.01 a pixel raise 0.4 to 0.7.
		s.Type("click InPanelLt", "drag MasterVolumeKnob 30");
		Assert.Equal(0.7f, AudioListener.volume, 3);
		Assert.Equal(0.7f, float.Parse(s.Saved("UserPrefs_AudoiVolumeMaster")), 3);
		s.Type("wait 3");
		// With no knob held and the mouse away for the hold time, the panel closes and its knob
		// goes back to x -1.
		Assert.Equal(-1, GameObject.Find("MasterVolumeKnob").transform.localPosition.x);
	}


	[Fact]
	public void MusicVolumeTurnsThePlayingMusicAndIsSaved()
	{
		Session s = new Session(nameof(MusicVolumeTurnsThePlayingMusicAndIsSaved));
		// The jukebox is revealed and started so that BgmPlayer exists; -10 pixels lower its
		// volume by 0.1 to 0.2.
		s.Type("wait 1", "keys 3 6", "wait 1", "click BgmButton", "wait 2", "click InPanelLt", "drag BgmVolumeKnob -10", "wait 0.1");
		Assert.Equal(0.2f, Session.Find<AudioSource>("BgmPlayer").volume, 3);
		Assert.Equal(0.2f, float.Parse(s.Saved("UserPrefs_AudoiVolumeBgm")), 3);
	}


	[Fact]
	public void GameLevelIsSavedAndTheNextRunPlaysAtIt()
	{
		Session s = new Session(nameof(GameLevelIsSavedAndTheNextRunPlaysAtIt));
		// From the default level 2, 10 pixels make one selector step, so level 3 is saved.
		s.Type("wait 1", "click InPanelRt", "drag GameLevelKnob 10");
		Assert.Equal("3", s.Saved("UserPrefs_GameLevel"));
		// One point is worth 2,500 at level 3 and 500 at level 2, so the run that scores 140,000
		// at level 2 scores 700,000 here.
		Assert.Contains("ゲームクリア　得点：700,000", s.Type("wait 3", "click StartButton", "wait 60"));
		// An enemy made now, as the shaft makes them, has the vitality of level 3.
		GameObject theEnemy = (GameObject)Object.Instantiate(Session.Find<EnemyMother>("GameShaft").itsSequence[0]);
		Assert.Equal(40, theEnemy.GetComponent<EnemyVital>().itsVitality);
	}


	[Fact]
	public void JukeboxAppearsWithKeys3And6PlaysAndFadesOut()
	{
		Session s = new Session(nameof(JukeboxAppearsWithKeys3And6PlaysAndFadesOut));
		s.Type("wait 1");
		// Before keys 3 and 6 are held, the jukebox button stays hidden and the click returns
		// nothing.
		Assert.Equal("", s.Type("click BgmButton"));
		s.Type("keys 3 6", "wait 1.05", "keys");
		// A lock undone by the very next click still plays, fades and hands the console back.
		Assert.Contains("Welcome to", s.Type("click BgmButton", "click BgmButton", "wait 7"));
		string theScreen = s.Type("click BgmButton", "wait 2");
		Assert.Contains("縦穴のビート", theScreen);
		Assert.Matches(@"\) 1\.0\d\d\n", theScreen);
		// A click during play starts the fade: the console stays covered for three seconds, then
		// the welcome returns and BgmPlayer is gone.
		Assert.DoesNotContain("Welcome", s.Type("click BgmButton", "wait 3"));
		Assert.Contains("Welcome to", s.Type("wait 3"));
		Assert.Null(GameObject.Find("BgmPlayer"));
	}


	[Fact]
	public void ClearedRunScoresAndEntersTheTable()
	{
		Session s = new Session(nameof(ClearedRunScoresAndEntersTheTable), "UserPrefs_ScoreRecord1=20002");
		string thePlay = s.Type("wait 1", "click StartButton", "wait 10");
		Assert.Matches(@"深度：1\d\.\d", thePlay);
		Assert.Matches(@"得点：[1-9]\d", thePlay);
		string theEnd = s.Type("wait 50");
		Assert.Contains("ゲームクリア　得点：140,000", theEnd);
		Assert.Contains(" / 140,000 / 2,000", theEnd);
		// 140,000 at level 2 is stored as 1400002, and the old record moves down to row 2.
		Assert.Equal("1400002", s.Saved("UserPrefs_ScoreRecord1"));
		Assert.Equal("20002", s.Saved("UserPrefs_ScoreRecord2"));
	}


	[Fact]
	public void FailedRunWhenAnEnemyReachesThePlayer()
	{
		Session s = new Session(nameof(FailedRunWhenAnEnemyReachesThePlayer));
		s.Type("wait 1", "click StartButton", "wait 3", "press Fire");
		string theRun = s.Type(Enumerable.Repeat("wait 0.5", 30).ToArray());
		Assert.Contains("(120,580) ゲーム失敗\n", theRun);
		Assert.Contains("ゲーム失敗　得点：208", theRun);
		Assert.Null(GameObject.Find("BgmPlayer"));
		// 208 points at level 2 are stored as 2082.
		Assert.Equal("2082", s.Saved("UserPrefs_ScoreRecord1"));
	}


	[Fact]
	public void QuitCoversTheScreenAndEnds()
	{
		Session s = new Session(nameof(QuitCoversTheScreenAndEnds));
		s.Type("wait 1", "click QuitButton");
		Assert.Null(GameObject.Find("GrayScreen"));
		Assert.Contains("the game has quit", s.Type("wait 2"));
		Assert.NotNull(GameObject.Find("GrayScreen"));
		// Once the game has quit, Command returns false, so the host takes no more input.
		Assert.False(s.itsHost.Command("wait 1"));
	}


	[Fact]
	public void ResizeLaysTheDisplaysOutForTheNewScreen()
	{
		Session s = new Session(nameof(ResizeLaysTheDisplaysOutForTheNewScreen));
		s.Type("wait 1");
		// Doubling both screen sides doubles the welcome label's place, from (120,580) to
		// (240,1160).
		Assert.Contains("(240,1160) Welcome to", s.Type("screen 1600 1200"));
		Assert.Contains("[button 864 72]", s.Type("click HelpButton", "wait 1"));
		Assert.Contains("(220,580) 【遊び方】", s.Type("screen 1000 600"));
	}
}
