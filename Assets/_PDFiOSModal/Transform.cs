/*
 * Sets the assigned object's z to 0.5/tan(fov/2), where the main camera's vertical view spans one
 * unit; at 60° this is 0.866.
 */
using UnityEngine;

[System.Serializable]
public partial class Transform : MonoBehaviour {
	public GameObject other;
	
	public void Start ()
	{
		other.transform.localPosition = new Vector3(0, 0, 
			(0.5f/Mathf.Tan(Camera.main.fieldOfView / 2 * Mathf.Deg2Rad)));
		other.transform.localEulerAngles = new Vector3(-90,0,0);
		other.transform.localScale = new Vector3(1,1,1);
	}
	public void Update ()
	{
	}
}
