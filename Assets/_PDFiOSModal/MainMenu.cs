/*
 * Runs the title screen as a click-driven state machine. State 0 is the main menu, 1 the game
 * selection, 2 a per-game tutorial page and 3 a general tutorial page before a game scene loads.
 * Each click casts a ray from the main camera, and the hit point's x and z are tested against
 * areas built in Start. Start also creates six letter balloons that Update bobs, pops on click and
 * restores every two seconds. Settings live in PlayerPrefs.
 */
using UnityEngine;
using System;

[System.Serializable]
public partial class MainMenu : MonoBehaviour {
	public GameObject BackGround;
	public GameObject Logo;
	System.Collections.Generic.List<GameObject> ballons;
	/// <summary>
	/// Sign of each balloon's z step; it flips after every balloon, so neighbours move in opposite
	/// directions.
	/// </summary>
	int dir;
	float curTime;
	/// <summary>
	/// Static, so the ad setup in Start runs once per load of the class, not on every scene reload.
	/// </summary>
	static bool start;
	AudioClip popSound;
	AudioSource PopAudioSource;
	bool effect;
	GameObject musicIcon;
	/// <summary>
	/// Click areas hold world x in Rect x and world z in Rect y.
	/// </summary>
	Rect PlayArea, Score, Unlocks, Extras, ExitArea, music;
	Rect BawoonBurst, TimeTrial, PointPlay, ComboBreaker;
	int state;
	/// <summary>
	/// Which scene state 3 loads, matching the scene the chosen area would load directly.
	/// </summary>
	int game;
	/// <summary>
	/// Seconds in the current state; states 2 and 3 wait on it so the opening click does not also
	/// advance the page.
	/// </summary>
	float timeOnScreen;
	public MainMenu()
	{
		ballons = new System.Collections.Generic.List<GameObject>();
		dir = 1;
		// Starting at 1 makes the first reversal come after one second, so each balloon swings
		// evenly either side of its start position.
		curTime = 1;
	}
	static MainMenu()
	{
		start = true;
	}
	public void Start ()
	{
		popSound = Resources.Load("pop") as AudioClip;
		PopAudioSource = this.gameObject.AddComponent("AudioSource") as AudioSource;
		PopAudioSource.clip = popSound;
		PopAudioSource.rolloffMode = AudioRolloffMode.Linear;
		PopAudioSource.loop = false;
		// Screen size plane.
		float master_screen_x = Screen.width;
		float master_screen_y = Screen.height;
		if (MainMenu.start) {
			AdmobAd.Instance().Init("ADMOB_PUBLISHER_ID");
			AdmobAd.Instance().SetTestMode(false);
			AdmobAd.Instance().LoadInterstitialAd();
			AdmobAd.Instance().ShowInterstitialAd();
			MainMenu.start = false;
		}
		// Defaults are written only for missing keys, so stored values survive.
		if(!PlayerPrefs.HasKey("BB")) PlayerPrefs.SetInt("BB", 0);
		if(!PlayerPrefs.HasKey("TT")) PlayerPrefs.SetInt("TT", 0);
		if(!PlayerPrefs.HasKey("PP")) PlayerPrefs.SetInt("PP", 0);
		if(!PlayerPrefs.HasKey("CB")) PlayerPrefs.SetInt("CB", 0);
		if(!PlayerPrefs.HasKey("MR")) PlayerPrefs.SetString("MR", "BB");
		// At 1920x1080, screen_x is about 3.556.
		float screen_x = 2 * (master_screen_x/master_screen_y);
		float screen_y = 2;
		if(PlayerPrefs.HasKey("Fireworks"))
		{
			effect = PlayerPrefs.GetInt("Fireworks") == 1;
		}
		// The letter balloons sit 0.16 apart from x -0.4 to 0.4 at z 0.75; scale 0.03 makes each
		// 0.3 units wide.
		GameObject temp = GameObject.CreatePrimitive(PrimitiveType.Plane);
		temp.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
		temp.transform.position = new Vector3(-0.4f,0,0.75f);
		temp.renderer.material = Resources.Load("LetterBallon/Bballon")as Material;
		ballons.Add(temp);
		temp = GameObject.CreatePrimitive(PrimitiveType.Plane);
		temp.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
		temp.transform.position = new Vector3(-0.24f,0,0.75f);
		temp.renderer.material = Resources.Load("LetterBallon/Aballon")as Material;
		ballons.Add(temp);
		temp = GameObject.CreatePrimitive(PrimitiveType.Plane);
		temp.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
		temp.transform.position = new Vector3(-0.08f,0,0.75f);
		temp.renderer.material = Resources.Load("LetterBallon/Wballon")as Material;
		ballons.Add(temp);
		temp = GameObject.CreatePrimitive(PrimitiveType.Plane);
		temp.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
		temp.transform.position = new Vector3(0.08f,0,0.75f);
		temp.renderer.material = Resources.Load("LetterBallon/Oballon1")as Material;
		ballons.Add(temp);
		temp = GameObject.CreatePrimitive(PrimitiveType.Plane);
		temp.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
		temp.transform.position = new Vector3(0.24f,0,0.75f);
		temp.renderer.material = Resources.Load("LetterBallon/Oballon2")as Material;
		ballons.Add(temp);
		temp = GameObject.CreatePrimitive(PrimitiveType.Plane);
		temp.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
		temp.transform.position = new Vector3(0.4f,0,0.75f);
		temp.renderer.material = Resources.Load("LetterBallon/Nballon")as Material;
		ballons.Add(temp);
		temp = GameObject.CreatePrimitive(PrimitiveType.Plane);
		temp.transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);
		temp.transform.position = new Vector3(screen_x/2 - 0.1f,0,-0.9f);
		temp.renderer.material = Resources.Load("noBallon")as Material;
		// A 0.2-unit square centred at (screen_x/2 - 0.25, -0.9), which covers exactly the music
		// area below.
		musicIcon = GameObject.CreatePrimitive(PrimitiveType.Plane);
		musicIcon.transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);
		musicIcon.transform.position = new Vector3(screen_x/2 - 0.25f,0,-0.9f);
		if(PlayerPrefs.HasKey("Music"))
		{
			if(PlayerPrefs.GetInt("Music") == 1)
			{
				musicIcon.renderer.material = Resources.Load("musicOn")as Material;
			}
			else
			{
				musicIcon.renderer.material = Resources.Load("musicOff")as Material;
			}
		}
		else
		{
			PlayerPrefs.SetInt("Music", 1);
			musicIcon.renderer.material = Resources.Load("musicOn")as Material;
		}
		if (!PlayerPrefs.HasKey("Tutorial"))
				PlayerPrefs.SetInt("Tutorial", 1);
		// With screen_x 3.556, PlayArea spans x -1.185 to 1.185 and z 0.157 to 0.443; the four
		// menu areas don't overlap in z.
		PlayArea = new Rect(-screen_x/3, 0.3f-screen_y/14,screen_x/1.5f, screen_y/7);
		Score = new Rect(-screen_x/3, -screen_y/14,screen_x/1.5f, screen_y/7);
		Unlocks = new Rect(-screen_x/2.2f, -0.35f-screen_y/14,screen_x/1.1f, screen_y/7);
		Extras = new Rect(-screen_x/2.8f, -0.7f-screen_y/14,screen_x/1.4f, screen_y/7);
		ExitArea = new Rect(screen_x/2-0.2f, -1,0.2f, 0.2f);
		music = new Rect(screen_x/2-0.35f, -1, 0.2f, 0.2f);
		// Selection areas are 2/4.5 ≈ 0.444 units tall.
		BawoonBurst = new Rect(-screen_x/3, 0.5f, screen_x/1.5f, screen_y/4.5f);
		TimeTrial = new Rect(-screen_x/3, 0.1f, screen_x/1.5f, screen_y/4.5f);
		PointPlay = new Rect(-screen_x/3, -0.5f, screen_x/1.5f, screen_y/4.5f);
		ComboBreaker = new Rect(-screen_x/3, -1, screen_x/1.5f, screen_y/4.5f);
	}
	public void Update ()
	{
		timeOnScreen += Time.deltaTime;
		if(state == 0)
		{
			if(Input.GetMouseButtonDown(0))
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit = new RaycastHit();
				Physics.Raycast(ray, out hit);
				Vector4 temp = new Vector4(PlayArea.xMin,
				                           PlayArea.xMax,
				                           PlayArea.yMin,
				                           PlayArea.yMax);
				if(checkCollision(hit.point,temp))
				{
					state = 1;
					// Only the active flags are cleared, so the exit area can show these objects
					// again.
					this.BackGround.renderer.material = (Material)Resources.Load("GameSelection");
					Logo.renderer.active = false;
					musicIcon.renderer.active = false;
					for(int i = 0; i < ballons.Count; ++i)
						ballons[i].renderer.active = false;
				}
					
				temp = new Vector4(Score.xMin,
				                   Score.xMax,
				                   Score.yMin,
				                   Score.yMax);
				if(checkCollision(hit.point,temp))
					Application.LoadLevel("HighScoreScreen");
				temp = new Vector4(Unlocks.xMin,
				                   Unlocks.xMax,
				                   Unlocks.yMin,
				                   Unlocks.yMax);
				if(checkCollision(hit.point,temp))
					Application.LoadLevel("Unlocks");
				temp = new Vector4(Extras.xMin,
				                   Extras.xMax,
				                   Extras.yMin,
				                   Extras.yMax);
				if(checkCollision(hit.point,temp))
					Application.LoadLevel("Extras");
			}
		}
		else if(state == 1)
		{
			if(Input.GetMouseButtonDown(0))
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit = new RaycastHit();
				Physics.Raycast(ray, out hit);
				Vector4 temp = new Vector4(BawoonBurst.xMin,
				                           BawoonBurst.xMax,
				                           BawoonBurst.yMin,
				                           BawoonBurst.yMax);
				if(checkCollision(hit.point,temp))
				{
					// Tutorial 1, the default, routes through both tutorial pages; 0 loads the
					// game at once.
					if(PlayerPrefs.GetInt("Tutorial") == 0)
					{
						Application.LoadLevel("BawoonBurst");
					}
					else
					{
						this.BackGround.renderer.material = (Material)Resources.Load("TutBurst");
						state = 2;
						game = 0;
						timeOnScreen = 0;
					}
				}
					
				temp = new Vector4(TimeTrial.xMin,
				                   TimeTrial.xMax,
				                   TimeTrial.yMin,
				                   TimeTrial.yMax);
				if(checkCollision(hit.point,temp))
				{
					if(PlayerPrefs.GetInt("Tutorial") == 0)
					{
						Application.LoadLevel("TimeTrial");
					}
					else
					{
						this.BackGround.renderer.material = (Material)Resources.Load("TutTrial");
						state = 2;
						game = 1;
						timeOnScreen = 0;
					}
				}
				temp = new Vector4(PointPlay.xMin,
				                   PointPlay.xMax,
				                   PointPlay.yMin,
				                   PointPlay.yMax);
				if(checkCollision(hit.point,temp))
					if(PlayerPrefs.GetInt("Tutorial") == 0)
				{
						Application.LoadLevel("ComboBreaker");
					}
					else
					{
						this.BackGround.renderer.material = (Material)Resources.Load("TutPlay");
						state = 2;
						game = 2;
						timeOnScreen = 0;
					}
				temp = new Vector4(ComboBreaker.xMin,
				                   ComboBreaker.xMax,
				                   ComboBreaker.yMin,
				                   ComboBreaker.yMax);
				if(checkCollision(hit.point,temp))
				{
					if(PlayerPrefs.GetInt("Tutorial") == 0)
					{
						Application.LoadLevel("PointPlay");
					}
					else
					{
						this.BackGround.renderer.material = (Material)Resources.Load("TutCombo");
						state = 2;
						game = 3;
						timeOnScreen = 0;
					}
				}
			}
		}
		// These checks run in every state, after the state-specific ones in the same frame.
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			Physics.Raycast(ray, out hit);
			Vector4 temp = new Vector4(ExitArea.xMin,
			                           ExitArea.xMax,
			                           ExitArea.yMin,
			                           ExitArea.yMax);
			if(checkCollision(hit.point,temp))
			{	
				// From any inner page the exit area returns to the main menu; only on the main
				// menu does it quit.
				if(state != 0)
				{
					state = 0;
					this.BackGround.renderer.material = (Material)Resources.Load("mockup1");
					for(int i = 0; i < ballons.Count; ++i)
						ballons[i].renderer.active = true;
					Logo.renderer.active = true;
					musicIcon.renderer.active = true;
				}
				else
				{
					Application.Quit();
				}
			}
			else if(state == 2 && timeOnScreen >1)
			{
				// A click that entered state 2 above reaches here with timeOnScreen at 0, so the
				// one-second wait stops it from skipping the page.
				state = 3;
				timeOnScreen = 0;
				this.BackGround.renderer.material = (Material)Resources.Load("Tutorial");
			}
			else if (state == 3 && timeOnScreen >2)
			{
				// Reached only after two seconds in state 3.
				if(game == 0)
					Application.LoadLevel("BawoonBurst");
				else if(game == 1)
					Application.LoadLevel("TimeTrial");
				else if(game == 2)
					Application.LoadLevel("ComboBreaker");
				else if(game == 3)
					Application.LoadLevel("PointPlay");
			}
			temp =  new Vector4(music.xMin,
			                    music.xMax,
			                    music.yMin,
			                    music.yMax);
			// Checked in every state, even while the icon is hidden.
			if(checkCollision(hit.point,temp))
			{
				if(PlayerPrefs.GetInt("Music") == 1)
				{
					PlayerPrefs.DeleteKey("Music");
					PlayerPrefs.SetInt("Music",0);
					musicIcon.renderer.material = Resources.Load("musicOff")as Material;
				}
				else
				{
					PlayerPrefs.DeleteKey("Music");
					PlayerPrefs.SetInt("Music",1);
					musicIcon.renderer.material = Resources.Load("musicOn")as Material;
				}
			}
			for(int i = 0; i < ballons.Count; ++i)
			{
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				hit = new RaycastHit();
				Physics.Raycast(ray, out hit);
				// The balloons have no parent, so localPosition is world position; the hit box is
				// 0.2 square, inside the 0.3-wide balloon.
				Vector3 loc = ballons[i].transform.localPosition;
				temp = new Vector4(loc.x - 0.1f,
				                   loc.x + 0.1f,
				                   loc.z - 0.1f,
				                   loc.z + 0.1f);
				if(checkCollision(hit.point,temp))
				{
					// Effect and sound need a balloon both enabled (not popped) and active (menu
					// showing); popping only clears enabled.
					if(ballons[i].renderer.enabled == true && ballons[i].renderer.active == true && effect)
					{
						Instantiate(Resources.Load("Effect"), loc, Quaternion.Euler(270,0,0));
					}
					if(ballons[i].renderer.enabled == true && ballons[i].renderer.active == true && PlayerPrefs.HasKey("Music") && PlayerPrefs.GetInt("Music") == 1)
						PopAudioSource.Play();
					ballons[i].renderer.enabled = false;
				}
			}
		}
		// With six balloons, dir flips six times per frame and ends where it began, so each
		// balloon keeps its direction until the reversal below.
		for(int i = 0; i < ballons.Count; ++i)
		{
			// At 0.05 units per second, each two-second swing covers 0.1 units.
			Vector3 temp = new Vector3(0,0,(0.05f * Time.deltaTime));
			temp *= dir;
			ballons[i].transform.localPosition += temp;
			dir *=-1;
		}
		curTime += Time.deltaTime;
		if(curTime > 2)
		{
			curTime = 0;
			dir *= -1;
			// Popped balloons reappear at each reversal.
			for(int i = 0; i < ballons.Count; ++i)
				ballons[i].renderer.enabled = true;
		}
	}
	/// <summary>
	/// plane holds (xMin, xMax, zMin, zMax); edges count as inside and hit.y is ignored.
	/// </summary>
	public bool checkCollision (Vector3 hit, Vector4 plane)
	{
		if(plane.x > hit.x || plane.y < hit.x || plane.z > hit.z || plane.w < hit.z)
			return false;
		return true;
	}
}
