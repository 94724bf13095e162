using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

// Each test launches the game as `dotnet run --project example` does and types the user's actions; between tests
// every static of the engine stand-in, the other stand-ins, the scripts and the host starts afresh.
public abstract class Game
{
	StringWriter output;
	/// <summary>
	/// Kept across Reset so a relaunch within this test reads what earlier launches saved.
	/// </summary>
	readonly string prefs = Path.GetTempFileName ();

	protected Game ()
	{
		Console.SetOut (output = new StringWriter ());
		Reset ();
	}

	// The statics as they stand before the first launch
	static readonly Dictionary<FieldInfo, object> initial = new[] { typeof (GameObject), typeof (GameConstants), typeof (Host) }
		.SelectMany (t => t.Assembly.GetTypes ()).Where (t => !t.ContainsGenericParameters)
		.SelectMany (t => { RuntimeHelpers.RunClassConstructor (t.TypeHandle); return t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic); })
		.Where (f => !f.IsLiteral && !f.IsInitOnly).ToDictionary (f => f, f => f.GetValue (null));

	// Everything as before a launch of the app, but the prefs that earlier launches saved; each list starts empty.
	protected void Reset ()
	{
		// initial ran each class constructor first, so these are the statics before any test;
		// readonly and const fields are never reset, and a collection gets a fresh empty instance
		// of its type, though a string is kept as it is.
		foreach (var field in initial)
			field.Key.SetValue (null, field.Value is IEnumerable && !(field.Value is string) ? Activator.CreateInstance (field.Value.GetType ()) : field.Value);
		PlayerPrefs.path = prefs;
	}

	protected string Launch (params string[] lines)
	{
		int from = output.GetStringBuilder ().Length;
		Host.Start ();
		return output.ToString ().Substring (from) + Act (lines);
	}

	protected string Act (params string[] lines)
	{
		int from = output.GetStringBuilder ().Length;
		foreach (string line in lines)
			Host.Run (line);
		return output.ToString ().Substring (from);
	}

	protected static int Count (string text, string what)
	{
		// Counts non-overlapping occurrences: "a,b,a" split on "a" gives three parts, so 2.
		return text.Split (what).Length - 1;
	}
}
