using UnityEngine;

/// <summary>
/// The player on foot; the scripts use only its transform.
/// </summary>
public class PlayerController : MonoBehaviour {
}
