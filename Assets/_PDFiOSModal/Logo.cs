/*
 * Places the assigned plane at start one eighth of the view width in from the left edge and 0.1
 * from the negative-z edge, with x scale set to 1/40 of the width.
 */
using UnityEngine;

[System.Serializable]
public partial class Logo : MonoBehaviour {
	public GameObject other;
	
	public void Start ()
	{
		// Screen size plane.
		float master_screen_x = Screen.width;
		float master_screen_y = Screen.height;
		float screen_x = 2 * (master_screen_x/master_screen_y);
		float screen_y = 2;
		float x = screen_x/40;
		// For example, at 16:9 screen_x is about 3.556, so x is 0.0889 and the logo centre sits at
		// about -1.333.
		other.transform.localPosition = new Vector3(x*5 - (screen_x/2),0,0.1f - (screen_y/2));
		other.transform.localEulerAngles = new Vector3(0,0,0);
		other.transform.localScale = new Vector3(x, 0.05f, 0.02f);
	}
	public void Update ()
	{
	}
}
