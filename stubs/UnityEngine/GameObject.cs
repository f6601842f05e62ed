// Stand-in for the Unity engine's objects and player loop, not Unity itself: only the members that
// src/ and the player call. PlayerLoop is not Unity's API; it is the part the player drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public RectTransform transform;
		internal List<Component> components = new List<Component> ();
		bool _activeSelf = true;

		public GameObject (string a_name)
		{
			name = a_name;
			transform = new RectTransform ();
			transform.gameObject = this;
			PlayerLoop.roots.Add (this);
		}

		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool a_value)
		{
			_activeSelf = a_value;
			if (a_value && activeInHierarchy)
				PlayerLoop.Wake (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			if (activeInHierarchy)
				PlayerLoop.Wake (this);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// As in Unity, only objects that are shown are found.
		/// </summary>
		public static GameObject Find (string a_name)
		{
			return PlayerLoop.Shown ().FirstOrDefault (go => go.name == a_name);
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		public Transform parent { get; private set; }
		internal List<GameObject> children = new List<GameObject> ();

		public void SetParent (Transform a_parent)
		{
			(parent == null ? PlayerLoop.roots : parent.children).Remove (gameObject);
			parent = a_parent;
			(parent == null ? PlayerLoop.roots : parent.children).Add (gameObject);
		}
	}

	/// <summary>
	/// The pivot is always the centre, so rect spans half of sizeDelta on each side.
	/// </summary>
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta = new Vector2 (100, 100);

		public Rect rect { get { return new Rect (-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true;
		internal bool awoken;
		internal bool started;
	}

	/// <summary>
	/// Runs the scenes as Unity does: a scene is built, then each shown component gets Awake; each frame
	/// gets Start (once, before its first Update) and Update on the shown components, then the work
	/// queued for the end of the frame, then a scene load that was asked for.
	/// </summary>
	public static class PlayerLoop
	{
		public const float frameTime = 1f / 32;

		internal static List<GameObject> roots = new List<GameObject> ();
		static Dictionary<string, Action> _scenes = new Dictionary<string, Action> ();
		static Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo> ();
		static List<Action> _endOfFrame = new List<Action> ();
		static bool _building;
		static string _sceneToLoad;

		public static void AddScene (string a_name, Action a_build)
		{
			_scenes [a_name] = a_build;
		}

		public static void LoadScene (string a_name)
		{
			roots.Clear ();
			lock (_endOfFrame)
				_endOfFrame.Clear ();
			_sceneToLoad = null;
			_building = true;
			try
			{
				_scenes [a_name] ();
			}
			finally
			{
				_building = false;
			}
			foreach (GameObject root in roots.ToArray ())
				Wake (root);
		}

		internal static void LoadAtEndOfFrame (string a_name)
		{
			_sceneToLoad = a_name;
		}

		internal static void AtEndOfFrame (Action a_action)
		{
			lock (_endOfFrame)
				_endOfFrame.Add (a_action);
		}

		public static void Frame ()
		{
			Time.deltaTime = frameTime;
			List<MonoBehaviour> toStart;
			while ((toStart = Behaviours ().Where (b => !b.started).ToList ()).Count > 0)
			{
				foreach (MonoBehaviour behaviour in toStart)
				{
					if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
					{
						behaviour.started = true;
						Call (behaviour, "Start");
					}
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours ().ToList ())
			{
				if (behaviour.started && behaviour.gameObject.activeInHierarchy)
					Call (behaviour, "Update");
			}
			Action[] due;
			lock (_endOfFrame)
			{
				due = _endOfFrame.ToArray ();
				_endOfFrame.Clear ();
			}
			foreach (Action action in due)
				Log (action);
			if (_sceneToLoad != null)
				LoadScene (_sceneToLoad);
		}

		/// <summary>
		/// The shown objects, parents before their children, in scene order.
		/// </summary>
		public static IEnumerable<GameObject> Shown ()
		{
			return Shown (roots.ToArray ());
		}

		static IEnumerable<GameObject> Shown (IEnumerable<GameObject> a_objects)
		{
			foreach (GameObject go in a_objects.Where (o => o.activeSelf))
			{
				yield return go;
				foreach (GameObject child in Shown (go.transform.children.ToArray ()))
					yield return child;
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			return Shown ().SelectMany (go => go.components.OfType<MonoBehaviour> ().ToArray ());
		}

		internal static void Wake (GameObject a_go)
		{
			if (_building)
				return;
			foreach (MonoBehaviour behaviour in a_go.components.OfType<MonoBehaviour> ().ToArray ())
			{
				if (!behaviour.awoken && a_go.activeInHierarchy)
				{
					behaviour.awoken = true;
					Call (behaviour, "Awake");
				}
			}
			foreach (GameObject child in a_go.transform.children.ToArray ())
			{
				if (child.activeInHierarchy)
					Wake (child);
			}
		}

		/// <summary>
		/// Unity also calls a private Awake, Start or Update that a base class declares.
		/// </summary>
		static void Call (MonoBehaviour a_behaviour, string a_method)
		{
			string key = a_behaviour.GetType ().FullName + "." + a_method;
			MethodInfo method;
			if (!_methods.TryGetValue (key, out method))
			{
				for (Type type = a_behaviour.GetType (); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
					method = type.GetMethod (a_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				_methods [key] = method;
			}
			if (method != null)
				Log (() => method.Invoke (a_behaviour, null));
		}

		/// <summary>
		/// As in Unity, an exception in a script is printed and the frame goes on.
		/// </summary>
		internal static void Log (Action a_action)
		{
			try
			{
				a_action ();
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError (e.InnerException);
			}
			catch (Exception e)
			{
				Debug.LogError (e);
			}
		}
	}
}
