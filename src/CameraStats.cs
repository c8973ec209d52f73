using UnityEngine;

/// <summary>
/// No behaviour; Start is empty.
/// </summary>
public class CameraStats: MonoBehaviour
{

	// Use this for initialization
	void Start () {
	}
}
