// Stand-in for Unity's UI, events, event system and scene manager, not Unity itself: only the
// members that src/ and the player call.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 a_arg);

	public class UnityEvent
	{
		List<UnityAction> _listeners = new List<UnityAction> ();

		public void AddListener (UnityAction a_call)
		{
			_listeners.Add (a_call);
		}

		public void Invoke ()
		{
			foreach (UnityAction call in _listeners.ToArray ())
				call ();
		}
	}

	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> _listeners = new List<UnityAction<T0>> ();

		public void AddListener (UnityAction<T0> a_call)
		{
			_listeners.Add (a_call);
		}

		public void Invoke (T0 a_arg)
		{
			foreach (UnityAction<T0> call in _listeners.ToArray ())
				call (a_arg);
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return gameObject.transform; } }
	}

	public class RawImage : MonoBehaviour
	{
		public Texture texture;
	}

	public class Button : MonoBehaviour
	{
		public UnityEvent onClick = new UnityEvent ();
		public Image image;
	}

	/// <summary>
	/// The value stays within minValue..maxValue; a change invokes onValueChanged.
	/// </summary>
	public class Slider : MonoBehaviour
	{
		public float minValue;
		public float maxValue = 1;
		public UnityEvent<float> onValueChanged = new UnityEvent<float> ();
		float _value;

		public float value
		{
			get { return _value; }
			set
			{
				float clamped = Mathf.Clamp (value, minValue, maxValue);
				if (clamped == _value)
					return;
				_value = clamped;
				onValueChanged.Invoke (clamped);
			}
		}
	}

	/// <summary>
	/// onEndEdit fires when the user ends editing, not when code sets text.
	/// </summary>
	public class InputField : MonoBehaviour
	{
		public string text = "";
		public UnityEvent<string> onEndEdit = new UnityEvent<string> ();
	}

	public class HorizontalLayoutGroup : MonoBehaviour
	{
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public class EventTrigger : MonoBehaviour
	{
		public virtual void OnPointerDown (PointerEventData a_eventData)
		{
		}

		public virtual void OnDrag (PointerEventData a_eventData)
		{
		}

		public virtual void OnPointerUp (PointerEventData a_eventData)
		{
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// At the end of the frame the current scene is dropped and the named one is built.
		/// </summary>
		public static void LoadScene (string a_name)
		{
			PlayerLoop.LoadAtEndOfFrame (a_name);
		}
	}
}
