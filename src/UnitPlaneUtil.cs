using UnityEngine;

/// <summary>
/// Makes the object's mesh a unit plane facing -z, so that its texture can be picked by a UV rect.
/// </summary>
[System.Serializable]
public class UnitPlaneUtil : MonoBehaviour
{
	Mesh itsMesh;


	// -------- --------
	public void Awake()
	{
		// 頂点は左下から反時計回り
		itsMesh = new Mesh();
		itsMesh.vertices = new Vector3[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(0.5f, 0.5f, 0), new Vector3(-0.5f, 0.5f, 0) };
		itsMesh.uv = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
		itsMesh.triangles = new int[] { 0, 2, 1, 0, 3, 2 };
		((MeshFilter)GetComponent(typeof(MeshFilter))).mesh = itsMesh;
	}


	// -------- --------
	public void SetUV(Rect theRect, int theTurn)
	{
		// Corners of the rect in the vertex order; each turn moves every corner on by one vertex,
		// a quarter turn of the texture.
		Vector2[] theCorner = new Vector2[] { new Vector2(theRect.x, theRect.y), new Vector2(theRect.x + theRect.width, theRect.y), new Vector2(theRect.x + theRect.width, theRect.y + theRect.height), new Vector2(theRect.x, theRect.y + theRect.height) };
		Vector2[] theUV = new Vector2[4];

		for (int i = 0; i < 4; i++)
			theUV[i] = theCorner[(i + theTurn) % 4];

		itsMesh.uv = theUV;
	}
}
