// Stand-in for the Unity engine's plain components and yield instructions: they hold the data
// the scripts set and read; no physics, rendering or animation is run.
using System.Collections.Generic;

namespace UnityEngine;

public class AnimationClip {
	public float length;
}

public class Animation : Component {
	public AnimationClip clip;
	string playing;

	public void Play (string animation) {
		playing = animation;
	}

	public bool IsPlaying (string animation) {
		return playing == animation;
	}
}

public class Animator : Component {
	Dictionary<string, float> floats = new Dictionary<string, float>();

	public void SetFloat (string name, float value) {
		floats[name] = value;
	}

	public float GetFloat (string name) {
		return floats.GetValueOrDefault(name);
	}
}

public class Camera : Component {
	public float depth;
}

public class Collider : Component {
	public bool enabled = true;
}

public class BoxCollider : Collider { }

public class CapsuleCollider : Collider { }

public class Rigidbody : Component {
	public bool isKinematic;
}

public class WaitForSeconds {
	internal float seconds;

	public WaitForSeconds (float seconds) {
		this.seconds = seconds;
	}
}

public class WaitForEndOfFrame { }
