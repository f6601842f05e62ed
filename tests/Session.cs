using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// A user's session in the player, from the splash scene on. What the app prints is kept in output.
/// </summary>
public abstract class Session : IDisposable
{
	protected StringWriter output = new StringWriter ();
	TextWriter _console = Console.Out;

	protected Session ()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.SetOut (TextWriter.Synchronized (output));
		Player.Start ();
	}

	public void Dispose ()
	{
		Console.SetOut (_console);
	}

	protected static void Do (params string[] a_commands)
	{
		foreach (string command in a_commands)
			Player.Command (command);
	}

	protected static bool Shown (string a_name)
	{
		return GameObject.Find (a_name) != null;
	}

	protected static T Get<T> (string a_name)
	{
		return Player.Get<T> (a_name);
	}

	/// <summary>
	/// Runs frames until the condition holds, at most 100, since results come from threads.
	/// </summary>
	protected static void Until (Func<bool> a_condition)
	{
		for (int i = 0; i < 100 && !a_condition (); ++i)
			Player.Run (0);
	}

	protected static void Expect (string a_name, string a_text)
	{
		Until (() => Get<Text> (a_name).text == a_text);
		Assert.Equal (a_text, Get<Text> (a_name).text);
	}
}
