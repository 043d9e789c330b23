/*
 * Waits half a second, then checks every 0.1 seconds and destroys the object once it has no
 * children.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ExplosionAction : MonoBehaviour
{
public IEnumerator Start ()
{
	Transform	theTransform = transform;
	yield return new WaitForSeconds(0.5f);
	while(0 < theTransform.childCount) yield return new WaitForSeconds(0.1f);
	Destroy(gameObject);
}
}
