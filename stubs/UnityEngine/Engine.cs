// Stand-in for the Unity engine's player loop and device side (Engine, Time, Input, Screen,
// PlayerPrefs, Application): the host drives frames with Engine.Frame and sets the input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

class Routine {
	public MonoBehaviour owner;
	public IEnumerator body;
	public string name;
	public object wait;
	public float due;
	public int frame;
	public bool dead;
}

/// <summary>The host's part: the scene, its frames and its coroutines.</summary>
public static class Engine {
	internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<Routine> routines = new List<Routine>();
	static int frame;

	/// <summary>Awake and OnEnable once, then Start once, then Update, then the coroutines that are due, then those waiting for the frame's end.</summary>
	public static void Frame (float deltaTime) {
		frame++;
		Time.deltaTime = deltaTime * Time.timeScale;
		Time.time += Time.deltaTime;
		foreach (MonoBehaviour b in Live().Where(b => !b.awoken)) {
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled) Call(b, "OnEnable");
		}
		foreach (MonoBehaviour b in Live().Where(b => !b.started && b.enabled)) {
			b.started = true;
			Call(b, "Start");
		}
		foreach (MonoBehaviour b in Live().Where(b => b.started && b.enabled)) Call(b, "Update");
		Resume(r => !(r.wait is WaitForEndOfFrame) && r.frame < frame && r.due <= Time.time);
		Resume(r => r.wait is WaitForEndOfFrame);
		Input.down.Clear();
		Input.up.Clear();
	}

	public static void Reset () {
		objects.Clear();
		routines.Clear();
		frame = 0;
		Time.time = Time.deltaTime = 0;
		Time.timeScale = 1;
		Input.mousePosition = Vector3.zero;
		Input.axes.Clear();
		Input.down.Clear();
		Input.up.Clear();
	}

	static List<MonoBehaviour> Live () {
		return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
	}

	internal static void Call (MonoBehaviour b, string methodName, params object[] args) {
		MethodInfo m = b.GetType().GetMethod(methodName, AnyInstance);
		if (m != null && !b.destroyed) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
	}

	internal static void Start (Routine r) {
		routines.Add(r);
		Step(r);
	}

	static void Step (Routine r) {
		if (r.body.MoveNext() && !r.dead) {
			r.wait = r.body.Current;
			r.due = Time.time + ((r.wait as WaitForSeconds)?.seconds ?? 0);
			r.frame = frame;
		}
		else r.dead = true;
	}

	/// <summary>Runs each ready coroutine to its next yield; a coroutine ends with its object's deactivation or destruction.</summary>
	static void Resume (Func<Routine, bool> ready) {
		foreach (Routine r in routines.Where(r => !r.dead && ready(r)).ToList()) {
			if (r.owner == null || !r.owner.gameObject.activeInHierarchy) r.dead = true;
			if (!r.dead) Step(r);
		}
		routines.RemoveAll(r => r.dead);
	}
}

public static class Time {
	public static float deltaTime { get; internal set; }
	public static float time { get; internal set; }
	public static float timeScale = 1;
}

public enum KeyCode { U = 117 }

/// <summary>The device's input, set by the host: axes, the mouse, and the buttons and keys pressed (down) or released (up) this frame.</summary>
public static class Input {
	public static Vector3 mousePosition;
	public static Dictionary<string, float> axes = new Dictionary<string, float>();
	public static HashSet<object> down = new HashSet<object>(), up = new HashSet<object>();

	public static float GetAxis (string axisName) {
		return axes.GetValueOrDefault(axisName);
	}

	public static bool GetMouseButtonDown (int button) {
		return down.Contains(button);
	}

	public static bool GetMouseButtonUp (int button) {
		return up.Contains(button);
	}

	public static bool GetKeyDown (KeyCode key) {
		return down.Contains(key);
	}
}

public static class Screen {
	public static int width = 1920, height = 1080;
}

/// <summary>Kept in memory for the run.</summary>
public static class PlayerPrefs {
	static Dictionary<string, object> values = new Dictionary<string, object>();

	public static int GetInt (string key, int defaultValue = 0) {
		return values.GetValueOrDefault(key) is int v ? v : defaultValue;
	}

	public static void SetInt (string key, int value) {
		values[key] = value;
	}

	public static string GetString (string key, string defaultValue) {
		return values.GetValueOrDefault(key) as string ?? defaultValue;
	}

	public static void DeleteAll () {
		values.Clear();
	}
}

/// <summary>No browser here: the address is printed.</summary>
public static class Application {
	public static void OpenURL (string url) {
		Console.WriteLine("OpenURL " + url);
	}
}
