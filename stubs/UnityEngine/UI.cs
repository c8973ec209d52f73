// Stand-in for Unity's UI components: plain data the scripts set and read.
namespace UnityEngine.UI;

public class Text : MonoBehaviour {
	public string text;
}

public class Slider : MonoBehaviour {
	public float value;
}

public class Button : MonoBehaviour { }
