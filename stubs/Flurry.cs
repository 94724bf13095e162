// Stand-in for Flurry analytics, which can't be reached here and is not rebuilt: each event is printed.
using System;
using System.Collections.Generic;
using System.Linq;

public static class FlurryHelper
{
	public static void LogEvent(string eventName) { Console.WriteLine("[Flurry] " + eventName); }

	public static void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		Console.WriteLine("[Flurry] " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
	}
}
