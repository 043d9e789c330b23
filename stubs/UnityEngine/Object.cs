// Stand-in for the Unity engine's object model: Object, GameObject, Component, MonoBehaviour and
// Transform. A destroyed object tests as null; Instantiate copies a hierarchy and wakes it at once.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool isDestroyed;

		public static implicit operator bool(Object theObject) => !ReferenceEquals(theObject, null) && !theObject.isDestroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object theOther) => theOther is Object theObject && this == theObject;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// The cast lets only a GameObject be copied here, and anything else throws; Unity's
		/// Instantiate also clones components.
		/// </summary>
		public static Object Instantiate(Object theOriginal) => Engine.Copy((GameObject)theOriginal, null, Quaternion.identity);
		public static Object Instantiate(Object theOriginal, Vector3 thePosition, Quaternion theRotation) => Engine.Copy((GameObject)theOriginal, thePosition, theRotation);

		/// <summary>Takes effect at the end of the frame, children with it.</summary>
		public static void Destroy(Object theObject) => Engine.itsDestroyed.Add((GameObject)theObject);
	}

	public sealed class GameObject : Object
	{
		public string name;
		/// <summary>
		/// Unity's default tag is "Untagged", not an empty string.
		/// </summary>
		public string tag = "";
		public bool active = true;
		/// <summary>Set by the host on a prefab: it never runs and Find does not see it.</summary>
		public bool isAsset;
		internal int itsBirthFrame;
		internal List<Component> itsComponents = new List<Component>();

		public GameObject(string theName)
		{
			name = theName;
			itsBirthFrame = Time.frameCount;
			AddComponent<Transform>();
			Engine.itsObjects.Add(this);
		}

		public Transform transform => (Transform)itsComponents[0];

		public T AddComponent<T>() where T : Component, new()
		{
			T theComponent = new T { gameObject = this };
			itsComponents.Add(theComponent);
			return theComponent;
		}

		public Component GetComponent(Type theType) => itsComponents.Find(theType.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		/// <summary>
		/// theOptions is ignored, so a message that nothing receives passes silently, where Unity
		/// reports an error under RequireReceiver.
		/// </summary>
		public void SendMessage(string theName, object theValue = null, SendMessageOptions theOptions = SendMessageOptions.RequireReceiver)
		{
			foreach (Component theComponent in itsComponents.ToArray())
				if (theComponent is MonoBehaviour theBehaviour)
					Engine.Call(theBehaviour, theName, theValue);
		}

		public static GameObject Find(string theName) => Engine.itsObjects.Find(o => o.name == theName && Engine.IsLive(o));
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

		internal Component CloneFor(GameObject theObject)
		{
			Component theCopy = (Component)MemberwiseClone();
			theCopy.gameObject = theObject;
			return theCopy;
		}

		public Component GetComponent(Type theType) => gameObject.GetComponent(theType);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string theName, object theValue = null, SendMessageOptions theOptions = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(theName, theValue, theOptions);

		/// <summary>To this object and every active one below it.</summary>
		public void BroadcastMessage(string theName, object theValue, SendMessageOptions theOptions)
		{
			SendMessage(theName, theValue, theOptions);
			foreach (Transform theChild in transform.itsChildren.ToArray())
				if (theChild.gameObject.active)
					theChild.BroadcastMessage(theName, theValue, theOptions);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool isAwake, isStarted;
		public bool useGUILayout = true;

		/// <summary>Runs the body at once up to its first yield; it ends with its object.</summary>
		public void StartCoroutine(IEnumerator theRoutine) => Engine.StartCoroutine(this, theRoutine);
		public void StartCoroutine_Auto(IEnumerator theRoutine) => Engine.StartCoroutine(this, theRoutine);
	}

	public class Transform : Component
	{
		internal Transform itsParent;
		internal List<Transform> itsChildren = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Keeps the world pose, as Unity's parent setter does.</summary>
		public Transform parent {
			get => itsParent;
			set {
				Vector3 thePosition = position;
				Quaternion theRotation = rotation;
				itsParent?.itsChildren.Remove(this);
				itsParent = value;
				itsParent?.itsChildren.Add(this);
				position = thePosition;
				rotation = theRotation;
			}
		}

		public Transform root => itsParent is null ? this : itsParent.root;
		public int childCount => itsChildren.Count;
		/// <summary>
		/// Only direct children match, by exact name; Unity's Transform.Find also takes
		/// slash-separated paths.
		/// </summary>
		public Transform Find(string theName) => itsChildren.Find(c => c.gameObject.name == theName);

		public Vector3 position {
			get => itsParent is null ? localPosition : itsParent.position + itsParent.rotation * localPosition;
			set => localPosition = itsParent is null ? value : Quaternion.Inverse(itsParent.rotation) * (value - itsParent.position);
		}

		public Quaternion rotation {
			get => itsParent is null ? localRotation : itsParent.rotation * localRotation;
			set => localRotation = itsParent is null ? value : Quaternion.Inverse(itsParent.rotation) * value;
		}

		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;

		/// <summary>Along the world axes, as Space.World asks; the scripts ask no other.</summary>
		public void Translate(Vector3 theTranslation, Space theSpace) => position += theTranslation;
		public void LookAt(Vector3 theTarget, Vector3 theWorldUp) => rotation = Quaternion.LookRotation(theTarget - position, theWorldUp);
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World }
}
