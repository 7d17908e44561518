/*
 * Sets the assigned plane at start to 0.2 units square near the right edge and the negative-z
 * edge, each inset by 1/15 of a unit, at y -9.5.
 */
using UnityEngine;

[System.Serializable]
public partial class ExitButton : MonoBehaviour {
	public GameObject other;
	
	public void Start ()
	{
		// Screen size plane.
		float master_screen_x = Screen.width;
		float master_screen_y = Screen.height;
		float screen_x = 2 * (master_screen_x/master_screen_y);
		float screen_y = 2;
		other.transform.localPosition = new Vector3(screen_x/2 - screen_y/30,-9.5f,-(screen_y/2) + screen_y/30);
		other.transform.localEulerAngles = new Vector3(0,0,0);
		other.transform.localScale = new Vector3(screen_y/100,1,screen_y/100);
	}
	public void Update ()
	{
	}
}
