// Stand-in for the Unity engine's value types, textures and small static services, not Unity itself:
// only the members that src/ and the player call. Device and host parts only print what they are asked.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float a_r, float a_g, float a_b, float a_a = 1f)
		{
			r = a_r;
			g = a_g;
			b = a_b;
			a = a_a;
		}

		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color grey { get { return new Color (0.5f, 0.5f, 0.5f, 1); } }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
		public static Color yellow { get { return new Color (1, 0.92156863f, 0.015686275f, 1); } }

		/// <summary>
		/// Equal within a tiny tolerance, as Unity compares colours.
		/// </summary>
		public static bool operator == (Color a_one, Color a_other)
		{
			float dr = a_one.r - a_other.r, dg = a_one.g - a_other.g, db = a_one.b - a_other.b, da = a_one.a - a_other.a;
			return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
		}

		public static bool operator != (Color a_one, Color a_other)
		{
			return !(a_one == a_other);
		}

		public override bool Equals (object a_other)
		{
			return a_other is Color && this == (Color)a_other;
		}

		/// <summary>
		/// Every colour hashes to 0 here, unlike Unity, which hashes the components. Colours still
		/// work as dictionary or set keys, but every lookup falls back on the tolerant Equals.
		/// </summary>
		public override int GetHashCode ()
		{
			return 0;
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float a_x, float a_y)
		{
			x = a_x;
			y = a_y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static Vector2 one { get { return new Vector2 (1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }

		public static Vector2 operator + (Vector2 a_one, Vector2 a_other) { return new Vector2 (a_one.x + a_other.x, a_one.y + a_other.y); }
		public static Vector2 operator - (Vector2 a_one, Vector2 a_other) { return new Vector2 (a_one.x - a_other.x, a_one.y - a_other.y); }
		public static Vector2 operator * (Vector2 a_vector, float a_factor) { return new Vector2 (a_vector.x * a_factor, a_vector.y * a_factor); }

		public static float Distance (Vector2 a_one, Vector2 a_other)
		{
			return (a_one - a_other).magnitude;
		}

		public static Vector2 MoveTowards (Vector2 a_current, Vector2 a_target, float a_maxDistance)
		{
			Vector2 toTarget = a_target - a_current;
			float distance = toTarget.magnitude;
			if (distance <= a_maxDistance || distance == 0)
				return a_target;
			return a_current + toTarget * (a_maxDistance / distance);
		}
	}

	public struct Rect
	{
		public float xMin;
		public float yMin;
		public float xMax;
		public float yMax;

		public Rect (float a_x, float a_y, float a_width, float a_height)
		{
			xMin = a_x;
			yMin = a_y;
			xMax = a_x + a_width;
			yMax = a_y + a_height;
		}
	}

	/// <summary>
	/// Round and RoundToInt round half to even, as Unity's do.
	/// </summary>
	public static class Mathf
	{
		public static int RoundToInt (float a_value) { return (int)Math.Round (a_value); }
		public static float Round (float a_value) { return (float)Math.Round (a_value); }
		public static int CeilToInt (float a_value) { return (int)Math.Ceiling (a_value); }
		public static int Min (int a_one, int a_other) { return Math.Min (a_one, a_other); }
		public static float Min (float a_one, float a_other) { return Math.Min (a_one, a_other); }
		public static int Max (int a_one, int a_other) { return Math.Max (a_one, a_other); }
		public static float Max (float a_one, float a_other) { return Math.Max (a_one, a_other); }
		public static int Clamp (int a_value, int a_min, int a_max) { return Math.Min (Math.Max (a_value, a_min), a_max); }
		public static float Clamp (float a_value, float a_min, float a_max) { return Math.Min (Math.Max (a_value, a_min), a_max); }
		public static float Abs (float a_value) { return Math.Abs (a_value); }
		public static float Pow (float a_value, float a_power) { return (float)Math.Pow (a_value, a_power); }
		public static float Log (float a_value) { return (float)Math.Log (a_value); }
		public static float Sqrt (float a_value) { return (float)Math.Sqrt (a_value); }

		public static float InverseLerp (float a_from, float a_to, float a_value)
		{
			return a_from == a_to ? 0f : Clamp ((a_value - a_from) / (a_to - a_from), 0f, 1f);
		}
	}

	public class Texture
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	/// <summary>
	/// Pixels are row-major from the bottom row; GetPixels and SetPixels copy.
	/// </summary>
	public class Texture2D : Texture
	{
		Color[] _pixels;

		public Texture2D (int a_width, int a_height)
		{
			width = a_width;
			height = a_height;
			_pixels = new Color[a_width * a_height];
		}

		public Color[] GetPixels ()
		{
			return (Color[])_pixels.Clone ();
		}

		public void SetPixels (Color[] a_colors)
		{
			Array.Copy (a_colors, _pixels, _pixels.Length);
		}

		/// <summary>
		/// Apply does nothing here, unlike Unity, which uploads the pixels to the GPU. Pixels set
		/// with SetPixels are readable at once through GetPixels.
		/// </summary>
		public void Apply ()
		{
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	/// <summary>
	/// The size is fixed at a 1080 x 1920 portrait screen, unlike Unity, which reports the real
	/// window or device size.
	/// </summary>
	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public static class Debug
	{
		public static void Log (object a_message)
		{
			Console.WriteLine (a_message);
		}

		public static void LogError (object a_message)
		{
			Console.WriteLine ("Error: " + a_message);
		}
	}

	/// <summary>
	/// The host opens the link: here it is printed.
	/// </summary>
	public static class Application
	{
		public static void OpenURL (string a_url)
		{
			Console.WriteLine ("Application.OpenURL " + a_url);
		}
	}

	public class Canvas
	{
		/// <summary>
		/// ForceUpdateCanvases does nothing here, unlike Unity, which runs the pending canvas
		/// layout at once.
		/// </summary>
		public static void ForceUpdateCanvases ()
		{
		}
	}

	/// <summary>
	/// The Android side (the share sheet) is not here: the call is printed, one argument a line and
	/// arrays item by item.
	/// </summary>
	public class AndroidJavaClass : IDisposable
	{
		string _className;

		public AndroidJavaClass (string a_className)
		{
			_className = a_className;
		}

		public void CallStatic (string a_method, params object[] a_args)
		{
			Console.WriteLine ("AndroidJavaClass " + _className + "." + a_method);
			foreach (object arg in a_args)
			{
				if (arg is Array)
				{
					foreach (object item in (Array)arg)
						Console.WriteLine ("  - " + item);
				}
				else
					Console.WriteLine ("  " + arg);
			}
		}

		public void Dispose ()
		{
		}
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string a_header)
		{
		}
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is dropped, and AddComponent in these stubs never reads the attribute. Unlike
		/// Unity, adding a component here does not also add the components it requires.
		/// </summary>
		public RequireComponent (Type a_type)
		{
		}
	}
}
