// Stand-in for Unity's player loop, Time, Input and Application, written from the game's calls; not
// Unity's code. The host builds the scene, sets each frame's input and calls Frame.step once a frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Frame
	{
		internal class Call
		{
			public MonoBehaviour target;
			public string method;
			public float due;

			public Call (MonoBehaviour target, string method, float due)
			{
				this.target = target;
				this.method = method;
				this.due = due;
			}
		}

		public static readonly List<GameObject> roots = new List<GameObject> ();
		internal static List<Object> destroyQueue = new List<Object> ();
		internal static List<Call> invokes = new List<Call> ();

		// Every object of the scene, parents before their children.
		internal static List<GameObject> all ()
		{
			List<GameObject> list = new List<GameObject> ();
			foreach (GameObject root in roots) {
				addTree (root.transform, list);
			}
			return list;
		}

		private static void addTree (Transform t, List<GameObject> list)
		{
			list.Add (t.gameObject);
			foreach (Transform child in t.children) {
				addTree (child, list);
			}
		}

		// One frame of 1/60 s: Start once, then Update, on the enabled behaviours of active objects;
		// then due Invokes and end-of-frame destroys. The frame's input is cleared afterwards.
		public static void step ()
		{
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = new List<MonoBehaviour> ();
			foreach (GameObject go in all ()) {
				if (go.activeInHierarchy) {
					live.AddRange (go.components.FindAll (c => c is MonoBehaviour).ConvertAll (c => (MonoBehaviour)c));
				}
			}
			foreach (MonoBehaviour b in live) {
				if (b && b.enabled && !b.started) {
					b.started = true;
					call (b, "Start");
				}
			}
			foreach (MonoBehaviour b in live) {
				if (b && b.enabled && b.gameObject.activeInHierarchy) {
					call (b, "Update");
				}
			}
			foreach (Call c in invokes.FindAll (c => c.due <= Time.time)) {
				invokes.Remove (c);
				if (c.target) {
					call (c.target, c.method);
				}
			}
			destroyPending ();
			Input.clear ();
		}

		private static void destroyPending ()
		{
			while (destroyQueue.Count > 0) {
				Object o = destroyQueue [0];
				destroyQueue.RemoveAt (0);
				if (o) {
					o.destroyNow ();
				}
			}
		}

		// A new, empty scene: every object is destroyed now, pending calls and input are dropped.
		public static void reset ()
		{
			destroyQueue.AddRange (roots);
			invokes.Clear ();
			destroyPending ();
			Input.clear ();
			Application.quitRequested = false;
		}

		internal static void call (object target, string method)
		{
			MethodInfo m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try {
				m?.Invoke (target, null);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}
	}

	public static class Time
	{
		public static float deltaTime = 1f / 60;
		public static float time;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static bool quitRequested;

		// The host ends the program after the frame that asked for it.
		public static void Quit ()
		{
			quitRequested = true;
		}
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;
	}

	public static class Input
	{
		private static List<Touch> _touches = new List<Touch> ();
		private static List<KeyCode> _keysDown = new List<KeyCode> ();

		public static int touchCount {
			get { return _touches.Count; }
		}

		public static Touch GetTouch (int index)
		{
			return _touches [index];
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return _keysDown.Contains (key);
		}

		// The host has no mouse, so no button goes down or up.
		public static bool GetMouseButtonDown (int button)
		{
			return false;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return false;
		}

		// The host's side: input for the next frame.
		public static void setTouch (TouchPhase phase)
		{
			_touches.Add (new Touch { phase = phase });
		}

		public static void setKeyDown (KeyCode key)
		{
			_keysDown.Add (key);
		}

		internal static void clear ()
		{
			_touches.Clear ();
			_keysDown.Clear ();
		}
	}
}
