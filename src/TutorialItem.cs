/*
 * Empty component; Start and Update do nothing.
 */
using UnityEngine;

public class TutorialItem: MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
