/*
 * Sends HitDamage with the set damage to each object its particles hit; targets with no such
 * handler are skipped without error.
 */
using System;
using UnityEngine;

[Serializable]
public class ParticleDamage : MonoBehaviour
{
	public float itsDamage;

	public virtual  void OnParticleCollision(GameObject theTarget)
	{
		theTarget.SendMessage("HitDamage", this.itsDamage, SendMessageOptions.DontRequireReceiver);
	}

	public virtual  void Main()
	{
	}
}
