/*
 * Builds the whole scene in code, starting from an emptied engine. Prefabs are made as asset
 * roots, so no script on them runs; they are wired into the fields of live scripts, which copy
 * them later. The live objects go in two places: the console and its camera at y 50, and the
 * player, shaft and prologue camera at the origin. Scripts find some objects by name or by their
 * place in the hierarchy, so those names and parents must stay as they are.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part of the Unity scene file: every object, name, component and field value that the
/// scripts look up, built in code. The console sits at y 50 above the game, which runs at the origin
/// down the shaft. Prefabs are marked as assets.
/// </summary>
public static class Scene
{
	/// <summary>Ends any scene that runs and builds a new one, ready for its first frame.</summary>
	public static void Build()
	{
		// Kills every object and clears routines, contacts and input; without it, objects from an
		// earlier Build would stay in the engine's object list alongside the new ones.
		Engine.Reset();

		// Prefabs
		GameObject theExplosion = Asset("Explosion");
		theExplosion.AddComponent<ExplosionAction>();
		// Size 1, 10 points and vitality 20. Each copy's EnemyVital.Awake scales the vitality by
		// the rate for the game level, e.g. level 3 picks 2 and gives 40, while the prefab itself
		// keeps 20.
		GameObject theEnemy = Enemy("Enemy", theExplosion, 1, 10, 20);
		GameObject theBoss = Enemy("Boss", theExplosion, 2, 100, 200);
		// A child of the boss prefab, so every boss copy carries one; y 1.01 puts it just above
		// the boss's 2-unit box, whose top is at 1.
		GameObject theEye = Make("BossEye", theBoss, 0, 1.01f, 0);
		Plane(theEye);
		theEye.AddComponent<EnemyBossEyeAction>();

		GameObject theBgm = Asset("BgmPlayer");
		theBgm.AddComponent<AudioSource>();
		BgmPlayer thePlayer = theBgm.AddComponent<BgmPlayer>();
		thePlayer.itsAudioClip = new AudioClip();
		thePlayer.itsStartOffset = 0.05f;
		thePlayer.itsLoopTime = 2;
		thePlayer.itsBeatTotal = 16;
		thePlayer.itsBgmTitle = "縦穴のビート";
		GameObject theWorld = Asset("GameWorld");
		// The world prefab keeps the music prefab; the start button copies the world prefab.
		theWorld.AddComponent<GameWorldController>().itsBgmPlayer = theBgm;

		// The console
		GameObject theConsole = Make("Console", null, 0, 50, 0);
		// The buttons reach this controller through transform.root, so the console must stay a
		// root object.
		theConsole.AddComponent<GameConsoleController>();
		theConsole.AddComponent<ScreenManager>();
		theConsole.AddComponent<AudioSource>();
		MainDisplayManager theMainDisplay = Make("MainDisplay", theConsole, 0, 0, 0).AddComponent<MainDisplayManager>();
		theMainDisplay.itsVersionText = Text("version.txt");
		theMainDisplay.itsInfoText = Text("info.txt");
		// PlayerDisplayManager.Start looks for a sibling named MainDisplay, so both must stay
		// under Console.
		Make("PlayerDisplay", theConsole, 0, 0, 0).AddComponent<PlayerDisplayManager>();
		Make("BlackScreen", theConsole, 0, 0, 0.3f);
		Make("GrayScreen", theConsole, 0, 0, -0.5f);
		GameObject theNoize = Make("NoizeScreen", theConsole, 0, 0, 0.35f);
		theNoize.AddComponent<Renderer>();
		Plane(theNoize);
		theNoize.AddComponent<NoizeScreenAction>();
		// The jukebox button spans z 0.8 to 1.2, behind this plate's 0.4 to 0.6, so a ray from the
		// camera hits the plate first; the other buttons, at z -0.2 to 0.2, stay in front.
		Box(Make("FacePlate", theConsole, 0, 0, 0.5f), 8, 6, 0.2f);

		// The buttons, in a column on the right; the jukebox button waits behind the face plate.
		Button(theConsole, "StartButton", 2.2f, 0, false).AddComponent<StartButtonAction>().itsGameWorld = theWorld;
		// The file paths are sorted as strings, so help10.txt would come before help2.txt.
		Button(theConsole, "HelpButton", 1.4f, 0, true).AddComponent<HelpButtonAction>().itsHelpText =
			Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), "help*.txt").OrderBy(f => f).Select(f => Text(Path.GetFileName(f))).ToArray();
		// Start and Quit don't unlock themselves; the start button calls UnlockButton once the
		// game world is gone.
		Button(theConsole, "BgmButton", 0.6f, 1, true).AddComponent<BgmButtonAction>().itsBgmPlayer = theBgm;
		Button(theConsole, "QuitButton", -0.2f, 0, false).AddComponent<QuitButtonAction>();

		// The side panels; a closed panel's knobs lie off the screen.
		GameObject thePanelLt = Make("PanelLt", theConsole, -3.4f, 0, 0);
		Panel(thePanelLt, "InPanelLt", -1.6f).AddComponent<ConsoleInPanelLtAction>().itsHoldTime = 2;
		// The camera's half width is 3 × 800 / 600 = 4, and this knob sits at -3.4 - 1 = -4.4,
		// past the left edge.
		Knob(thePanelLt, "MasterVolumeKnob", -1, 1.6f).AddComponent<MasterVolumeAction>();
		Knob(thePanelLt, "BgmVolumeKnob", -1, 0.6f).AddComponent<BgmVolumeAction>();
		GameObject thePanelRt = Make("PanelRt", theConsole, 3.4f, 0, 0);
		Panel(thePanelRt, "InPanelRt", -1.3f).AddComponent<ConsoleInPanelRtAction>().itsHoldTime = 2;
		GameObject theLevelKnob = Make("GameLevelKnob", thePanelRt, 1, -2.4f, 0);
		Box(theLevelKnob, 0.6f, 0.6f, 0.4f);
		theLevelKnob.AddComponent<AudioSource>();
		theLevelKnob.AddComponent<ConsoleSelectorAction>();
		theLevelKnob.AddComponent<GameLevelSelectAction>();

		GameObject theConsoleCamera = Make("ConsoleCamera", null, 0, 50, -10);
		theConsoleCamera.tag = "MainCamera";
		Camera theCamera = theConsoleCamera.AddComponent<Camera>();
		theCamera.orthographic = true;
		// Six units fill 600 pixels, so the host sees StartButton's centre at x (3.4 × 600 / 800 /
		// 3 + 1) × 400 = 740 and y (2.2 / 3 + 1) × 300 = 520.
		theCamera.orthographicSize = 3;

		// The player: a turret looking down the shaft with four guns around its axis.
		GameObject theGamePlayer = Make("GamePlayer", null, 0, 0, 0);
		theGamePlayer.AddComponent<GamePlayerController>();
		GameObject theTurret = Make("PlayerTurret", theGamePlayer, 0, 0, 0);
		Make("PlayerCamera", theTurret, 0, 0, 0).AddComponent<Camera>();
		// The guns lie 0.49 from the axis, inside the body's box, whose half size is 0.6; a ray
		// that starts inside a box passes over it, so their shots skip the player.
		float[,] theGunPoint = { { 0.49f, 0 }, { 0, -0.49f }, { -0.49f, 0 }, { 0, 0.49f } };
		for (int i = 0; i < 4; i++) {
			GameObject theGun = Make("PlayerGun" + i, theTurret, theGunPoint[i, 0], theGunPoint[i, 1], 0);
			theGun.AddComponent<ParticleEmitter>();
			theGun.AddComponent<ParticleDamage>().itsDamage = 1;
		}
		GameObject theBody = Make("PlayerBody", theGamePlayer, 0, 0, 0);
		// Only trigger boxes hear OnTriggerEnter, so the crash detector learns of each box that
		// begins to overlap the body.
		Box(theBody, 1.2f, 1.2f, 1.2f).isTrigger = true;
		theBody.AddComponent<PlayerCrashDetector>();

		// The shaft
		GameObject theShaft = Make("GameShaft", null, 0, 0, 0);
		theShaft.AddComponent<GameShaftController>();
		// EnemyMother.Start finds ShaftAnchor among this object's children, so the anchor must
		// stay here under that name.
		EnemyMother theMother = theShaft.AddComponent<EnemyMother>();
		theMother.itsBossDepth = 50;
		theMother.itsBoss = theBoss;
		// Eight steps with only the first filled: an enemy on steps 0, 8, 16 and so on, and
		// nothing on the others.
		theMother.itsSequence = new GameObject[8];
		theMother.itsSequence[0] = theEnemy;
		// With boss depth 50, the boss spawns once the depth passes 50 - 20 = 30.
		theMother.itsSpawnPoint = new Vector3(0, -20, 0);
		Make("ShaftWall", theShaft, 0, 0, 0);
		Make("ShaftAnchor", theShaft, 0, 0, 0);
		GameObject theGoal = Make("ShaftGoal", theShaft, 0, -10, 3);
		theGoal.AddComponent<Renderer>();
		GoalPointAction theGoalPoint = theGoal.AddComponent<GoalPointAction>();
		theGoalPoint.itsEmissionOn = 255;
		theGoalPoint.itsEmissionOff = 55;
		GameObject theEpilogue = Make("EpilogueCamera", theShaft, 0, 0, 0);
		theEpilogue.transform.localEulerAngles = new Vector3(90, 0, 0);
		theEpilogue.AddComponent<Camera>();
		theEpilogue.AddComponent<EpilogueCameraMotor>();

		GameObject thePrologue = Make("PrologueCamera", null, 0, 8, -8);
		thePrologue.transform.localEulerAngles = new Vector3(45, 0, 0);
		thePrologue.AddComponent<Camera>();
		// PrologueCameraMotor.Awake records this pose and restores it after the flight; over 2 s
		// it moves toward the player at the origin at (0, -4, 4) a second.
		thePrologue.AddComponent<PrologueCameraMotor>().itsApproachTime = 2;
	}


	static GameObject Make(string theName, GameObject theParent, float x, float y, float z)
	{
		GameObject theObject = new GameObject(theName);
		// The parent is set before the local position, so x, y and z count from the parent.
		if (theParent != null)
			theObject.transform.parent = theParent.transform;
		theObject.transform.localPosition = new Vector3(x, y, z);
		return theObject;
	}

	static GameObject Asset(string theName)
	{
		GameObject theObject = Make(theName, null, 0, 0, 0);
		// IsLive checks the root's flag, so the prefab and all its children take no frames,
		// triggers or raycasts. Clone doesn't copy the flag, so copies are live.
		theObject.isAsset = true;
		return theObject;
	}

	static BoxCollider Box(GameObject theObject, float theWidth, float theHeight, float theDepth)
	{
		BoxCollider theBox = theObject.AddComponent<BoxCollider>();
		// The full extents, centred on the object.
		theBox.size = new Vector3(theWidth, theHeight, theDepth);
		return theBox;
	}

	static void Plane(GameObject theObject)
	{
		theObject.AddComponent<MeshFilter>();
		// UnitPlaneUtil.Awake sets its mesh through the MeshFilter on the same object.
		theObject.AddComponent<UnitPlaneUtil>();
	}

	/// <summary>
	/// Files are read from Resources beside the program, with trailing white space removed.
	/// </summary>
	static TextAsset Text(string theName) => new TextAsset { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", theName)).TrimEnd() };

	static GameObject Enemy(string theName, GameObject theExplosion, float theSize, int thePoint, float theVitality)
	{
		GameObject theObject = Asset(theName);
		Box(theObject, theSize, theSize, theSize);
		EnemyAction theAction = theObject.AddComponent<EnemyAction>();
		theAction.itsExplosion = theExplosion;
		theAction.itsPoint = thePoint;
		EnemyVital theVital = theObject.AddComponent<EnemyVital>();
		theVital.itsVitality = theVitality;
		theVital.itsVitalityRate = new float[] { 0.25f, 0.5f, 1, 2 };
		return theObject;
	}

	static GameObject Button(GameObject theConsole, string theName, float y, float z, bool isSelfUnlock)
	{
		GameObject theButton = Make(theName, theConsole, 3.4f, y, z);
		Box(theButton, 0.6f, 0.6f, 0.4f);
		theButton.AddComponent<AudioSource>();
		ConsoleButtonAction theAction = theButton.AddComponent<ConsoleButtonAction>();
		theAction.itsSoundVolume = 0.5f;
		theAction.isSelfLock = true;
		theAction.isSelfUnlock = isSelfUnlock;
		// The shadow has no box, so it never stops a click.
		Plane(Make("ButtonShadow", theButton, 0, 0, 0.25f));
		return theButton;
	}

	static GameObject Panel(GameObject theGroup, string theName, float y)
	{
		GameObject thePanel = Make(theName, theGroup, 0, y, 0);
		Box(thePanel, 0.8f, 1.2f, 0.4f);
		thePanel.AddComponent<Renderer>();
		Plane(thePanel);
		thePanel.AddComponent<AudioSource>();
		return thePanel;
	}

	static GameObject Knob(GameObject theGroup, string theName, float x, float y)
	{
		GameObject theKnob = Make(theName, theGroup, x, y, 0);
		Box(theKnob, 0.6f, 0.6f, 0.4f);
		theKnob.AddComponent<ConsoleKnobAction>();
		return theKnob;
	}
}
