// Stand-in for Unity's object model (Object, GameObject, Component, Transform, MonoBehaviour, Camera),
// written from the game's calls; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object is false and compares equal to null.
		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			if (!a || !b) {
				return !a && !b;
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object o)
		{
			return ReferenceEquals (this, o);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public static Object Instantiate (Object original)
		{
			// Only a GameObject can be copied here; any other Object fails the cast, whereas Unity
			// also instantiates components by copying their object.
			GameObject copy = ((GameObject)original).copy ();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy (Object obj)
		{
			if (obj) {
				Frame.destroyQueue.Add (obj);
			}
		}

		internal virtual void destroyNow ()
		{
			destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool isAsset;
		private bool _active = true;
		public string tag;
		public Transform transform;

		public GameObject (string name) : this (name, false)
		{
		}

		internal GameObject (string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			transform = new Transform ();
			addComponent (transform);
			if (!asset) {
				Frame.roots.Add (this);
			}
		}

		public bool activeSelf {
			get { return _active; }
		}

		public bool activeInHierarchy {
			get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			// No OnEnable or OnDisable is called, unlike Unity.
			_active = value;
		}

		public T AddComponent<T> () where T : Component
		{
			T c = (T)Activator.CreateInstance (typeof (T));
			addComponent (c);
			// Awake runs at once even on an inactive object, and no OnEnable follows; Unity waits
			// for activation and then calls both.
			Frame.call (c, "Awake");
			return c;
		}

		internal void addComponent (Component c)
		{
			c.gameObject = this;
			components.Add (c);
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components) {
				if (c is T && c) {
					return (T)c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			T found = GetComponent<T> ();
			foreach (Transform child in transform.children) {
				if (found == null && child.gameObject.activeInHierarchy) {
					found = child.gameObject.GetComponentInChildren<T> ();
				}
			}
			return found;
		}

		// Active objects only: a name anywhere, a path "A/B", or "/A/B" from a root.
		public static GameObject Find (string name)
		{
			string[] parts = name.TrimStart ('/').Split ('/');
			foreach (GameObject go in name.StartsWith ("/") ? Frame.roots : Frame.all ()) {
				Transform t = go.name == parts [0] ? go.transform : null;
				for (int i = 1; t != null && i < parts.Length; i++) {
					t = t.FindChild (parts [i]);
				}
				if (t != null && t.gameObject.activeInHierarchy) {
					return t.gameObject;
				}
			}
			return null;
		}

		internal GameObject copy ()
		{
			GameObject c = new GameObject (name);
			c._active = _active;
			c.tag = tag;
			c.transform.localPosition = transform.localPosition;
			c.transform.localScale = transform.localScale;
			c.transform.localEulerAngles = transform.localEulerAngles;
			foreach (Component comp in components) {
				if (!(comp is Transform)) {
					// Components are shallow copies, so fields that point at objects inside the
					// original still point there, and no Awake runs on the copy; Unity remaps such
					// references and calls Awake on the clone.
					c.addComponent (comp.clone ());
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.copy ().transform.setParent (c.transform, false);
			}
			return c;
		}

		internal override void destroyNow ()
		{
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.destroyNow ();
			}
			foreach (Component c in components) {
				Frame.call (c, "OnDestroy");
				c.destroyed = true;
			}
			transform.setParent (null, false);
			Frame.roots.Remove (this);
			destroyed = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		internal Component clone ()
		{
			return (Component)MemberwiseClone ();
		}

		internal override void destroyNow ()
		{
			Frame.call (this, "OnDestroy");
			gameObject.components.Remove (this);
			destroyed = true;
		}
	}

	// Positions add up along the parents; rotation and scale are kept but not applied.
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform> ();
		private Transform _parent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		// Setting the parent keeps the world position.
		public Transform parent {
			get { return _parent; }
			set { setParent (value, true); }
		}

		internal void setParent (Transform p, bool keepWorld)
		{
			Vector3 world = position;
			if (_parent != null) {
				_parent.children.Remove (this);
			}
			Frame.roots.Remove (gameObject);
			_parent = p;
			if (p != null) {
				p.children.Add (this);
			} else if (!gameObject.isAsset && !gameObject.destroyed) {
				Frame.roots.Add (gameObject);
			}
			if (keepWorld) {
				position = world;
			}
		}

		public Transform FindChild (string name)
		{
			return children.Find (c => c.name == name);
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true;
		internal bool started;

		// Calls the named method after the given seconds, unless this is destroyed first.
		public void Invoke (string methodName, float time)
		{
			Frame.invokes.Add (new Frame.Call (this, methodName, Time.time + time));
		}
	}

	public class Camera : MonoBehaviour
	{
		// The first active camera whose object is tagged "MainCamera".
		public static Camera main {
			get {
				foreach (GameObject go in Frame.all ()) {
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera> ()) {
						return go.GetComponent<Camera> ();
					}
				}
				return null;
			}
		}
	}
}
