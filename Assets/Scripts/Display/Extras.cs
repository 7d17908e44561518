/*
 * Runs the extras menu. State 0 is the main page, with about, credits, two social links and two
 * toggle balloons. States 1 and 2 replace the BackGround material with the about or credits image
 * and hide the balloons. Update checks each tap against the Exit area first, which either leaves
 * for the title scene or returns to the main page, then against the main-page areas. The toggle
 * balloons flip the "Tutorial" and "Music" PlayerPrefs values between 1 and 0, showing the
 * "Resume" material for 1 and "Exit" for 0.
 */
using UnityEngine;

public class Extras : MonoBehaviour 
{
	public GameObject BackGround;
	
	//UI
	Rect Exit;
	Rect credits;
	Rect about;
	Rect FaceBook;
	Rect Twitter;

	/// <summary>
	/// 0 is the main page, 1 the about page and 2 the credits page; it defaults to 0.
	/// </summary>
	int state;

	GameObject tutorialBallon;
	GameObject musicBallon;
	// Use this for initialization
	void Start () 
	{
		float SW = Screen.width;
		float SH = Screen.height;
		float scaler = 2 * (SW / SH);
		float quadSize = 2f;

		Exit = new Rect( -scaler * 0.45f - scaler * 0.075f, -1.1f, scaler * 0.15f, quadSize * 0.2f);
		// Rects lie in the XZ plane, with their y standing for world Z, and are compared against
		// the tap's hit point by checkCollision.
		about = new Rect( -scaler / 3.0f, 0 - quadSize / 14.0f,scaler / 1.4f, quadSize / 7.0f);
		credits = new Rect( -scaler / 2.8f, -0.3f - quadSize / 14.0f, scaler, quadSize / 7.0f);

		FaceBook = new Rect( -scaler * 0.20f, -0.8f - quadSize * 0.1f, scaler * 0.2f, quadSize * 0.33f);
		Twitter = new Rect( scaler * 0.05f, -0.8f - quadSize * 0.1f, scaler * 0.4f, quadSize * 0.33f);

		tutorialBallon = GameObject.CreatePrimitive(PrimitiveType.Plane);
		tutorialBallon.transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);
		tutorialBallon.transform.position = new Vector3(0.4f ,0.2f, 0.50f);
		tutorialBallon.renderer.material = Resources.Load("Resume") as Material;

		musicBallon = GameObject.CreatePrimitive(PrimitiveType.Plane);
		musicBallon.transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);
		musicBallon.transform.position = new Vector3(0.4f ,0.2f, 0.23f);
		musicBallon.renderer.material = Resources.Load("Resume") as Material;

		// A missing key shows the "Resume" look, the same as a stored 1.
		if(PlayerPrefs.HasKey("Music") && PlayerPrefs.GetInt("Music") == 0)
		{
			musicBallon.renderer.material = Resources.Load("Exit") as Material;
		}
		if(PlayerPrefs.HasKey("Tutorial") && PlayerPrefs.GetInt("Tutorial") == 0)
		{
			tutorialBallon.renderer.material = Resources.Load("Exit") as Material;
		}
	}
	void Update ()
	{
		if( Input.GetMouseButtonDown(0) )
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit myHit;
			Physics.Raycast(ray, out myHit);
			Vector4 spot = new Vector4(Exit.xMin, Exit.xMax, Exit.yMin, Exit.yMax);
			if(checkCollision(myHit.point, spot))
			{	
				// Exit leaves the scene only from the main page; from about or credits it restores
				// the main background and the balloons.
				if(state == 0)
				{
					Application.LoadLevel("TitleScreen");
				}
				else
				{
					BackGround.renderer.material = Resources.Load("extras") as Material;
					state = 0;
					tutorialBallon.renderer.enabled = true;
					musicBallon.renderer.enabled = true;
				}
			}	
			// state is read after Exit may have reset it, so the same tap is then also tested
			// against the main-page areas.
			if(state == 0)
			{
				spot = new Vector4(about.xMin, about.xMax, about.yMin, about.yMax);
				if(checkCollision(myHit.point, spot))
				{
					BackGround.renderer.material = Resources.Load("About") as Material;
					state = 1;
					tutorialBallon.renderer.enabled = false;
					musicBallon.renderer.enabled = false;
				}
				spot = new Vector4(credits.xMin, credits.xMax, credits.yMin, credits.yMax);
				if(checkCollision(myHit.point, spot))
				{
					BackGround.renderer.material = Resources.Load("Credit") as Material;
					state = 2;
					tutorialBallon.renderer.enabled = false;
					musicBallon.renderer.enabled = false;
				}
				spot = new Vector4(FaceBook.xMin, FaceBook.xMax, FaceBook.yMin, FaceBook.yMax);
				if(checkCollision(myHit.point, spot))
				{
					Application.OpenURL("http://www.facebook.com/pages/Example-Studio/000000000000000");
				}	
				spot = new Vector4(Twitter.xMin, Twitter.xMax, Twitter.yMin, Twitter.yMax);
				if(checkCollision(myHit.point, spot))
				{
					Application.OpenURL("https://twitter.com/ExampleStudio");
				}	
				Vector3 pos = tutorialBallon.transform.localPosition;
				// Square hit box of ±0.15 around each toggle balloon.
				Vector4 ballonSpot = new Vector4(pos.x - 0.15f , pos.x + 0.15f , pos.z - 0.15f , pos.z + 0.15f);
				if(checkCollision(myHit.point, ballonSpot))
				{
					// GetInt returns 0 for a missing key, so with no saved value the first tap
					// sets 1.
					if(PlayerPrefs.GetInt("Tutorial") == 1)
					{
						PlayerPrefs.DeleteKey("Tutorial");
						PlayerPrefs.SetInt("Tutorial", 0);
						tutorialBallon.renderer.material = Resources.Load("Exit") as Material;
					}
					else
					{
						PlayerPrefs.DeleteKey("Tutorial");
						PlayerPrefs.SetInt("Tutorial", 1);
						tutorialBallon.renderer.material = Resources.Load("Resume") as Material;
					}
				}
				pos = musicBallon.transform.localPosition;
				ballonSpot = new Vector4(pos.x - 0.15f , pos.x + 0.15f , pos.z - 0.15f , pos.z + 0.15f);
				if(checkCollision(myHit.point, ballonSpot))
				{
					// Same flip for "Music"; MusicPlayer reads this key every frame.
					if(PlayerPrefs.GetInt("Music") == 1)
					{
						PlayerPrefs.DeleteKey("Music");
						PlayerPrefs.SetInt("Music", 0);
						musicBallon.renderer.material = Resources.Load("Exit") as Material;
					}
					else
					{
						PlayerPrefs.DeleteKey("Music");
						PlayerPrefs.SetInt("Music", 1);
						musicBallon.renderer.material = Resources.Load("Resume") as Material;
					}
				}
			}
		}
	}
	/// <summary>
	/// Inclusive box test on the hit point's X and Z.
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
