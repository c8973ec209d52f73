// Stand-in for the Unity engine's scene objects (Object, GameObject, Component, Transform,
// MonoBehaviour): only what the scripts call, so they build and run without Unity.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object {
	internal bool destroyed;

	public static bool operator == (Object a, Object b) {
		bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
		return aNull || bNull ? aNull == bNull : (object)a == (object)b;
	}

	public static bool operator != (Object a, Object b) {
		return !(a == b);
	}

	public static T FindObjectOfType<T> () where T : Object {
		return FindObjectsOfType<T>().FirstOrDefault();
	}

	public static T[] FindObjectsOfType<T> () where T : Object {
		return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
	}

	/// <summary>Copies the object with its components and children; an inactive original is a prefab asset and gives an active copy.</summary>
	public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
		GameObject copy = Copy(original, null);
		// Unity gives a clone the original's own active state; this stub always activates the
		// copy.
		copy.activeSelf = true;
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return copy;
	}

	static GameObject Copy (GameObject original, Transform parent) {
		GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
		copy.transform.SetParent(parent, false);
		copy.transform.localPosition = original.transform.localPosition;
		copy.transform.localRotation = original.transform.localRotation;
		foreach (Component c in original.components.Skip(1)) {
			// This is a shallow copy. Unlike Unity, references a component holds to objects inside
			// the copied hierarchy still point at the originals, not at the clones.
			Component clone = (Component)c.MemberwiseClone();
			clone.gameObject = copy;
			// Unity runs Awake of an active clone inside Instantiate; here Awake and Start wait
			// for the next Engine.Frame.
			if (clone is MonoBehaviour b) b.awoken = b.started = false;
			copy.components.Add(clone);
		}
		foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
		return copy;
	}

	public static void DestroyImmediate (GameObject obj) {
		obj.transform.SetParent(null, false);
		foreach (Transform child in obj.transform.children.ToList()) DestroyImmediate(child.gameObject);
		// Unlike Unity, no OnDisable or OnDestroy is called; the object and its components only
		// read as null afterwards.
		obj.destroyed = true;
		obj.components.ForEach(c => c.destroyed = true);
		Engine.objects.Remove(obj);
	}
}

public class GameObject : Object {
	public string name;
	public string tag = "Untagged";
	public bool activeSelf { get; internal set; } = true;
	public Transform transform { get; }
	internal List<Component> components = new List<Component>();

	public GameObject (string name) {
		this.name = name;
		transform = new Transform { gameObject = this };
		components.Add(transform);
		Engine.objects.Add(this);
	}

	public GameObject gameObject { get { return this; } }
	public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

	public void SetActive (bool value) {
		// Only the flag changes here; Unity also calls OnEnable or OnDisable, and a first Awake,
		// right away.
		activeSelf = value;
	}

	public T AddComponent<T> () where T : Component, new() {
		// Unity calls Awake and OnEnable inside AddComponent on an active object; this stub leaves
		// both to the next frame.
		T c = new T { gameObject = this };
		components.Add(c);
		return c;
	}

	public T GetComponent<T> () {
		return components.OfType<T>().FirstOrDefault();
	}

	/// <summary>An active object by name, or a path "A/B" from the active root A on, as Transform.Find goes.</summary>
	public static GameObject Find (string name) {
		string[] path = name.Split('/', 2);
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && o.name == path[0])) {
			if (path.Length == 1) return o;
			Transform found = o.transform.parent == null ? o.transform.Find(path[1]) : null;
			if (found != null) return found.gameObject;
		}
		return null;
	}

	/// <summary>Calls the method on each MonoBehaviour of this object, whatever its visibility, as the physics does for trigger contacts.</summary>
	public void SendMessage (string methodName, object value) {
		foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public string tag { get { return gameObject.tag; } }

	public T GetComponent<T> () {
		return gameObject.GetComponent<T>();
	}
}

public class Transform : Component {
	internal List<Transform> children = new List<Transform>();
	public Transform parent { get; private set; }
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;

	public Vector3 position {
		get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
		set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
	}

	public Quaternion rotation {
		get { return parent == null ? localRotation : parent.rotation * localRotation; }
		set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
	}

	public Vector3 eulerAngles {
		get { return rotation.eulerAngles; }
		set { rotation = Quaternion.Euler(value); }
	}

	public Vector3 forward { get { return rotation * Vector3.forward; } }
	public int childCount { get { return children.Count; } }

	public Transform GetChild (int index) {
		return children[index];
	}

	public void SetParent (Transform p, bool worldPositionStays = true) {
		Vector3 pos = position;
		Quaternion rot = rotation;
		parent?.children.Remove(this);
		parent = p;
		p?.children.Add(this);
		if (worldPositionStays) {
			position = pos;
			rotation = rot;
		}
	}

	/// <summary>A child by name, or by a path "B/C"; inactive children are found too.</summary>
	public Transform Find (string path) {
		Transform t = this;
		foreach (string n in path.Split('/')) {
			t = t.children.FirstOrDefault(c => c.gameObject.name == n);
			if ((object)t == null) return null;
		}
		return t;
	}

	public void Rotate (Vector3 axis, float angle) {
		localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
	}

	public void LookAt (Transform target) {
		Vector3 d = target.position - position;
		rotation = Quaternion.Euler(-Mathf.Atan2(d.y, System.MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
	}
}

public class MonoBehaviour : Component {
	internal bool awoken, started;
	bool isEnabled = true;

	public bool enabled {
		get { return isEnabled; }
		set {
			if (isEnabled == value) return;
			isEnabled = value;
			if (awoken && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
		}
	}

	public static void print (object message) {
		System.Console.WriteLine(message);
	}

	public void StartCoroutine (IEnumerator routine) {
		Engine.Start(new Routine { owner = this, body = routine });
	}

	public void StartCoroutine (string methodName) {
		IEnumerator body = (IEnumerator)GetType().GetMethod(methodName, Engine.AnyInstance).Invoke(this, null);
		Engine.Start(new Routine { owner = this, body = body, name = methodName });
	}

	public void StopCoroutine (string methodName) {
		Engine.routines.ForEach(r => r.dead |= r.owner == this && r.name == methodName);
	}

	public void StopAllCoroutines () {
		Engine.routines.ForEach(r => r.dead |= r.owner == this);
	}
}
