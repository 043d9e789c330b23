/*
 * While the renderer is shown, every frame passes the plane a random 0.8-wide UV window offset by
 * 0–0.2 and a random whole number from 0 to 3, which comes from flooring Range(0, 3.99).
 */
using System;
using UnityEngine;

[Serializable]
public class NoizeScreenAction : MonoBehaviour
{
	private Renderer itsRenderer;
	private UnitPlaneUtil itsNoizePlane;

	public virtual  void Awake()
	{
		this.itsRenderer = this.renderer;
		this.itsNoizePlane = (UnitPlaneUtil)this.GetComponent(typeof(UnitPlaneUtil));
	}

	public virtual  void Update()
	{
		if (this.itsRenderer.enabled)
		{
			this.itsNoizePlane.SetUV(new Rect(UnityEngine.Random.Range(0, 0.2f), UnityEngine.Random.Range(0, 0.2f), 0.8f, 0.8f), Mathf.FloorToInt(UnityEngine.Random.Range(0, 3.99f)));
		}
	}

	public virtual  void Main()
	{
	}
}
