/*
 * Runs one play session as a phase counter. Start finds the scene's player, shaft, cameras and
 * display, applies the saved game level, starts the prologue, then waits for phase 7 and destroys
 * its own object. The prologue, game and epilogue objects call back PrologueTiming, GameTiming and
 * EpilogueTiming, and each call moves the phase on only from the phase it expects. Once the music
 * player exists, Update relays every change in its beat count, with the loop count, to the player
 * and shaft controllers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameWorldController : MonoBehaviour
{
	public GameObject itsBgmPlayer;
	/// <summary>
	/// These are static, so every instance shares them. Start fills any that are unset, or that
	/// refer to a destroyed object, because Unity objects test false once destroyed.
	/// </summary>
	public static GameObject itsGamePlayer;
	public static GameObject itsGameShaft;
	public static GameObject itsPrologueCamera;
	public static GameObject itsEpilogueCamera;
	public static GameObject itsPlayerDisplay;
	private GameObject itsBgmPlayerInstance;
	private BgmPlayer itsBgmPlayerScript;
	private GamePlayerController itsGamePlayerController;
	private GameShaftController itsGameShaftController;
	private PrologueCameraMotor itsPrologueCameraMotor;
	private EpilogueCameraMotor itsEpilogueCameraMotor;
	private PlayerDisplayManager itsPlayerDisplayManager;
	/// <summary>
	/// Start sets this to 1 once the prologue is launched. It becomes 2 once the music exists, 3
	/// during play, 4 and then 5 after play stops, 6 and 7 on epilogue signals, and 9 after
	/// GameFailed.
	/// </summary>
	private int itsPhase;
	private int itsLoopCount;
	private int itsBeatCount;

	public virtual  void Awake()
	{
		this.itsPhase = 0;
		this.itsLoopCount = 0;
		this.itsBeatCount = 0;
	}

	public virtual  IEnumerator Start()
	{
		if (!GameWorldController.itsGamePlayer)
		{
			GameWorldController.itsGamePlayer = GameObject.Find("GamePlayer");
		}
		if (!GameWorldController.itsGameShaft)
		{
			GameWorldController.itsGameShaft = GameObject.Find("GameShaft");
		}
		if (!GameWorldController.itsPrologueCamera)
		{
			GameWorldController.itsPrologueCamera = GameObject.Find("PrologueCamera");
		}
		if (!GameWorldController.itsEpilogueCamera)
		{
			GameWorldController.itsEpilogueCamera = GameObject.Find("EpilogueCamera");
		}
		if (!GameWorldController.itsPlayerDisplay)
		{
			GameWorldController.itsPlayerDisplay = GameObject.Find("PlayerDisplay");
		}
		this.itsGamePlayerController = (GamePlayerController)GameWorldController.itsGamePlayer.GetComponent(typeof(GamePlayerController));
		this.itsGameShaftController = (GameShaftController)GameWorldController.itsGameShaft.GetComponent(typeof(GameShaftController));
		this.itsPrologueCameraMotor = (PrologueCameraMotor)GameWorldController.itsPrologueCamera.GetComponent(typeof(PrologueCameraMotor));
		this.itsEpilogueCameraMotor = (EpilogueCameraMotor)GameWorldController.itsEpilogueCamera.GetComponent(typeof(EpilogueCameraMotor));
		this.itsPlayerDisplayManager = (PlayerDisplayManager)GameWorldController.itsPlayerDisplay.GetComponent(typeof(PlayerDisplayManager));
		// The saved level defaults to 2 when none is stored, and the same value goes to both the
		// enemies and the display.
		int theGameLevel = PlayerPrefs.GetInt("UserPrefs_GameLevel", 2);
		EnemyVital.SetGameLevel(theGameLevel);
		this.itsPlayerDisplayManager.SetGameLevel(theGameLevel);
		this.itsPrologueCameraMotor.StartCoroutine_Auto(this.itsPrologueCameraMotor.StartPrologue(this));
		this.itsPhase = 1;
		yield return new WaitForSeconds(5);
		// Phase 9 from GameFailed also passes both loops, so a failed run reaches the Destroy too,
		// after the 5-second wait.
		while (this.itsPhase < 6)
		{
			yield return new WaitForSeconds(1);
		}
		while (this.itsPhase < 7)
		{
			yield return null;
		}
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual  void Update()
	{
		if (this.itsBgmPlayerInstance)
		{
			int theBeatCount = this.itsBgmPlayerScript.GetBeatCount();
			// A beat is forwarded only when it changes, so each beat reaches the controllers once,
			// however many frames it lasts.
			if (theBeatCount != this.itsBeatCount)
			{
				this.itsBeatCount = theBeatCount;
				this.itsLoopCount = this.itsBgmPlayerScript.GetLoopCount();
				this.itsGamePlayerController.GameHeltz(this.itsLoopCount, this.itsBeatCount);
				this.itsGameShaftController.GameHeltz(this.itsLoopCount, this.itsBeatCount);
			}
		}
	}

	public virtual  void PrologueTiming(int theTag)
	{
		// Tag 1 in phase 1 creates the music player and readies both controllers. Any other tag in
		// phase 2 starts play. Calls in any other phase do nothing.
		if (theTag == 1)
		{
			if (this.itsPhase == 1)
			{
				this.itsBgmPlayerInstance = (GameObject)UnityEngine.Object.Instantiate(this.itsBgmPlayer);
				this.itsBgmPlayerScript = (BgmPlayer)this.itsBgmPlayerInstance.GetComponent(typeof(BgmPlayer));
				this.itsGamePlayerController.ReadyGame();
				this.itsGameShaftController.ReadyGame();
				this.itsPhase = 2;
			}
		}
		else if (this.itsPhase == 2)
		{
			this.itsGamePlayerController.StartGame(this);
			this.itsGameShaftController.StartGame(this);
			this.itsPhase = 3;
		}
	}

	public virtual  void GameTiming(int theTag, float theDepth)
	{
		// Tag 1 during play stops the player and the music. Any other tag after that starts the
		// epilogue with the depth reached. Calls that arrive out of phase are ignored.
		if (theTag == 1)
		{
			if (this.itsPhase == 3)
			{
				this.itsGamePlayerController.StartCoroutine_Auto(this.itsGamePlayerController.StopGame());
				this.itsBgmPlayerScript.StopBgm(16);
				this.itsPhase = 4;
			}
		}
		else if (this.itsPhase == 4)
		{
			this.itsEpilogueCameraMotor.StartCoroutine_Auto(this.itsEpilogueCameraMotor.StartEpilogue(this, theDepth));
			this.itsPhase = 5;
		}
	}

	public virtual  void EpilogueTiming(int theTag)
	{
		if (theTag == 1)
		{
			if (this.itsPhase == 5)
			{
				this.itsPhase = 6;
			}
		}
		else if (this.itsPhase == 6)
		{
			this.itsPhase = 7;
		}
	}

	public virtual  void GameFailed()
	{
		// Only a failure during play counts. Phase 9 then blocks later GameTiming calls, which
		// need phase 3 or 4.
		if (this.itsPhase == 3)
		{
			this.itsGameShaftController.AbortGame();
			this.itsBgmPlayerScript.StopBgm(0);
			this.itsPhase = 9;
		}
	}

	public virtual  void Main()
	{
	}

	static GameWorldController()
	{
		GameWorldController.itsGamePlayer = null;
		GameWorldController.itsGameShaft = null;
		GameWorldController.itsPrologueCamera = null;
		GameWorldController.itsEpilogueCamera = null;
		GameWorldController.itsPlayerDisplay = null;
	}
}
