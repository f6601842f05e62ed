// Stand-in for the Unity player, not Unity: it starts in the splash scene, runs frames, takes one
// command a line on standard input and prints the screen on `show`. After each command it runs
// frames for half a second, so that background work lands.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
	static void Main ()
	{
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null)
			Command (line);
	}

	public static void Start ()
	{
		PlayerLoop.AddScene ("splash", Scenes.SplashScene);
		PlayerLoop.AddScene ("main", Scenes.MainScene);
		PlayerLoop.LoadScene ("splash");
		Run (0.5f);
	}

	/// <summary>
	/// Frames for that long, in real time, and one more, so that a scene loaded at the end of the last
	/// one has started.
	/// </summary>
	public static void Run (float a_seconds)
	{
		for (int i = 0; i <= Mathf.RoundToInt (a_seconds / PlayerLoop.frameTime); ++i)
		{
			PlayerLoop.Frame ();
			Thread.Sleep ((int)(PlayerLoop.frameTime * 1000));
		}
	}

	public static void Command (string a_line)
	{
		string[] words = a_line.Trim ().Split (new[] { ' ' }, 3);
		try
		{
			Do (words);
		}
		catch (ArgumentException e)
		{
			Console.WriteLine ("Error: " + e.Message);
		}
		catch (Exception e)
		{
			Console.WriteLine ("Error: " + e);
		}
		Run (0.5f);
	}

	static void Do (string[] a_words)
	{
		switch (a_words [0])
		{
		case "":
			break;
		case "show":
			foreach (GameObject go in PlayerLoop.Shown ())
				Console.WriteLine ((go.name + " " + Describe (go)).TrimEnd ());
			break;
		case "wait":
			Run (Number (a_words [1]));
			break;
		default:
			if (GameObject.Find ("EventSystem") == null)
				Console.WriteLine ("input ignored: EventSystem is off");
			else
				Input (a_words);
			break;
		}
	}

	static void Input (string[] a_words)
	{
		switch (a_words [0])
		{
		case "click":
			Get<Button> (a_words [1]).onClick.Invoke ();
			break;
		case "type":
			InputField field = Get<InputField> (a_words [1]);
			field.text = a_words.Length > 2 ? a_words [2] : "";
			field.onEndEdit.Invoke (field.text);
			break;
		case "slide":
			Get<Slider> (a_words [1]).value = Number (a_words [2]);
			break;
		case "down":
		case "drag":
		case "up":
			PointerEventData data = new PointerEventData { position = new Vector2 (Number (a_words [1]), Number (a_words [2])) };
			Painter painter = Get<Painter> (GameObject.Find ("FrontPainter") != null ? "FrontPainter" : "BackPainter");
			if (a_words [0] == "down")
				painter.OnPointerDown (data);
			else if (a_words [0] == "drag")
				painter.OnDrag (data);
			else
				painter.OnPointerUp (data);
			break;
		default:
			throw new ArgumentException ("unknown command " + a_words [0]);
		}
	}

	public static T Get<T> (string a_name)
	{
		GameObject go = GameObject.Find (a_name);
		T component = go == null ? default(T) : go.GetComponent<T> ();
		if (component == null)
			throw new ArgumentException ("no shown " + a_name + " with a " + typeof(T).Name);
		return component;
	}

	static float Number (string a_text)
	{
		return float.Parse (a_text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// What the screen shows of an object: its text, its input text, its slider's value, or its image's colour.
	/// </summary>
	static string Describe (GameObject a_go)
	{
		Text text = a_go.GetComponent<Text> ();
		InputField field = a_go.GetComponent<InputField> ();
		Slider slider = a_go.GetComponent<Slider> ();
		Image image = a_go.GetComponent<Image> ();
		if (text != null)
			return text.text;
		if (field != null)
			return field.text;
		if (slider != null)
			return slider.value.ToString (CultureInfo.InvariantCulture);
		return image != null && image.enabled ? image.color.ToString () : "";
	}
}
