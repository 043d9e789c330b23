/*
 * Sets the material's red emission to an "off" level taken from a 0–255 inspector value.
 * GoalAnthem ramps it up to the "on" level, holds it there for five seconds, then drops it
 * straight back to off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GoalPointAction : MonoBehaviour
{
	public int itsEmissionOn;
	public int itsEmissionOff;
	private Material itsMaterial;
	private float itsEmissionOnF;
	private float itsEmissionOffF;
	private float itsEmissionShift;
	private float itsEmissionlevel;

	public virtual  void Awake()
	{
		this.itsMaterial = this.renderer.material;
		this.itsEmissionOnF = this.itsEmissionOn / 255f;
		this.itsEmissionOffF = this.itsEmissionOff / 255f;
		// This rate per second covers the on–off gap in 0.2 s. For example, on 255 and off 51 give
		// levels 1.0 and 0.2, a rate of 4/s, and 0.8 / 4 = 0.2 s.
		this.itsEmissionShift = (this.itsEmissionOnF - this.itsEmissionOffF) * 5;
		this.itsEmissionlevel = this.itsEmissionOffF;
		this.itsMaterial.SetColor("_Emission", new Color(this.itsEmissionlevel, 0, 0));
	}

	public virtual  IEnumerator GoalAnthem()
	{
		while (true)
		{
			this.itsEmissionlevel = this.itsEmissionlevel + this.itsEmissionShift * UnityEngine.Time.deltaTime;
			// The last step is clamped to exactly the on level, and then the ramp loop ends.
			if (!(this.itsEmissionlevel >= this.itsEmissionOnF))
			{
				this.itsMaterial.SetColor("_Emission", new Color(this.itsEmissionlevel, 0, 0));
			}
			else
			{
				this.itsEmissionlevel = this.itsEmissionOnF;
				this.itsMaterial.SetColor("_Emission", new Color(this.itsEmissionlevel, 0, 0));
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds(5);
		this.itsEmissionlevel = this.itsEmissionOffF;
		this.itsMaterial.SetColor("_Emission", new Color(this.itsEmissionlevel, 0, 0));
	}

	public virtual  void Main()
	{
	}
}
