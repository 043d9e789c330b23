// Stand-in for the Unity engine's maths types (Vector2, Vector3, Quaternion, Matrix4x4, Rect, Color,
// Bounds, Ray, RaycastHit, Mathf, Random): only the members the game and its host call.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float theX, float theY) { x = theX; y = theY; }
		public static Vector2 zero => new Vector2(0, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float theX, float theY, float theZ) { x = theX; y = theY; z = theZ; }
		internal Vector3(N.Vector3 theValue) : this(theValue.X, theValue.Y, theValue.Z) { }
		internal N.Vector3 Value => new N.Vector3(x, y, z);

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.Value + b.Value);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.Value - b.Value);
		public static Vector3 operator *(Vector3 a, float b) => new Vector3(a.Value * b);
		public static Vector3 operator /(Vector3 a, float b) => new Vector3(a.Value / b);
	}

	/// <summary>Rotations as System.Numerics quaternions; Euler angles in Unity's order, z then x then y.</summary>
	public struct Quaternion
	{
		internal N.Quaternion itsValue;
		internal Quaternion(N.Quaternion theValue) { itsValue = theValue; }

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.itsValue * b.itsValue);
		public static Vector3 operator *(Quaternion a, Vector3 b) => new Vector3(N.Vector3.Transform(b.Value, a.itsValue));
		public static Quaternion Inverse(Quaternion a) => new Quaternion(N.Quaternion.Inverse(a.itsValue));

		public static Quaternion Euler(Vector3 theAngles)
		{
			const float theRad = MathF.PI / 180;
			return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitY, theAngles.y * theRad)
				* N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitX, theAngles.x * theRad)
				* N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitZ, theAngles.z * theRad));
		}

		public Vector3 eulerAngles {
			get {
				N.Vector3 theRight = N.Vector3.Transform(N.Vector3.UnitX, itsValue);
				N.Vector3 theUp = N.Vector3.Transform(N.Vector3.UnitY, itsValue);
				N.Vector3 theForward = N.Vector3.Transform(N.Vector3.UnitZ, itsValue);
				float theX = MathF.Asin(Math.Clamp(-theForward.Y, -1, 1));
				float theY, theZ = 0;
				// Looking straight up or down, y and z turn about the same axis: z is taken as 0.
				if (MathF.Abs(theForward.Y) < 0.9999f) {
					theY = MathF.Atan2(theForward.X, theForward.Z);
					theZ = MathF.Atan2(theRight.Y, theUp.Y);
				} else
					theY = MathF.Atan2(-theRight.Z, theRight.X);
				return new Vector3(Degrees(theX), Degrees(theY), Degrees(theZ));
			}
		}

		static float Degrees(float theRadian) => Mathf.Repeat(theRadian * Mathf.Rad2Deg, 360);

		/// <summary>
		/// A zero forward, or one parallel to theUp, normalizes a zero vector and gives NaN here;
		/// Unity instead returns a usable rotation in those cases.
		/// </summary>
		public static Quaternion LookRotation(Vector3 theForward, Vector3 theUp)
		{
			N.Vector3 theZ = N.Vector3.Normalize(theForward.Value);
			N.Vector3 theX = N.Vector3.Normalize(N.Vector3.Cross(theUp.Value, theZ));
			N.Vector3 theY = N.Vector3.Cross(theZ, theX);
			return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(
				theX.X, theX.Y, theX.Z, 0, theY.X, theY.Y, theY.Z, 0, theZ.X, theZ.Y, theZ.Z, 0, 0, 0, 0, 1)));
		}
	}

	public struct Matrix4x4
	{
		internal N.Matrix4x4 itsValue;

		public static Matrix4x4 identity => new Matrix4x4 { itsValue = N.Matrix4x4.Identity };
		public static Matrix4x4 TRS(Vector3 thePosition, Quaternion theRotation, Vector3 theScale) => new Matrix4x4 {
			itsValue = N.Matrix4x4.CreateScale(theScale.Value) * N.Matrix4x4.CreateFromQuaternion(theRotation.itsValue)
				* N.Matrix4x4.CreateTranslation(thePosition.Value)
		};
		public Vector3 MultiplyPoint3x4(Vector3 thePoint) => new Vector3(N.Vector3.Transform(thePoint.Value, itsValue));
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float theX, float theY, float theWidth, float theHeight) { x = theX; y = theY; width = theWidth; height = theHeight; }
		public bool Contains(Vector2 thePoint) => x <= thePoint.x && thePoint.x < x + width && y <= thePoint.y && thePoint.y < y + height;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float theR, float theG, float theB) { r = theR; g = theG; b = theB; a = 1; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 theOrigin, Vector3 theDirection) { origin = theOrigin; direction = new Vector3(N.Vector3.Normalize(theDirection.Value)); }
	}

	public struct RaycastHit
	{
		public float distance;
		/// <summary>
		/// Typed BoxCollider in this stub, whereas Unity's RaycastHit.collider is a Collider.
		/// </summary>
		public BoxCollider collider;
	}

	/// <summary>An axis-aligned box.</summary>
	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 theCenter, Vector3 theSize) { center = theCenter; size = theSize; }
		public Vector3 min => center - size * 0.5f;
		public Vector3 max => center + size * 0.5f;

		public bool Intersects(Bounds theOther) => min.x <= theOther.max.x && theOther.min.x <= max.x
			&& min.y <= theOther.max.y && theOther.min.y <= max.y && min.z <= theOther.max.z && theOther.min.z <= max.z;

		public bool IntersectRay(Ray theRay) => IntersectRay(theRay, out _);

		/// <summary>True when the ray meets the box; theDistance is where it enters, negative when it starts inside.</summary>
		public bool IntersectRay(Ray theRay, out float theDistance)
		{
			float theNear = float.NegativeInfinity, theFar = float.PositiveInfinity;
			N.Vector3 theOrigin = theRay.origin.Value, theDirection = theRay.direction.Value, theMin = min.Value, theMax = max.Value;
			for (int i = 0; i < 3; i++) {
				if (theDirection[i] == 0) {
					if (theOrigin[i] < theMin[i] || theMax[i] < theOrigin[i])
						theFar = float.NegativeInfinity;
					continue;
				}
				float theA = (theMin[i] - theOrigin[i]) / theDirection[i], theB = (theMax[i] - theOrigin[i]) / theDirection[i];
				theNear = Math.Max(theNear, Math.Min(theA, theB));
				theFar = Math.Min(theFar, Math.Max(theA, theB));
			}
			theDistance = theNear;
			return theNear <= theFar && 0 <= theFar;
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = 180 / MathF.PI;
		public static float Min(float a, float b) => Math.Min(a, b);
		public static int Min(int a, int b) => Math.Min(a, b);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static float Clamp(float theValue, float theMin, float theMax) => Math.Clamp(theValue, theMin, theMax);
		public static int Clamp(int theValue, int theMin, int theMax) => Math.Clamp(theValue, theMin, theMax);
		public static int FloorToInt(float theValue) => (int)MathF.Floor(theValue);
		public static int RoundToInt(float theValue) => (int)MathF.Round(theValue, MidpointRounding.ToEven);
		/// <summary>
		/// Unity also clamps this result to 0..theLength; this stub does not.
		/// </summary>
		public static float Repeat(float theValue, float theLength) => theValue - MathF.Floor(theValue / theLength) * theLength;
		public static float Atan(float theValue) => MathF.Atan(theValue);
	}

	/// <summary>Draws from a fixed seed, set again by Engine.Reset, so runs repeat.</summary>
	public static class Random
	{
		internal static System.Random itsSource = new System.Random(1);
		/// <summary>
		/// NextDouble stays below 1, so theMax is never returned here, whereas Unity's float Range
		/// can return it.
		/// </summary>
		public static float Range(float theMin, float theMax) => theMin + (float)itsSource.NextDouble() * (theMax - theMin);
	}
}
