/*
 * Shows the result of the last round. Start shows an AdMob banner and reads the last played mode
 * from PlayerPrefs key "MR". It then displays that mode's header and most recent score, and places
 * replay and exit balloons plus a randomly chosen praise image. In Update, a tap on the replay
 * balloon loads a game scene chosen by state. Any other tap, once the screen has been up for more
 * than two seconds, hides the banner and returns to the title scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DisplayScore : MonoBehaviour 
{
	//Score
	int numScore;
	string lastScore;
	Font font;

	GameObject plane;

	//UI
	Rect Replay;

	int state;

	float timeOnScreen;
	GameObject replayBallon;

	List<string> scoreHeader;

	IEnumerator sleep()
	{
		yield return new WaitForSeconds(2.0f);
	}
	void Start ()
	{
		AdmobAd.Instance().Init("YOUR_ADMOB_PUBLISHER_ID");
		AdmobAd.Instance().SetTestMode(false);

		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.Banner ,AdmobAd.AdLayout.Top);
		AdmobAd.Instance().ShowBannerAd();

		float SW = Screen.width;
		float SH = Screen.height;
		float scaler = 2 * (SW / SH);
		float quadSize = 2f;

		timeOnScreen = 0;

		scoreHeader = new List<string>();
		scoreHeader.Add("BawoonBurst");
		scoreHeader.Add("TimeTrial");
		scoreHeader.Add("PointPlay");
		scoreHeader.Add("ComboBreaker");

		// An "MR" value other than the four mode keys, or a missing one, leaves state at 0.
		state = 0;
		string MR = PlayerPrefs.GetString("MR");
		if( MR == "BB" )
		{
			state = 0;
		}
		if( MR == "TT" )
		{
			state = 1;
		}
		if( MR == "CB" )
		{
			state = 3;
		}
		if( MR == "PP" )
		{
			state = 2;
		}
		plane = GameObject.CreatePrimitive(PrimitiveType.Plane);
		plane.transform.localScale = new Vector3(scaler * 0.09f, 0.18f, 0.04f);
		plane.transform.position = new Vector3(0, 0, 0.70f);
		plane.renderer.material = Resources.Load(scoreHeader[state]) as Material;

		font = Resources.Load("JUNEBUG_") as Font;
		font.material.color = new Color(113/255.0f, 3/255.0f,0.0f, 1.0f);

		// The mode key holds the count of stored scores, so the newest score sits at index
		// count-1. For mode BB with a count of 3, this reads "BB2".
		numScore = PlayerPrefs.GetInt(MR);

		lastScore = PlayerPrefs.GetInt(MR + (numScore - 1).ToString()).ToString();

		GameObject Score = new GameObject();
		TextMesh textMesh = Score.AddComponent("TextMesh") as TextMesh;
		MeshRenderer meshRenderer = Score.AddComponent("MeshRenderer") as MeshRenderer;
		textMesh.text = "SCORE: " + lastScore;
		textMesh.font = font;
		textMesh.alignment = TextAlignment.Center;
		textMesh.transform.position = new Vector3(-scaler * 0.30f, 0, 0.4f);
		textMesh.transform.Rotate(new Vector3(90, 0, 0));
		textMesh.transform.localScale = new Vector3(0.015f * scaler,0.015f * scaler,0.015f * scaler);
		meshRenderer.material = font.material;

		replayBallon = GameObject.CreatePrimitive(PrimitiveType.Plane);
		replayBallon.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
		replayBallon.transform.position = new Vector3(-scaler * 0.20f, 0.2f, -0.6f);
		replayBallon.renderer.material = Resources.Load("Replay") as Material;

		GameObject exit = GameObject.CreatePrimitive(PrimitiveType.Plane);
		exit.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
		exit.transform.position = new Vector3(scaler * 0.20f, 0.2f, -0.6f);
		exit.renderer.material = Resources.Load("noBallon") as Material;

		List<string> Good = new List<string> ();
		Good.Add ("GoodWork");
		Good.Add ("WellDone");
		GameObject praise = GameObject.CreatePrimitive(PrimitiveType.Plane);
		praise.transform.localScale = new Vector3(0.06f * scaler, 0.05f,0.05f);
		praise.transform.position = new Vector3(0, 0.2f, 0);
		// Random.Range with int bounds excludes the upper bound, so this picks index 0 or 1.
		praise.renderer.material = Resources.Load(Good[Random.Range(0,Good.Count)]) as Material;
	}
	
	// Update is called once per frame
	void Update () 
	{
		sleep();
		timeOnScreen += Time.deltaTime;
		if( Input.GetMouseButtonDown(0) )
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit myHit;
			Physics.Raycast(ray, out myHit);

			Vector3 pos = replayBallon.transform.localPosition;
			// The replay hit box is the balloon position ±0.2 along X and ±0.25 along Z.
			Vector4 spot = new Vector4(pos.x - 0.2f , pos.x + 0.2f , pos.z - 0.25f , pos.z + 0.25f);
			if(checkCollision(myHit.point, spot))
			{
				if( state == 0 )
				{
					Application.LoadLevel("BawoonBurst");
				}
				else if( state == 1 )
				{
					Application.LoadLevel("TimeTrial");
				}
				else if( state == 2 )
				{
					Application.LoadLevel("ComboBreaker");
				}
				else if( state == 3 )
				{
					Application.LoadLevel("PointPlay");
				}
			}
			else if(timeOnScreen > 2)
			{
				// Reached only when the tap missed replay and more than two seconds have passed;
				// earlier taps elsewhere do nothing.
				AdmobAd.Instance().HideBannerAd();
				Application.LoadLevel("TitleScreen");
			}
		}
	}

	/// <summary>
	/// Inclusive box test: x must lie within plane.x..plane.y and z within plane.z..plane.w.
	/// </summary>
	bool checkCollision(Vector3 hit, Vector4 plane)
	{
		if(plane.x <= hit.x && plane.y >= hit.x && plane.z <= hit.z && plane.w >= hit.z)
		{
			return true;
		}
		return false;
	}
}
