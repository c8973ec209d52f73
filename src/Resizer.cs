/*
 * Keeps buttons placed for the screen aspect ratio. Awake records their starting positions, and
 * ResizeGUI rescales each x from those stored values, so repeated calls don't accumulate. Pressing
 * U reruns it.
 */
using UnityEngine;

public class  Resizer : MonoBehaviour {

	public GameObject[] btn;
	public float w = 4;
	public float h = 3;
	private Vector3[] btnPositions;
	private float aspect = 1;
	private float screenWidth;
	private float screenHeight;
	private float screenAspect;

	public void ResizeGUI()
	{
		aspect = w / h;
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		screenAspect = screenWidth / screenHeight;
		for (int i = 0; i < btn.Length; i++ )
		{
			// x is scaled by the screen aspect over the w/h design aspect; designed at 4:3, a 16:9
			// screen multiplies x by about 1.33.
			btn[i].transform.position = new Vector3(btnPositions[i].x * screenAspect / aspect, btnPositions[i].y, btnPositions[i].z);
		}
	}

	public void Awake() {
		btnPositions = new Vector3[btn.Length];
		for (int i=0; i<btn.Length; i++)
			btnPositions[i] = btn[i].transform.position;
		ResizeGUI();
	}
	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.U))
		{
			ResizeGUI();
		}
	}
}
