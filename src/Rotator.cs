using UnityEngine;

public class Rotator : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Spins one degree per frame about the local up axis, so speed follows frame rate.
        transform.Rotate(Vector3.up, 1);
    }
}
