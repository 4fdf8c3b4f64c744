/*
 * Runs the game without a screen, driven by standard input. Main installs the scene builders,
 * loads scene 0 and passes each trimmed line to Run until input ends or the application quits. Run
 * turns each command into simulated input followed by Host.Step calls. Call finds a component and
 * a method by reflection and presses and releases any UI item around the call. Show prints the
 * texts that fall inside the camera's view. A failing line only prints its error, and the loop
 * reads the next one.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: loads scene 0, then runs one command per line from standard input.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Install();
		Host.LoadScene(0);
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null)
		{
			// Errors thrown inside a reflected call arrive wrapped, so the inner exception's
			// message is the one printed.
			try { Run(line.Trim()); }
			catch (Exception e) { Console.WriteLine("cannot run '" + line + "': " + (e.InnerException ?? e).Message); }
		}
	}

	/// <summary>
	/// With the invariant culture, "0.5" parses the same way under every locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Run(string line)
	{
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with '#' are skipped.
		if (a.Length == 0 || a[0].StartsWith("#")) return;
		switch (a[0])
		{
			case "wait": Host.Wait(F(a[1])); break;
			case "call": Call(a[1], a.Length > 2 ? a[2] : null); break;
			case "touch":
				Vector2 p = new Vector2(F(a[1]), F(a[2]));
				// Began and Ended each get their own step, so the game sees them in two separate
				// frames.
				Input.Touch(p, TouchPhase.Began); Host.Step();
				Input.Touch(p, TouchPhase.Ended); Host.Step();
				break;
			case "drag":
				Vector2 from = new Vector2(F(a[1]), F(a[2])), to = new Vector2(F(a[3]), F(a[4]));
				Input.Touch(from, TouchPhase.Began); Host.Step();
				// Ten moves, each a tenth further along the line. From (0,0) to (1,2), the first
				// move is at (0.1,0.2) and the tenth lands on `to` before Ended, which makes 12
				// steps in all.
				for (int i = 1; i <= 10; i++) { Input.Touch(Vector2.Lerp(from, to, i / 10f), TouchPhase.Moved); Host.Step(); }
				Input.Touch(to, TouchPhase.Ended); Host.Step();
				break;
			case "key":
				Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); Host.Step();
				break;
			case "show": Show(); break;
			default: throw new Exception("unknown command (wait, call, touch, drag, key, show)");
		}
	}

	/// <summary>
	/// Calls Type.Method on an active component as its button would. Where the method takes no
	/// argument, a number picks the n-th active component of that type.
	/// </summary>
	public static void Call(string target, string arg)
	{
		string[] tm = target.Split('.');
		// The type name is looked up in the assembly that holds GameBubble.
		Type type = typeof(GameBubble).Assembly.GetType(tm[0]) ?? throw new Exception("no type " + tm[0]);
		MonoBehaviour[] found = Host.FindAll<MonoBehaviour>().Where(c => c.GetType() == type && c.gameObject.activeInHierarchy).ToArray();
		if (found.Length == 0) throw new Exception("no active " + tm[0]);
		// A method whose parameter count fits the argument wins. Otherwise a parameterless one is
		// taken, and the argument then counts as a component number.
		MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == tm[1] && x.GetParameters().Length == (arg != null ? 1 : 0))
			?? type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == tm[1] && x.GetParameters().Length == 0)
			?? throw new Exception("no method " + target);
		MonoBehaviour c = found[0];
		object[] args = new object[0];
		if (m.GetParameters().Length == 1)
		{
			Type pt = m.GetParameters()[0].ParameterType;
			// Enum parameters are parsed by member name; any other parameter type goes through
			// ChangeType with the invariant culture.
			args = new object[] { pt.IsEnum ? Enum.Parse(pt, arg) : Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture) };
		}
		else if (arg != null) c = found[int.Parse(arg) - 1];
		// Any UI item is pressed before the call and released after it, as a real tap would.
		tk2dUIItem item = c.GetComponent<tk2dUIItem>();
		if (item != null) item.SimulateDown();
		m.Invoke(c, args);
		if (item != null) item.SimulateUp();
	}

	/// <summary>
	/// Prints the loaded scene, the open pop-up and each active text that lies on screen.
	/// </summary>
	public static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevel + (PopUpManager.Instance() != null ? ", pop-up " + PopUpManager.Instance().currentPopUpState : ""));
		Camera cam = Camera.main;
		foreach (tk2dTextMesh t in Host.FindAll<tk2dTextMesh>())
		{
			if (!t.gameObject.activeInHierarchy || string.IsNullOrEmpty(t.text)) continue;
			Vector3 pos = t.transform.position;
			if (cam != null)
			{
				// The screen corners are projected at the text's own depth, and a margin of 0.01
				// keeps texts lying exactly on an edge.
				float depth = pos.z - cam.transform.position.z;
				Vector3 lo = cam.ScreenToWorldPoint(new Vector3(0, 0, depth));
				Vector3 hi = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, depth));
				if (pos.x < lo.x - 0.01f || pos.x > hi.x + 0.01f || pos.y < lo.y - 0.01f || pos.y > hi.y + 0.01f) continue;
			}
			// Prints the parent's name as a prefix when there is one, e.g. "title: Free the toys"
			// becomes "HELP/title: Free the toys".
			Console.WriteLine("  " + (t.transform.parent != null ? t.transform.parent.gameObject.name + "/" : "") + t.gameObject.name + ": " + t.text);
		}
	}
}
