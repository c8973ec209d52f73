using UnityEngine;

public class  Resizer : MonoBehaviour {

	public GameObject[] btn;
	public float w = 4;
	public float h = 3;
	private Vector3[] vbtn;
	private float k = 1;
	private float cw;
	private float ch;
	private float ck;

	public void ResizeGUI()
	{
		k = w / h;
		cw = Screen.width;
		ch = Screen.height;
		ck = cw / ch;
		for (int i = 0; i < btn.Length; i++ )
		{
			// x scales by screen aspect over w/h, so a 16:9 screen against 4:3 multiplies x by
			// 1.33.
			btn[i].transform.position = new Vector3(vbtn[i].x * ck / k, vbtn[i].y, vbtn[i].z);
		}
	}

	public void Awake() {
		// Positions are captured once, so repeated resizes never compound.
		vbtn = new Vector3[btn.Length];
		for (int i=0; i<btn.Length; i++)
			vbtn[i] = btn[i].transform.position;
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
