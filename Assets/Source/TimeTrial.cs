/*
 * Runs a one-minute balloon-popping round in Unity: Start builds the background, overlays, HUD
 * text meshes and balloon materials, then Update drives a small state machine. While running, the
 * timer counts down, balloons are spawned and drift toward the camera, clicks are tested against
 * each balloon's square on the x-z plane, and floating score texts fade out. Every 20 seconds of
 * play the round switches to a target-colour phase, where a large balloon shows the new colour
 * before play resumes. Pausing happens through a corner hit area and three hidden button planes.
 * At zero time the score and pop count are written to PlayerPrefs and the score screen is loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TimeTrial : MonoBehaviour {
	public GameObject plane;
	private Rect exitBal;
	private Rect resumeBal;
	private Rect replayBal;
	private Font font;
	private Rect exit;
	private AudioClip popSound;
	private AudioSource pop;
	private TextMesh curTime;
	private TextMesh curScore;
	private TextMesh curMulti;
	private TimeSpan timevalue;
	private int scoreValue;
	private string time = "1:00";
	private string score = "0";
	private string multi = "1X";
	private int multiValue = 1;
	private float xSize;
	private float ySize;
	private float width;
	private float height;
	private bool wasNewColor;
	/// <summary>
	/// Time left before the next spawn; it starts at half a second and is reset after each spawn in
	/// Update.
	/// </summary>
	private TimeSpan countDown = new TimeSpan(0,0,0,0,500);
	/// <summary>
	/// Round time at the last colour change, starting equal to the full minute, so the first change
	/// comes when 20 seconds have been played.
	/// </summary>
	private TimeSpan lastNewBallon = new TimeSpan(0,1,0);
	/// <summary>
	/// Target colour index 0 to 5, used both for mats and colors and compared with a balloon's
	/// color code.
	/// </summary>
	private int curColor;
	private GameObject bigBallon;
	private Color[] colors;
	private List<Ballon> Ballons = new List<Ballon>();
	private List<ScoreText> texts = new List<ScoreText>();
	/// <summary>
	/// Balloon materials indexed by color code: 0 to 5 basic, 6 frost, 7 rainbow, 8 random, 9
	/// static, 10 to 15 special versions of basic colour code minus 10.
	/// </summary>
	private Material[] mats = new Material[16];
	private bool Rainbow;
	private TimeSpan RainbowTime;
	private bool Frost;
	private TimeSpan FrostTime;
	private TimeSpan MultiTime;
	private TimeSpan ScoreTime;
	private GameObject resumeBallon;
	private GameObject replayBallon;
	private GameObject exitBallon;

	private int totalBallonsPopped;
	private bool effect;
	private bool special;
	private GameObject rainbow;
	private GameObject frost;
	private MeshRenderer timeRend;
	private MeshRenderer scoreRend;
	private MeshRenderer multiRend;
	/// <summary>
	/// newColor is also the first state, so each round opens with the target-colour phase.
	/// </summary>
	private enum gameState{
		running,
		newColor,
		pause
	};
	private gameState state = gameState.newColor;
	
	/// <summary>
	/// Builds the three HUD text meshes (time centred, score at the left edge, multiplier at the
	/// right) and keeps their renderers so Update can fade and recolour them. The 90 degree x
	/// rotation lays the text flat on the x-z plane. It needs font and width set first, which Start
	/// does.
	/// </summary>
	void setupGUI(){
		GameObject mesh = new GameObject();
		curTime = mesh.AddComponent("TextMesh") as TextMesh;
		timeRend = mesh.AddComponent("MeshRenderer") as MeshRenderer;
		curTime.text = time;
		curTime.font = font;
		curTime.alignment = TextAlignment.Center;
		curTime.transform.position = new Vector3(-0.15f,0.2f,0.98f);
		curTime.transform.Rotate(new Vector3(90,0.0f,0.0f));
		curTime.transform.localScale = new Vector3(0.015f,0.015f,0.015f);
		timeRend.material = font.material;
		timeRend.material.color = new Color(255,0,0,255f);


		mesh = new GameObject();
		curScore = mesh.AddComponent("TextMesh") as TextMesh;
		scoreRend = mesh.AddComponent("MeshRenderer") as MeshRenderer;
		curScore.text = score;
		curScore.font = font;
		curScore.alignment = TextAlignment.Left;
		curScore.transform.position = new Vector3(-(width/2.0f)+0.05f,0.2f,0.98f);
		curScore.transform.Rotate(new Vector3(90,0.0f,0.0f));
		curScore.transform.localScale = new Vector3(0.015f,0.015f,0.015f);
		scoreRend.material = font.material;

		mesh = new GameObject();
		curMulti = mesh.AddComponent("TextMesh") as TextMesh;
		multiRend = mesh.AddComponent("MeshRenderer") as MeshRenderer;
		curMulti.text = multi;
		curMulti.font = font;
		curMulti.alignment = TextAlignment.Right;
		curMulti.transform.position = new Vector3(width/2.0f -0.25f,0.2f,0.98f);
		curMulti.transform.Rotate(new Vector3(90,0.0f,0.0f));
		curMulti.transform.localScale = new Vector3(0.015f,0.015f,0.015f);
		multiRend.material = font.material;


	}
	/// <summary>
	/// Refreshes the HUD from scoreValue, timevalue and multiValue once per running frame; 45.3
	/// seconds left shows as 0:45.
	/// </summary>
	void updateGUI(){
		score = scoreValue.ToString();
		time = string.Format("{0:D1}:{1:D2}", timevalue.Minutes, timevalue.Seconds);
				multi = multiValue.ToString();
		curTime.text = time;
		curScore.text = score;
		curMulti.text = multi+ "X";
	}
	/// <summary>
	/// The order matters: font and width must exist before setupGUI, and loadMat must run before
	/// Update reads mats or the pause buttons.
	/// </summary>
	void Start(){
		popSound = Resources.Load("pop") as AudioClip;
		pop = this.gameObject.AddComponent("AudioSource") as AudioSource;
		pop.clip = popSound;
		pop.rolloffMode = AudioRolloffMode.Linear;
		pop.loop = false;
		// sets background
		if (PlayerPrefs.HasKey ("Background")) {
						int backGround = PlayerPrefs.GetInt ("Background");
						if (backGround == 1) {
								plane.renderer.material = Instantiate (Resources.Load ("BackGround1")) as Material;
						} else if (backGround == 2) {
								plane.renderer.material = Instantiate (Resources.Load ("BackNight")) as Material;	
						} else if (backGround == 3) {
								plane.renderer.material = Instantiate (Resources.Load ("BackSun")) as Material;
						}
				}

		colors = new Color[6];
		colors [0] = new Color (0.23921569f, 0.35686275f, 0.9607843f, 1F);
		colors [1] = new Color (0.050980393f, 0.6431373f, 0f, 1F);
		colors [2] = new Color (0.99215686f, 0.5568628f, 0.24705882f, 1F);
		colors [3] = new Color (0.65882355f, 0.3137255f, 0.9647059f, 1F);
		colors [4] = new Color (1f, 0.28235295f, 0.23921569f, 1F);
		colors [5] = new Color (0.98039216f, 0.8235294f, 0.27058825f, 1F);
		if (PlayerPrefs.HasKey ("Fireworks")) {
						if (PlayerPrefs.GetInt ("Fireworks") == 1) {
								effect = true;	
						}
				}
		if (PlayerPrefs.HasKey ("Special")) {
						if (PlayerPrefs.GetInt ("Special") == 1) {
								special = true;	
						}
				}

		font = Resources.Load ("JUNEBUG_") as Font;
		timevalue = new TimeSpan (0, 1, 0);
		xSize = Screen.width;
		ySize = Screen.height;
		// The view is treated as two units tall, so width follows the aspect ratio: 1920 by 1080
		// gives about 3.56.
		width = 2f * (xSize / ySize);
		height= 2f;
		rainbow = GameObject.CreatePrimitive (PrimitiveType.Plane);
		frost = GameObject.CreatePrimitive (PrimitiveType.Plane);
		rainbow.renderer.material = Instantiate (Resources.Load ("Rainbow")) as Material;
		rainbow.transform.localPosition = new Vector3 (0, -1.0f, 0);
		rainbow.transform.localEulerAngles = new Vector3 (0, 0, 0);
		// A plane primitive is 10 units wide, so dividing by 10 makes each overlay cover the width
		// by height view.
		rainbow.transform.localScale = new Vector3 (width / 10, 1, height / 10);
		Color col = rainbow.renderer.material.color;
		// Both overlays start fully transparent and only become visible while FrostTime or
		// RainbowTime is running.
		col.a = 0;
		rainbow.renderer.material.color = col;

		frost.renderer.material = Instantiate (Resources.Load ("Frost")) as Material;
		frost.transform.localPosition = new Vector3 (0, -1.0f, 0);
		frost.transform.localEulerAngles = new Vector3 (0, 0, 0);
		frost.transform.localScale = new Vector3 (width / 10, 1, height / 10);
		col = frost.renderer.material.color;
		col.a = 0;
		frost.renderer.material.color = col;
		// Corner hit area for pausing, width/2-0.2 to width/2 on x and -1 to -0.8 on z, as read by
		// checkExitButton.
		exit = new Rect (width/2.0f -0.2f, -1, 0.2f, 0.2f);
		setupGUI ();
		loadMat ();
	}
	void Update () {

		// This runs in every state, so it is the only way out of pause.
		checkExitButton(); //checks for exit button press

		if(state == gameState.running){
			timevalue -= TimeSpan.FromSeconds(Time.deltaTime);
			// Scores are kept as a list: TT holds the count and each score sits under TT plus its
			// index. The first round writes TT=1 and TT0; the second writes TT=2 and TT1.
			if(timevalue.TotalSeconds <=0){
				Debug.LogError(scoreValue);
				if(!PlayerPrefs.HasKey("TT")) //logs score
				{
					PlayerPrefs.SetInt("TT", 1);
					PlayerPrefs.SetInt("TT0",scoreValue);
				}else{
					int x = PlayerPrefs.GetInt("TT");
					x++;
					PlayerPrefs.DeleteKey("TT");
					PlayerPrefs.SetInt("TT", x);
					PlayerPrefs.SetInt("TT"+(x-1).ToString(),scoreValue);
				}
				if(!PlayerPrefs.HasKey("TotalBal")) //logs total ballons popped
				{
					PlayerPrefs.SetInt("TotalBal", totalBallonsPopped);
				}else{
					int x = PlayerPrefs.GetInt("TotalBal") + totalBallonsPopped;
					PlayerPrefs.DeleteKey("TotalBal");
					PlayerPrefs.SetInt("TotalBal", x);
				}
				// MR records which mode the score screen should show.
				PlayerPrefs.DeleteKey("MR");
				PlayerPrefs.SetString("MR","TT");
				Application.LoadLevel("ScoreScreen");
			}
			// Snapshots are iterated because updateBallon, checkForCollision and updateScoreText
			// remove items from the live lists.
			Ballon[] tBallons = Ballons.ToArray(); //updates ballons and checks for collision
			foreach(Ballon ballon in tBallons){
				updateBallon(ballon);
				checkForCollision(ballon);
			}

			ScoreText[] texts1 = texts.ToArray(); //updates score text objects
			foreach(ScoreText t in texts1){
				updateScoreText(t);
			}

			updateGUI();
			if(countDown.Milliseconds <= 0){ //creates new ballon
				createBallon();
				// The spawn interval shrinks with the multiplier and has a floor of 100 ms: a
				// multiplier of 10 gives 350 ms, and 60 or more gives 100 ms.
				countDown = new TimeSpan(0, 0, 0, 0, Mathf.Max(100, 400 -(multiValue*5)));//makes faster
			}
			else{
				countDown -= TimeSpan.FromSeconds(Time.deltaTime);
			}

			// With lastNewBallon at 1:00, this fires when the clock reaches 0:40 and then every
			// further 20 seconds. Time does not count down during the colour phase.
			if(lastNewBallon.TotalSeconds-timevalue.TotalSeconds >= 20){ //changes ballon color
				state = gameState.newColor;
				lastNewBallon = timevalue;
			}


			if(FrostTime.TotalMilliseconds <= 0){
				Frost = false;
			}else{
				FrostTime -= TimeSpan.FromSeconds(Time.deltaTime);
				Color col = frost.renderer.material.color;
				// Frost lasts 10 seconds, so the overlay fades from alpha 1 to 0: 5 seconds left
				// gives 0.5.
				col.a = (float) FrostTime.TotalSeconds /10.0f;
				frost.renderer.material.color = col;
			}
			if(RainbowTime.TotalMilliseconds <= 0){
				Rainbow = false;
			}else{
				RainbowTime -= TimeSpan.FromSeconds(Time.deltaTime);
				Color col = rainbow.renderer.material.color;
				col.a = (float) RainbowTime.TotalSeconds /5.0f;
				rainbow.renderer.material.color = col;
			}

			if(MultiTime.TotalMilliseconds > 0){ //multi and score changes
				MultiTime -= TimeSpan.FromSeconds(Time.deltaTime);
				Color col = multiRend.material.color;
				// Alpha is 1 minus the time left, so after a change the multiplier text fades in
				// from invisible to opaque over one second.
				col.a = 1.0f-((float) MultiTime.TotalSeconds/1.0f);
				multiRend.material.color = col;
			}
			if(ScoreTime.TotalMilliseconds > 0){
				ScoreTime -= TimeSpan.FromSeconds(Time.deltaTime);
				Color col = scoreRend.material.color;
				col.a = 1.0f-((float) ScoreTime.TotalSeconds/1.0f);
				scoreRend.material.color = col;
				
			}
		}
		else if(state == gameState.newColor){
			// First frame of the colour phase: pick a random target and tint the score and
			// multiplier text with it. Balloons stay frozen because only the running branch moves
			// them.
			if(bigBallon == null){
				bigBallon = GameObject.CreatePrimitive (PrimitiveType.Plane);
				bigBallon.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
				bigBallon.transform.position = new Vector3 (0, 0.1f, -1.5f);
				curColor = UnityEngine.Random.Range (0, 6);
				bigBallon.renderer.material = Instantiate (mats [curColor]) as Material;
				scoreRend.material.color = colors[curColor];
				multiRend.material.color = colors[curColor];
			}
			else{ //brings new ballon to camera then destroys it
				// The large balloon moves one unit per second from z -1.5 and is removed after z
				// 1.2, so the phase lasts about 2.7 seconds.
				bigBallon.transform.Translate (new Vector3 (0, 0, 1.0f) * Time.deltaTime,Space.World);
				if(bigBallon.transform.localPosition.z > 1.2f){
					Destroy(bigBallon);
					bigBallon = null;
					state = gameState.running;
				}
			}
		}
	}
	/// <summary>
	/// Moves the text 0.5 units per second and sets alpha to age/2, so a fresh 2-second text is
	/// opaque and at 1 second left is at 0.5.
	/// </summary>
	void updateScoreText(ScoreText scoreText){ //score text updates
		scoreText.mesh.transform.Translate (new Vector3 (0, 0, 0.5f) * Time.deltaTime,Space.World);
		Color c = scoreText.mesh.renderer.material.color;
		c.a = (float) (1f-((2.0f- scoreText.age.TotalMilliseconds/1000.0f)/2.0f));
		scoreText.mesh.renderer.material.color = c;
		scoreText.age -= TimeSpan.FromSeconds(Time.deltaTime);
		//fades and deletes text after 2 seconds
		if(scoreText.age.TotalMilliseconds <= 0){
			Destroy(scoreText.mesh.gameObject);
			texts.Remove(scoreText);
		}
	}
	/// <summary>
	/// Moves a balloon along +z at (0.05 + 0.001 × multiplier) × its speed, halved under frost. A
	/// multiplier of 10 gives 0.06 × speed per second. The balloon also sways by a random yaw step.
	/// </summary>
	void updateBallon(Ballon ballon){ //ballon updates
		if(Frost){ //slows ballon if frost
			ballon.plane.transform.Translate (new Vector3 (0, 0, (0.05f+0.001f*multiValue)/2f*ballon.speed) * Time.deltaTime,Space.World);
		}else{
			ballon.plane.transform.Translate (new Vector3 (0, 0, (0.05f+0.001f*multiValue)*ballon.speed) * Time.deltaTime,Space.World);
		}
		Vector3 rot = UnityEngine.Random.rotation.eulerAngles * Time.deltaTime * 0.25f ;
		ballon.plane.transform.Rotate(new Vector3(0f,rot.y*ballon.dir,0f));
		//checks if ballon rotation direction needs to change
		if(ballon.plane.transform.rotation.eulerAngles.y > 25 && ballon.plane.transform.rotation.eulerAngles.y <180){
			ballon.plane.transform.rotation = Quaternion.Euler(0,25f,0);
			ballon.dir *=-1; //flips dir
		}
		else if( ballon.plane.transform.rotation.eulerAngles.y < 335 && ballon.plane.transform.rotation.eulerAngles.y > 180){

			ballon.plane.transform.rotation = Quaternion.Euler(0,335f,0);
			ballon.dir *=-1;
		}
		// Balloons that reach the camera edge are removed without any penalty.
		if(ballon.plane.transform.localPosition.z > 1.2f){ //deletes ballon right infront of the camera
			Ballons.Remove(ballon);
			Destroy(ballon.plane);
		}
	}
	void checkForCollision(Ballon ballon){ //checks for ballon collision
		// Contains skips balloons already removed this frame by updateBallon or by a special
		// balloon's sweep. Each balloon tests the click on its own, so overlapping balloons can
		// all pop from one click.
		if (Input.GetMouseButtonDown(0) && Ballons.Contains(ballon)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			Physics.Raycast(ray, out hit);
			Vector3 tempPos = ballon.plane.transform.localPosition;
			// Packs the hit square as xMin, xMax, zMin, zMax, 0.15 each side of the centre, the
			// layout checkCollision expects.
			Vector4 tempRect = new Vector4(tempPos.x-0.15f,tempPos.x+0.15f,tempPos.z-0.15f , tempPos.z+0.15f); //gets ballon size
			if(checkCollision(hit.point,tempRect)){ //checks if ballon was touched
				if(PlayerPrefs.HasKey("Music")){
					if(PlayerPrefs.GetInt("Music") == 1){ //plays sound if music is on
						pop.Play();
					}
				}
				Ballons.Remove(ballon); 
				Destroy(ballon.plane);
				int value = 0;
				// Snapshot taken after the clicked balloon is removed, so the rainbow and special
				// sweeps never touch it again.
				Ballon[] tBallon = Ballons.ToArray();
				if(ballon.color == 6){//frost ballon
					Frost = true;
					FrostTime = new TimeSpan(0,0,0,10);
				}
				else if(ballon.color == 7){ //rainbow ballon
					foreach(Ballon b in tBallon){
						// Rainbow turns every remaining balloon, specials included, into a plain
						// target-colour balloon; for the next 5 seconds createBallon spawns only
						// that colour.
						b.plane.renderer.material = mats[curColor];
						b.color = curColor;
					}
					Rainbow = true;
					RainbowTime = new TimeSpan(0,0,0,5);
				}
				else if(ballon.color == 8){ //random ballon
					int randNum = UnityEngine.Random.Range(0,3);
					if(randNum == 0){
						multiValue +=2;
					}
					else if(randNum == 1){
						multiValue +=5;
					}
					else if(randNum == 2){
						multiValue +=10;
					}
					MultiTime = new TimeSpan(0,0,0,1);
				}
				else if(ballon.color == 9){ //static ballon
					// Static balloon cashes in the multiplier: a score of 30 with multiplier 4
					// becomes 120, and the multiplier resets to 1. Both HUD texts fade back in.
					scoreValue *=multiValue;	
					multiValue =1;
					MultiTime = new TimeSpan(0,0,0,1);
					ScoreTime = new TimeSpan(0,0,0,1);
				}
				else if(ballon.color == curColor){ //normal ballon clicked with correct answer
					// The value is taken before the increment: with multiplier 3 this adds 3 and
					// leaves 4. A wrong-colour basic balloon falls to the final else.
					value = multiValue;
					scoreValue +=value;
					multiValue++;
					totalBallonsPopped++;
					setupText(value.ToString(),tempPos,(value>0));
				}
				else if(ballon.color >= 10){ //special ballon
					// Here the multiplier is raised first, so multiplier 3 adds 4. The sweep then
					// pops every remaining balloon whose code is this special's base colour or
					// this same special, each scoring or losing on its own.
					if((ballon.color-10) == curColor){
						multiValue++;
						value = multiValue;
						scoreValue+= value;
						totalBallonsPopped++;
					}else{
						value = -1;
						scoreValue --;
						multiValue = 1;
					}
					setupText(value.ToString(),tempPos,(value>0));
					foreach(Ballon b in tBallon){
						if(b.color == ballon.color-10 || b.color == ballon.color){
							value = 0;
							if(b.color == curColor || (b.color-10) == curColor){
								multiValue++;
								value = multiValue;
								scoreValue+= value;
								totalBallonsPopped++;

							}else{
								value = -1;
								scoreValue --;
								multiValue = 1;
							}
							setupText(value.ToString(),b.plane.transform.localPosition,(value>0));
							Ballons.Remove(b);
							Destroy(b.plane);
						}
					}
					
				}
				else{ //normal ballon wrong color
					value = -1;
					scoreValue --;
					multiValue = 1;
					setupText(value.ToString(),tempPos,(value>0));
				}
				if(effect){
					Instantiate(Resources.Load("Effect"),tempPos,Quaternion.Euler(270,0,0));//spawns fireworks
				}
				
			}
		}
	}
	/// <summary>
	/// Spawns a floating score label that updateScoreText moves and fades over 2 seconds; negative
	/// values get colors[4].
	/// </summary>
	void setupText(string text, Vector3 position,bool good){ //for +# text when ballon pop
		GameObject mesh = new GameObject();
		TextMesh m = mesh.AddComponent("TextMesh") as TextMesh;
		MeshRenderer rend= mesh.AddComponent("MeshRenderer") as MeshRenderer;
		m.text = text;
		m.font = font;
		m.alignment = TextAlignment.Center;
		Vector3 xOffset = new Vector3(0,0,0);
		// Two-digit multipliers shift the label 0.1 to the left to keep it centred over the
		// balloon.
		if(multiValue>=10){
			xOffset = new Vector3(0.1f,0,0);
		}
		m.transform.position = position - xOffset;
		m.transform.Rotate(new Vector3(90,0.0f,0.0f));
		m.transform.localScale = new Vector3(0.02f,0.02f,0.02f);
		rend.material = font.material;		
		if(!good){  //makes red -#
			rend.material.color = colors[4];
		}
		ScoreText s = new ScoreText(m,new TimeSpan(0,0,2));
		texts.Add(s);
	}
	/// <summary>
	/// Picks the balloon's color code, which also indexes its material. Without special balloons,
	/// Range(0,7) gives a basic colour 6 times in 7, and the 7th draw picks 6 to 9. With special
	/// balloons, Range(0,8) gives a basic colour 6 times in 8, otherwise 6 to 15.
	/// </summary>
	void createBallon(){ //creates new normal ballon or special
		GameObject balloon = GameObject.CreatePrimitive (PrimitiveType.Plane);
		balloon.transform.localScale = new Vector3 (0.03f, 0.03f, 0.03f);
		// The x position is uniform between -width/2+0.1 and width/2-0.1, and spawning starts at z
		// -1.2, behind the far edge.
		balloon.transform.position = new Vector3 (width/2.0f-0.1f-UnityEngine.Random.value*(width-0.2f), 0, -1.2f);
		int randNum=0;
		if(Rainbow){ //only spawns the current color
			randNum = curColor;
		}
		else if(special){
			randNum = UnityEngine.Random.Range(0,8); //checks for spec events
			if(randNum>=6){
				randNum = UnityEngine.Random.Range(6,16);
			}
		}	
		else{ //no spec events doesn't make special balloon
			randNum = UnityEngine.Random.Range(0,7);
			if(randNum == 6){
				randNum = UnityEngine.Random.Range(6,10);
			}
		}
		balloon.renderer.material= mats[randNum];
		Ballon b = new Ballon(balloon,randNum);
		Ballons.Add(b);
		GC.Collect();
	}
	/// <summary>
	/// Besides the balloon materials, this creates the three pause-menu button planes (resume,
	/// replay and exit), hidden until checkExitButton pauses the game.
	/// </summary>
	void loadMat(){
		mats [0] = Resources.Load ("BasicBallons/BlueBallon") as Material;
		mats [1] = Resources.Load ("BasicBallons/GreenBallon") as Material;
		mats [2] = Resources.Load ("BasicBallons/OrangeBallon") as Material;
		mats [3] = Resources.Load ("BasicBallons/PurpleBallon") as Material;
		mats [4] = Resources.Load ("BasicBallons/RedBallon") as Material;
		mats [5] = Resources.Load ("BasicBallons/YellowBallon") as Material;
		mats [6] = Resources.Load ("SpecialBallons/FrostBallon") as Material;
		mats [7] = Resources.Load ("SpecialBallons/RainbowBallon") as Material;
		mats [8] = Resources.Load ("SpecialBallons/RandomBallon") as Material;
		mats [9] = Resources.Load ("SpecialBallons/StaticBallon") as Material;
		mats [10] = Resources.Load ("SpecialBallons/specB") as Material;
		mats [11] = Resources.Load ("SpecialBallons/specG") as Material;
		mats [12] = Resources.Load ("SpecialBallons/specO") as Material;
		mats [13] = Resources.Load ("SpecialBallons/specP") as Material;
		mats [14] = Resources.Load ("SpecialBallons/specR") as Material;
		mats [15] = Resources.Load ("SpecialBallons/specY") as Material;
		resumeBallon = GameObject.CreatePrimitive (PrimitiveType.Plane); //resume button
		resumeBallon.transform.localScale = new Vector3 (0.07f, 0.07f, 0.07f);
		resumeBallon.transform.position = new Vector3 (0, 0.2f, 0.5f);
		resumeBallon.renderer.material= Resources.Load("Resume") as Material;
		resumeBallon.renderer.enabled = false;
		replayBallon = GameObject.CreatePrimitive (PrimitiveType.Plane); //replay Button
		replayBallon.transform.localScale = new Vector3 (0.07f, 0.07f, 0.07f);
		replayBallon.transform.position = new Vector3 (0, 0.2f, 0);
		replayBallon.renderer.material= Resources.Load("Replay") as Material;
		replayBallon.renderer.enabled = false;
		exitBallon = GameObject.CreatePrimitive (PrimitiveType.Plane); //exit button
		exitBallon.transform.localScale = new Vector3 (0.07f, 0.07f, 0.07f);
		exitBallon.transform.position = new Vector3 (0, 0.2f, -0.5f);
		exitBallon.renderer.material= Resources.Load("noBallon") as Material;
		exitBallon.renderer.enabled = false;

	}
	void checkExitButton(){
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			Physics.Raycast(ray, out hit);
			// In pause, each button is a 0.15 half-size square around its plane. Resume goes back
			// to the colour phase if the pause began there; otherwise it returns to running.
			if(state == gameState.pause){
				Vector3 tempPos = resumeBallon.transform.localPosition;
				Vector4 tempRect = new Vector4(tempPos.x-0.15f,tempPos.x+0.15f,tempPos.z-0.15f , tempPos.z+0.15f);
				if(checkCollision(hit.point,tempRect)){
					if(wasNewColor){
						wasNewColor = false;
						state = gameState.newColor;
					}
					else{
						state = gameState.running;
					}
					resumeBallon.renderer.enabled = false;
					replayBallon.renderer.enabled = false;
					exitBallon.renderer.enabled = false;
				}
				tempPos = replayBallon.transform.localPosition;
				tempRect = new Vector4(tempPos.x-0.15f,tempPos.x+0.15f,tempPos.z-0.15f , tempPos.z+0.15f);
				if(checkCollision(hit.point,tempRect)){
					// Reloading the scene restarts the round with every field reset.
					Application.LoadLevel("TimeTrial");
				}
				tempPos = exitBallon.transform.localPosition;
				tempRect = new Vector4(tempPos.x-0.15f,tempPos.x+0.15f,tempPos.z-0.15f , tempPos.z+0.15f);
				if(checkCollision(hit.point,tempRect)){

					Application.LoadLevel("TitleScreen");
				}

			}else{
				// exit is read as xMin and xMax on x, and yMin and yMax on z, to match the world
				// hit point.
				Vector4 tempRect = new Vector4(exit.xMin,exit.xMax,exit.yMin , exit.yMax);
				if(checkCollision(hit.point,tempRect)){
					//We're pausing the game now so that we don't have to track any of the balloons.
					if(state == gameState.newColor){
						wasNewColor = true;
					}
					state = gameState.pause;
					resumeBallon.renderer.enabled = true;
					replayBallon.renderer.enabled = true;
					exitBallon.renderer.enabled = true;
				}
				}

		}
	}
	
	/// <summary>
	/// Inclusive bounds test of a hit point against a Vector4 holding xMin, xMax, zMin, zMax. The y
	/// of the hit point is ignored.
	/// </summary>
	private bool checkCollision(Vector3 hit, Vector4 plane)
	{
		if (plane.x <= hit.x && plane.y >= hit.x && plane.z <= hit.z && plane.w >= hit.z) {
			return true;		
		}
		return false;
	}
}
