/*
 * Loops an audio clip by replaying it with PlayOneShot every itsLoopTime seconds, and each frame
 * turns the time since the current pass began into a beat number capped at itsBeatTotal.
 * GetLoopCount and GetBeatCount expose these for display, and StopBgm starts a volume fade in
 * Update that ends by destroying the GameObject. The volume is a static shared by every instance
 * and set through SetSoundVolume.
 */
using UnityEngine;

[System.Serializable]
public class BgmPlayer : MonoBehaviour
{
	public AudioClip itsAudioClip;
	public float itsStartOffset;
	public float itsLoopTime;
	public int itsBeatTotal;
	public string itsBgmTitle;


	AudioSource itsAudioSource;
	int itsLoopCount;
	int itsBgmLoopCount;
	float itsLoopStart;
	int itsBeatCount;
	float itsFadeScale;
	float itsFadeSpeed;


	// -------- --------
	public static float itsSoundVolume = 0.3f;


	// -------- --------
	public void Awake()
	{
		// 初期化
		itsLoopCount = 0;
		itsBgmLoopCount = 0;
		itsLoopStart = 0;
		itsBeatCount = 0;
		itsFadeScale = 1;
		itsFadeSpeed = 0;
	}


	// -------- --------
	public System.Collections.IEnumerator Start ()
	{
		itsAudioSource = audio;
		itsAudioSource.volume = itsSoundVolume;


		// BGM をループさせる
		while(true) {
			itsLoopCount++;
			itsLoopStart = Time.time;
			// PlayOneShot lets the previous pass's tail overlap the new one instead of cutting it
			// off.
			itsAudioSource.PlayOneShot(itsAudioClip);
			yield return new WaitForSeconds(itsLoopTime);
		}
	}


	// -------- --------
	public void Update ()
	{
		int theOldBeatCount = itsBeatCount;
		// Worked: itsLoopTime 8, itsBeatTotal 16, offset 0.5, 2.5 s into a pass gives floor(2 / 8
		// * 16) + 1 = 5; before the offset has passed the result can be 0 or below.
		itsBeatCount = Mathf.Min(Mathf.FloorToInt((Time.time - itsStartOffset - itsLoopStart) / itsLoopTime * itsBeatTotal) + 1, itsBeatTotal);

		if (itsBeatCount != theOldBeatCount) {
			// The displayed loop number lags itsLoopCount until the new pass reaches beat 1, so it
			// does not step forward during the offset.
			if (itsBgmLoopCount < itsLoopCount && 0 < itsBeatCount)
				itsBgmLoopCount = itsLoopCount;

			// Before the offset has passed, a beat below 1 maps to the end of the previous loop,
			// or to 0 on the first loop.
			if (itsBeatCount < 1)	// スタートオフセットによる補正
				itsBeatCount = ((1 < itsLoopCount)? itsBeatCount + itsBeatTotal: 0);
		}


		// フェードがある場合は適用する
		if (0 < itsFadeSpeed) {
			itsFadeScale -= itsFadeSpeed * Time.deltaTime;

			if (0 < itsFadeScale)
				itsAudioSource.volume = itsSoundVolume * itsFadeScale;
			else {
				itsAudioSource.volume = 0;
				Destroy(gameObject);
			}
		} else
			itsAudioSource.volume = itsSoundVolume;
	}


	// -------- --------
	public int GetLoopCount()
	{
		return itsBgmLoopCount;
	}


	// -------- --------
	public int GetBeatCount()
	{
		return itsBeatCount;
	}


	// -------- --------
	public void StopBgm(float theFadeTime)
	{
		// Speed is fade scale per second: with itsLoopTime 8, itsBeatTotal 16 and 32 beats, 1 /
		// (0.5 * 32) = 0.0625, a 16-second fade; the 0.02 floor caps any fade at 50 seconds.
		if (itsFadeSpeed == 0)	// フェードを一度だけ実行できる制限つき
			itsFadeSpeed = Mathf.Max(1 / (itsLoopTime / itsBeatTotal * theFadeTime), 0.02f);
	}


	// -------- --------
	public string RefBgmTitle()
	{
		return itsBgmTitle;
	}


	// -------- --------
	public static void SetSoundVolume(float theValue)
	{
		itsSoundVolume = theValue;
	}
}
