// Stand-in for the Unity player's frame loop, driven by the host one fixed step at a time. A frame
// wakes and starts scripts, sends trigger contacts and mouse events, runs Update, the coroutines,
// particle contacts and OnGUI, then makes the frame's Destroy calls take effect. Messages are found
// by name on every MonoBehaviour of an object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour itsOwner;
			public IEnumerator itsBody;
			public int itsFrame;
			public float itsTime;
		}

		internal static List<GameObject> itsObjects = new List<GameObject>();
		internal static List<GameObject> itsDestroyed = new List<GameObject>();
		static List<Routine> itsRoutines = new List<Routine>();
		static HashSet<(BoxCollider, BoxCollider)> itsContacts = new HashSet<(BoxCollider, BoxCollider)>();
		static Dictionary<(Type, string), MethodInfo> itsMethods = new Dictionary<(Type, string), MethodInfo>();
		static GameObject itsMouseTarget;
		static bool isMouseHeld;

		/// <summary>Ends the scene and sets the engine as at start: time 0, no input, an 800 x 600 screen.</summary>
		public static void Reset()
		{
			foreach (GameObject theObject in itsObjects.ToArray())
				Kill(theObject);
			itsDestroyed.Clear();
			itsRoutines.Clear();
			itsContacts.Clear();
			itsMouseTarget = null;
			isMouseHeld = false;
			Time.frameCount = 0;
			Input.Reset();
			Screen.width = 800;
			Screen.height = 600;
			Application.hasQuit = false;
			AudioListener.volume = 1;
			Random.itsSource = new System.Random(1);
			PlayerPrefs.itsValues = null;
		}

		/// <summary>Runs theSeconds of game time, or until the game quits.</summary>
		public static void Run(float theSeconds)
		{
			for (int i = Mathf.RoundToInt(theSeconds / Time.deltaTime); 0 < i && !Application.hasQuit; i--)
				Frame();
		}

		public static void Frame()
		{
			Time.time = Time.frameCount++ * Time.deltaTime;
			foreach (MonoBehaviour theBehaviour in Running())
				if (!theBehaviour.isAwake) {
					theBehaviour.isAwake = true;
					Call(theBehaviour, "Awake", null);
				}
			foreach (MonoBehaviour theBehaviour in Running())
				if (!theBehaviour.isStarted) {
					theBehaviour.isStarted = true;
					Call(theBehaviour, "Start", null);
				}
			Triggers();
			Mouse();
			foreach (MonoBehaviour theBehaviour in Running())
				Call(theBehaviour, "Update", null);
			foreach (Routine theRoutine in itsRoutines.ToArray())
				if (!theRoutine.itsOwner || theRoutine.itsFrame <= Time.frameCount && theRoutine.itsTime <= Time.time + 0.0001f && !Step(theRoutine))
					itsRoutines.Remove(theRoutine);
			foreach (GameObject theObject in itsObjects.Where(IsLive).ToArray())
				if (theObject.GetComponent<ParticleEmitter>() is ParticleEmitter theEmitter && theEmitter.emit
					&& Physics.Raycast(new Ray(theObject.transform.position, theObject.transform.forward), out RaycastHit theHit, 40))
					theObject.SendMessage("OnParticleCollision", theHit.collider.gameObject);
			GUI.labels.Clear();
			GUI.buttons.Clear();
			foreach (MonoBehaviour theBehaviour in Running()) {
				GUI.matrix = Matrix4x4.identity;
				Call(theBehaviour, "OnGUI", null);
			}
			foreach (GameObject theObject in itsDestroyed.ToArray())
				Kill(theObject);
			itsDestroyed.Clear();
			Input.buttonsDown.Clear();
		}

		/// <summary>Not destroyed, active and not part of a prefab.</summary>
		internal static bool IsLive(GameObject theObject) => !theObject.isDestroyed && theObject.active && !theObject.transform.root.gameObject.isAsset;

		/// <summary>The scripts of live objects; a copy made in this frame runs from the next.</summary>
		static List<MonoBehaviour> Running() => itsObjects.Where(o => IsLive(o) && o.itsBirthFrame < Time.frameCount)
			.SelectMany(o => o.itsComponents.OfType<MonoBehaviour>()).ToList();

		internal static void Call(MonoBehaviour theBehaviour, string theName, object theValue)
		{
			Type theType = theBehaviour.GetType();
			if (!itsMethods.TryGetValue((theType, theName), out MethodInfo theMethod))
				itsMethods[(theType, theName)] = theMethod = theType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == theName && m.GetParameters().Length < 2);
			if (theMethod == null)
				return;
			// A receiver with no parameter is called without the value.
			object theResult = theMethod.Invoke(theBehaviour, BindingFlags.DoNotWrapExceptions, null, theMethod.GetParameters().Length == 0 ? null : new[] { theValue }, null);
			if (theResult is IEnumerator theRoutine)
				StartCoroutine(theBehaviour, theRoutine);
		}

		internal static void StartCoroutine(MonoBehaviour theOwner, IEnumerator theBody)
		{
			Routine theRoutine = new Routine { itsOwner = theOwner, itsBody = theBody };
			if (Step(theRoutine))
				itsRoutines.Add(theRoutine);
		}

		/// <summary>Runs a coroutine to its next yield: null resumes it in the next frame, WaitForSeconds once they have passed.</summary>
		static bool Step(Routine theRoutine)
		{
			if (!theRoutine.itsBody.MoveNext())
				return false;
			theRoutine.itsFrame = Time.frameCount + 1;
			theRoutine.itsTime = theRoutine.itsBody.Current is WaitForSeconds theWait ? Time.time + theWait.itsSeconds : 0;
			return true;
		}

		/// <summary>A trigger's object hears OnTriggerEnter when its box begins to overlap another.</summary>
		static void Triggers()
		{
			List<BoxCollider> theColliders = itsObjects.Where(IsLive).Select(o => o.GetComponent<BoxCollider>()).Where(c => c != null).ToList();
			foreach (BoxCollider theTrigger in theColliders.Where(c => c.isTrigger))
				foreach (BoxCollider theOther in theColliders)
					if (theOther == theTrigger)
						continue;
					else if (!theTrigger.bounds.Intersects(theOther.bounds))
						itsContacts.Remove((theTrigger, theOther));
					else if (itsContacts.Add((theTrigger, theOther)))
						theTrigger.SendMessage("OnTriggerEnter", theOther);
		}

		/// <summary>Unity's order: OnMouseDown on a press, OnMouseDrag while held, then on release OnMouseUpAsButton if still over the object, and OnMouseUp.</summary>
		static void Mouse()
		{
			bool isPress = Input.isMouseHeld && !isMouseHeld;
			Input.isMouseReleased = isMouseHeld && !Input.isMouseHeld;
			isMouseHeld = Input.isMouseHeld;
			if (isPress) {
				itsMouseTarget = UnderMouse();
				if (itsMouseTarget)
					itsMouseTarget.SendMessage("OnMouseDown");
			} else if (!itsMouseTarget)
				return;
			else if (isMouseHeld)
				itsMouseTarget.SendMessage("OnMouseDrag");
			else if (Input.isMouseReleased) {
				if (UnderMouse() == itsMouseTarget)
					itsMouseTarget.SendMessage("OnMouseUpAsButton");
				itsMouseTarget.SendMessage("OnMouseUp");
				itsMouseTarget = null;
			}
		}

		static GameObject UnderMouse()
		{
			Vector3 thePoint = Input.mousePosition;
			if (thePoint.x < 0 || thePoint.y < 0 || Screen.width <= thePoint.x || Screen.height <= thePoint.y)
				return null;
			return Physics.Raycast(Camera.main.ScreenPointToRay(thePoint), out RaycastHit theHit, float.PositiveInfinity) ? theHit.collider.gameObject : null;
		}

		internal static GameObject Copy(GameObject theOriginal, Vector3? thePosition, Quaternion theRotation)
		{
			GameObject theCopy = Clone(theOriginal, null);
			if (thePosition is Vector3 thePoint) {
				theCopy.transform.position = thePoint;
				theCopy.transform.rotation = theRotation;
			}
			foreach (MonoBehaviour theBehaviour in itsObjects.Where(o => o.transform.root == theCopy.transform).SelectMany(o => o.itsComponents.OfType<MonoBehaviour>()).ToArray()) {
				theBehaviour.isAwake = true;
				Call(theBehaviour, "Awake", null);
			}
			return theCopy;
		}

		/// <summary>The whole hierarchy, each component with its field values.</summary>
		static GameObject Clone(GameObject theOriginal, Transform theParent)
		{
			GameObject theCopy = new GameObject(theOriginal.name) { tag = theOriginal.tag, active = theOriginal.active };
			theCopy.itsComponents = theOriginal.itsComponents.Select(c => c.CloneFor(theCopy)).ToList();
			theCopy.transform.itsChildren = new List<Transform>();
			theCopy.transform.itsParent = theParent;
			theParent?.itsChildren.Add(theCopy.transform);
			foreach (Transform theChild in theOriginal.transform.itsChildren)
				Clone(theChild.gameObject, theCopy.transform);
			return theCopy;
		}

		static void Kill(GameObject theObject)
		{
			if (theObject.isDestroyed)
				return;
			theObject.isDestroyed = true;
			foreach (Component theComponent in theObject.itsComponents)
				theComponent.isDestroyed = true;
			foreach (Transform theChild in theObject.transform.itsChildren.ToArray())
				Kill(theChild.gameObject);
			theObject.transform.itsParent?.itsChildren.Remove(theObject.transform);
			itsObjects.Remove(theObject);
		}
	}
}
