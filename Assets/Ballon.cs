/*
 * Holds one balloon's scene object, color code, turn direction and random speed from 7 to 12.
 */
using UnityEngine;

public class Ballon{
	
	public GameObject plane;
	public int color;
	public int dir;
	public int speed;

	public Ballon(GameObject tempPlane, int tempColor){
		plane = tempPlane;
		color = tempColor;
		speed = Random.Range(7,13);
		dir = 1;
	}
}
