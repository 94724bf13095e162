/*
 * Start registers the scene builders, loads scene 0 and runs one frame; Run parses one typed
 * action, applies it to input, scene, network or ad state, and then runs one more frame. Frame
 * moves the clock, gives Start to newly active objects, runs due Invokes, sends Update, then
 * clears the one-frame input. The started set is shared by Frame and Send, so only objects that
 * have had Start receive Update or trigger messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// The engine's player loop, as Unity runs it: loads scene 0, gives new objects Start, runs the frames, and turns the
// user's typed actions into taps, keys, drags and trigger messages.
public static class Host
{
	const float FrameLength = 0.05f;
	static HashSet<GameObject> started = new HashSet<GameObject> ();
	static Collider zone;

	public static void Start ()
	{
		Scenes.Register ();
		Application.LoadLevel (0);
		Frame ();
	}

	public static void Frame ()
	{
		// Pause sets timeScale to 0, which makes deltaTime 0 and holds Time.time still, so Invokes
		// do not come due while paused. At scale 1 each frame adds 0.05 s, so 20 frames make one
		// second.
		Time.deltaTime = FrameLength * Time.timeScale;
		Time.time += Time.deltaTime;
		List<GameObject> starting;
		// The search repeats because a Start may create or show more objects, and those get their
		// own Start in the same frame before any Update. The inner check skips objects that an
		// earlier Start in the pass hid or destroyed.
		while ((starting = Object.all.Where (g => g.activeInHierarchy && !started.Contains (g)).ToList ()).Count > 0)
			foreach (GameObject g in starting)
				if (started.Add (g) && g != null && g.activeInHierarchy)
					g.SendMessage ("Start");
		MonoBehaviour.RunDueInvokes ();
		Send ("Update");
		// A key press and a mouse release last for exactly one Update.
		Input.keyDown = null;
		Input.mouseButtonUp = false;
	}

	static void Send (string message, object value = null)
	{
		// It walks a copy, so handlers may create or destroy objects while it runs.
		foreach (GameObject g in Object.all.ToList ())
			if (g != null && g.activeInHierarchy && started.Contains (g))
				g.SendMessage (message, value);
	}

	public static void Run (string line)
	{
		// The line is split into at most three words, so the third keeps its spaces. For example,
		// "tap Settings.ChangeAudioVolume 0.3" gives a type.method and a value.
		string[] words = line.Trim ().Split (' ', 3);
		switch (words[0]) {
		case "tap":
			Tap (words[1], words.Length > 2 ? words[2] : null);
			break;
		case "key":
			Input.keyDown = Enum.Parse<KeyCode> (words[1]);
			break;
		case "drag":
			// The pages' x is set directly and a release is reported, so the frame run below sees
			// a released mouse with the pages at that x.
			RectTransform pages = Object.FindObjectOfType<Snap> ().scroller;
			pages.anchoredPosition = new Vector2 (float.Parse (words[1]), pages.anchoredPosition.y);
			Input.mouseButtonUp = true;
			break;
		case "frames":
			// For example, "frames 20" runs 20 frames here plus the one after the switch, which is
			// 1.05 s at scale 1.
			for (int i = 0; i < int.Parse (words[1]); i++)
				Frame ();
			break;
		case "load":
			// A number replaces the current scene with that level, and a name such as Settings is
			// built on top of it.
			if (int.TryParse (words[1], out int level))
				Application.LoadLevel (level);
			else
				Application.LoadLevelAdditive (words[1]);
			break;
		case "offline":
		case "online":
			Application.internetReachability = words[0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			break;
		case "enter":
			Transform bus = Object.FindObjectOfType<VehicleControl> ().transform;
			bus.position = new Vector3 (bus.position.x, bus.position.y, bus.position.z + 10);
			// The zone is kept so that a later "exit" sends the same collider. The zone itself is
			// not started yet, so it gets no trigger message.
			zone = new GameObject (words[1] + "Zone") { tag = words[1] }.AddComponent<Collider> ();
			zone.transform.position = bus.position;
			Send ("OnTriggerEnter", zone);
			break;
		case "exit":
			Send ("OnTriggerExit", zone);
			break;
		case "skip":
			Advertisement.nextResult = ShowResult.Skipped;
			break;
		default:
			Console.WriteLine ("[Host] unknown action: " + line);
			return;
		}
		// Every known action ends with this frame, and unknown actions return before it.
		Frame ();
		if (words[0] == "drag" || words[0] == "frames" || words[0] == "enter" || words[0] == "exit")
			Where ();
	}

	// A button press: the public method of the active object of that type, or a static one; a parameterless method
	// given a value is a slider's, and the slider named after it is moved to that value first.
	static void Tap (string what, string arg)
	{
		string[] names = what.Split ('.');
		// The type is looked up in the assembly that holds GameConstants, and only public methods
		// are found.
		MethodInfo method = typeof (GameConstants).Assembly.GetType (names[0])?.GetMethod (names[1]);
		object target = method == null || method.IsStatic ? null : Object.FindObjectOfType (method.DeclaringType);
		if (method == null || !method.IsStatic && target == null) {
			Console.WriteLine ("[Host] nothing to tap: " + what);
			return;
		}
		try {
			ParameterInfo[] parameters = method.GetParameters ();
			if (arg != null && parameters.Length == 0)
				GameObject.Find (names[1]).GetComponent<Slider> ().value = float.Parse (arg);
			// Every parameter gets the same text, converted to its type. For example, "tap
			// LevelSelection.PlayLevel 3" passes the int 3.
			object[] args = parameters.Select (p => Convert.ChangeType (arg, p.ParameterType)).ToArray ();
			// DoNotWrapExceptions lets the catch report the game's own exception instead of a
			// TargetInvocationException.
			method.Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);
		} catch (Exception e) {
			Console.WriteLine ("[Unity] " + e.GetType ().Name + " in " + what + ": " + e.Message);
		}
	}

	static void Where ()
	{
		Snap snap = Object.FindObjectOfType<Snap> ();
		if (snap != null)
			Console.WriteLine ("[Host] level pages at x = " + snap.scroller.anchoredPosition.x);
		WeatherParticles weather = Object.FindObjectOfType<WeatherParticles> ();
		if (weather != null)
			Console.WriteLine ("[Host] " + weather.target.name + " at " + weather.target.position + ", " + weather.name + " at " + weather.transform.position);
	}
}
