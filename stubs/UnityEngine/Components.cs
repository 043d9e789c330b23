// Stand-in for the Unity engine's built-in components and assets: cameras, renderers, meshes, box
// colliders and rays, particle emitters, audio, texts and textures. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Component
	{
		public bool enabled = true;
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;

		/// <summary>The camera whose object has the tag "MainCamera".</summary>
		public static Camera main => Engine.itsObjects.Find(o => o.tag == "MainCamera" && Engine.IsLive(o))?.GetComponent<Camera>();

		public Ray ScreenPointToRay(Vector3 thePoint) => ViewportPointToRay(new Vector3(thePoint.x / Screen.width, thePoint.y / Screen.height, 0));

		public Ray ViewportPointToRay(Vector3 thePoint)
		{
			float theHalf = orthographic ? orthographicSize : System.MathF.Tan(fieldOfView * System.MathF.PI / 360);
			Vector3 theSide = transform.rotation * new Vector3((thePoint.x * 2 - 1) * theHalf * Screen.width / Screen.height, (thePoint.y * 2 - 1) * theHalf, 0);
			return orthographic ? new Ray(transform.position + theSide, transform.forward) : new Ray(transform.position, transform.forward + theSide);
		}

		/// <summary>For an orthographic camera, as the console's is.</summary>
		public Vector3 WorldToScreenPoint(Vector3 thePoint)
		{
			Vector3 theLocal = Quaternion.Inverse(transform.rotation) * (thePoint - transform.position);
			return new Vector3((theLocal.x * Screen.height / Screen.width / orthographicSize + 1) * Screen.width / 2, (theLocal.y / orthographicSize + 1) * Screen.height / 2, theLocal.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		/// <summary>The object's box, that of its collider.</summary>
		public Bounds bounds => GetComponent<BoxCollider>().bounds;
	}

	public class Material
	{
		readonly Dictionary<string, Color> itsColors = new Dictionary<string, Color>();
		public void SetColor(string theName, Color theColor) => itsColors[theName] = theColor;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Mesh
	{
		public Vector3[] vertices;
		public Vector2[] uv;
		public int[] triangles;
	}

	/// <summary>An axis-aligned box around its object; rotation is ignored.</summary>
	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
		public Bounds bounds => new Bounds(transform.position + center, size);
	}

	public static class Physics
	{
		/// <summary>The nearest box the ray enters within theMaxDistance; a box it starts inside is passed over.</summary>
		public static bool Raycast(Ray theRay, out RaycastHit theHit, float theMaxDistance)
		{
			theHit = new RaycastHit { distance = theMaxDistance };
			foreach (GameObject theObject in Engine.itsObjects)
				if (Engine.IsLive(theObject) && theObject.GetComponent<BoxCollider>() is BoxCollider theCollider
					&& theCollider.bounds.IntersectRay(theRay, out float theDistance) && 0 < theDistance && theDistance <= theHit.distance)
					theHit = new RaycastHit { distance = theDistance, collider = theCollider };
			return theHit.collider != null;
		}
	}

	/// <summary>While emit is on, the engine stands a 40-unit ray along the emitter's forward for its particles.</summary>
	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public void Play() { }
		public void PlayOneShot(AudioClip theClip, float theVolume = 1) { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioClip : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class GUIStyle { }

	public class TextAsset : Object
	{
		public string text;
	}
}
