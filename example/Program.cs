// The game's start: plays the engine's host part. It loads the Menu scene, then reads one command
// a line: frames N, press BUTTON, click OBJECT METHOD [ARG], show, where NAME, quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {

	public static void Main() {
		Scenes.Register();
		Host.Load("Menu");
		string line;
		while (!Host.quitRequested && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try {
				Run(words, line.Substring(line.IndexOf(words[0]) + words[0].Length).Trim());
			} catch (Exception e) {
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	static void Run(string[] words, string rest) {
		switch (words[0]) {
		case "frames":
			for (int i = int.Parse(words[1]); i > 0 && !Host.quitRequested; i--) Host.Frame();
			break;
		case "press":
			Input.Press(words[1]);
			break;
		case "click":
			Click(words[1], words[2], words.Skip(3).ToArray());
			break;
		case "show":
			foreach (GameObject go in Host.SceneObjects().Where(o => o.activeInHierarchy)) {
				if (go.GetComponent<UnityEngine.UI.Text>() is UnityEngine.UI.Text t && t.enabled) Console.WriteLine(go.name + ": " + t.text);
				if (go.GetComponent<GUIText>() is GUIText g && g.enabled) Console.WriteLine(go.name + ": " + g.text);
			}
			break;
		case "where":
			foreach (GameObject go in Host.SceneObjects().Where(o => o.name.StartsWith(rest)))
				Console.WriteLine(go.name + ": " + (go.activeInHierarchy ? "active " : "inactive ") + go.transform.position);
			break;
		case "quit":
			Host.quitRequested = true;
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
		}
	}

	/// <summary>A UI button's click: the public method on the named active object, or on its component that has it.</summary>
	static void Click(string objectName, string methodName, string[] args) {
		GameObject go = Host.SceneObjects().LastOrDefault(o => o.name == objectName && o.activeInHierarchy);
		if (go == null) { Console.WriteLine("no active object " + objectName); return; }
		foreach (object target in go.GetComponents<Component>().Prepend<object>(go)) {
			MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public);
			if (m == null || m.GetParameters().Length != args.Length) continue;
			m.Invoke(target, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
			return;
		}
		Console.WriteLine("no method " + methodName + " on " + objectName);
	}
}
