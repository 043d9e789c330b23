/*
 * Whenever any trigger is entered, this starts the PlayerCrash coroutine on the
 * GamePlayerController found on this object's root.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerCrashDetector : MonoBehaviour
{
	public virtual  void OnTriggerEnter()
	{
		GamePlayerController thePlayer = (GamePlayerController)this.transform.root.GetComponent(typeof(GamePlayerController));
		thePlayer.StartCoroutine_Auto(thePlayer.PlayerCrash());
	}

	public virtual  void Main()
	{
	}
}
