/*
 * Stretches the assigned plane once at start to fill a view two units tall and 2 × aspect wide,
 * placed ten units below its parent.
 */
using UnityEngine;

[System.Serializable]
public partial class BackPlan : MonoBehaviour {
	public GameObject other;
	public void Start ()
	{
		// Screen size plane.
		float master_screen_x = Screen.width;
		float master_screen_y = Screen.height;
		float screen_x = 2 * (master_screen_x/master_screen_y);
		float screen_y = 2;
		other.transform.localPosition = new Vector3(0,-10,0);
		other.transform.localEulerAngles = new Vector3(0,0,0);
		// A Plane primitive is 10 units across, so dividing by 10 makes it screen_x by 2 units.
		other.transform.localScale = new Vector3(screen_x/10,1,screen_y/10);
	}
	public void Update ()
	{
	}
}
