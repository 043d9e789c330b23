/*
 * Enemy whose life depends on a static flag: ShaftStarted and ShaftStopped switch it for every
 * instance, and while it is off each enemy destroys itself on its next Update. VitalWound arms a
 * 0.3 s timer, after which the enemy spawns its explosion if below y 1, passes itsPoint to the
 * shared PlayerDisplayManager and is destroyed; above y 3.5 it goes without scoring.
 */
using UnityEngine;

[System.Serializable]
public class EnemyAction : MonoBehaviour
{
	public GameObject itsExplosion;
	public int itsPoint;

	// 統計情報取得用
	public static int itsCountStat;
	public static int itsPointStat;
	static PlayerDisplayManager itsPlayerDisplay;
	static bool isShaftMoving;


	Transform itsTransform;
	float itsExplosionTime;


	// -------- --------
	public void Awake()
	{
		itsTransform = transform;
		// An hour ahead stands for not yet wounded, so an unwounded enemy does not explode on the
		// timer during normal play.
		itsExplosionTime = Time.time + 3600;

		// 統計情報取得用
		itsCountStat += 1;
		itsPointStat += itsPoint;
	}


	// -------- --------
	public void Start()
	{
		// The display reference is static, so the lookup runs only while it is still unset.
		if (! itsPlayerDisplay)
			itsPlayerDisplay = (PlayerDisplayManager)GameObject.Find("PlayerDisplay").GetComponent(typeof(PlayerDisplayManager));
	}


	// -------- --------
	public void Update()
	{
		if (isShaftMoving) {
			if (itsExplosionTime < Time.time) {

				if (itsExplosion)
					if (itsTransform.position.y < 1)
						Instantiate(itsExplosion, itsTransform.position, itsTransform.rotation);

				itsPlayerDisplay.EnemyInfo(itsPoint, 0);

				Destroy(gameObject);

			} else if (3.5f < itsTransform.position.y) {

				Destroy(gameObject);

			}
		} else
			Destroy(gameObject);
	}


	// -------- --------
	public void VitalWound()
	{
		itsExplosionTime = Time.time + 0.3f;
	}


	// -------- --------
	public static void ShaftStarted()
	{
		isShaftMoving = true;
	}


	// -------- --------
	public static void ShaftStopped()
	{
		isShaftMoving = false;
	}
}
