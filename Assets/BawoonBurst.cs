/*
 * Runs one balloon-popping round on a flat playfield. Start reads PlayerPrefs settings and builds
 * the materials, overlays, pause buttons and HUD. Each frame, Update first handles pause clicks,
 * then runs one of two states. In the running state it moves, spawns and pops balloons, drains the
 * score and fades the effect overlays. In the newColor state an intro balloon shows the next
 * target color. Target color, multiplier and the count left to pop are shared state, changed
 * mostly in checkForCollision; when the count reaches zero the results go to PlayerPrefs and the
 * score scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class BawoonBurst : MonoBehaviour {
	
	public GameObject plane;

	AudioClip popSound;
	AudioSource pop;
	public Light light;
	
	//GUI
	Font font;
	TextMesh curTime, curScore, curMulti;
	System.TimeSpan timevalue;
	MeshRenderer timeRend, scoreRend, multiRend;
	float xSize, ySize;
	float width, height;
	Rect exit;

	/// <summary>
	/// HUD tint colors, indexed by the same 0-5 target code used for mats.
	/// </summary>
	Color[] colors;
	/// <summary>
	/// Target color code 0-5, picked when an intro balloon is created.
	/// </summary>
	int curColor;

	bool Rainbow, Frost;
	/// <summary>
	/// Countdowns for the frost and rainbow effects and for the multiplier and score label
	/// fade-ins; they are only decremented while running.
	/// </summary>
	System.TimeSpan RainbowTime, FrostTime, MultiTime, ScoreTime;
	/// <summary>
	/// Set when the pause came during the intro, so that resuming goes back to newColor and the
	/// intro balloon keeps moving.
	/// </summary>
	bool wasNewColor;

	GameObject bigBallon;
	GameObject resumeBallon, replayBallon, exitBallon;

	int totalBallonsPopped;

	bool effect, special;
	GameObject rainbow, frost;

	enum gameState{running, newColor, pause};
	/// <summary>
	/// Starting in newColor makes the first frames play the intro and pick a target before any
	/// balloon spawns.
	/// </summary>
	gameState state = gameState.newColor;

	/// <summary>
	/// Live balloons; Update loops over copies because updateBallon and checkForCollision remove
	/// entries during the loop.
	/// </summary>
	List<Ballon> Ballons = new List<Ballon>();
	List<ScoreText> texts = new List<ScoreText>();

	/// <summary>
	/// Indexed by balloon color code: 0-5 basic colors, 6 frost, 7 rainbow, 8 random, 9 static,
	/// 10-15 chain balloons whose base color is code minus 10.
	/// </summary>
	Material[] mats = new Material[16];
	string time =  "200";
	/// <summary>
	/// Balloons still to pop; it is the number shown in the centre label, and the round ends when
	/// it reaches zero.
	/// </summary>
	int numBallons= 200;
	string score = "20000";
	int scoreValue = 20000;
	/// <summary>
	/// Carries the fractional part of the score drain of 100 points per second between frames.
	/// </summary>
	float drain;
	string multi  = "1X";
	int multiValue = 1;
	/// <summary>
	/// Time until the next spawn, starting at 500 ms.
	/// </summary>
	System.TimeSpan countDown = new System.TimeSpan(0, 0, 0, 0, 500);
	/// <summary>
	/// Value of timevalue at the last color change; it starts equal to timevalue, so the first
	/// change comes after 20 seconds of running.
	/// </summary>
	System.TimeSpan lastNewBallon = new System.TimeSpan(0, 2, 0);

	void setupGUI(){

		// Builds three flat text labels (rotated 90° about x) near z = 0.98: the count in the
		// centre, the score at the left edge and the multiplier at the right edge. It needs font
		// and width, so Start sets both before calling it.
		GameObject timeObject = new GameObject();
		curTime = timeObject.AddComponent("TextMesh") as TextMesh;
		timeRend = timeObject.AddComponent("MeshRenderer") as MeshRenderer;
		curTime.text = time;
		curTime.font = font;
		curTime.alignment = TextAlignment.Center;
		curTime.transform.position = new Vector3(-.15F, 0.2F, 0.98F );
		curTime.transform.Rotate(new Vector3(90, 0, 0));
		curTime.transform.localScale = new Vector3(0.015F, 0.015F, 0.015F);
		timeRend.material = font.material;
		timeRend.material.color = new Color(255, 0, 0, 255);


		GameObject scoreObject = new GameObject();
		curScore = scoreObject.AddComponent("TextMesh") as TextMesh;
		scoreRend = scoreObject.AddComponent("MeshRenderer") as MeshRenderer;
		curScore.text = score;
		curScore.font = font;
		curScore.alignment = TextAlignment.Left;
		curScore.transform.position = new Vector3(-(width/2) + 0.05F , 0.2F, 0.98F );
		curScore.transform.Rotate(new Vector3(90, 0, 0));
		curScore.transform.localScale = new Vector3(0.015F, 0.015F, 0.015F);
		scoreRend.material = font.material;


		GameObject multiObject = new GameObject();
		curMulti = multiObject.AddComponent("TextMesh") as TextMesh;
		multiRend = multiObject.AddComponent("MeshRenderer") as MeshRenderer;
		curMulti.text = multi;
		curMulti.font = font;
		curMulti.alignment = TextAlignment.Right;
		curMulti.transform.position = new Vector3(width/2 - 0.25F,  0.2F, 0.98F );
		curMulti.transform.Rotate(new Vector3(90, 0, 0));
		curMulti.transform.localScale = new Vector3(0.015F, 0.015F, 0.015F);
		multiRend.material = font.material;



	}

	/// <summary>
	/// Copies the numeric state into the labels each running frame; only the multiplier gets an "X"
	/// suffix.
	/// </summary>
	void updateGUI(){

		score = scoreValue.ToString();
		time = numBallons.ToString();
		multi = multiValue.ToString();
		curTime.text = time;
		curScore.text = score;
		curMulti.text = multi + "X";

	}
	

	void Start () {

		// Background values 1-3 swap in a copy of a stored material; a missing key or any other
		// value keeps the plane's own material.
		if (PlayerPrefs.HasKey("Background")) {
			int backGround = PlayerPrefs.GetInt("Background");
			if (backGround == 1) {
				plane.renderer.material = Instantiate(Resources.Load("BackGround1")) as Material;
			} else if (backGround == 2) {
				plane.renderer.material = Instantiate(Resources.Load("BackNight")) as Material;
			} else if (backGround == 3) {
				plane.renderer.material = Instantiate(Resources.Load("BackSun")) as Material;
			}
		}

		popSound = Resources.Load("pop") as AudioClip;
		pop = gameObject.AddComponent("AudioSource") as AudioSource;
		pop.clip = popSound;
		pop.rolloffMode = AudioRolloffMode.Linear;
		pop.loop = false;

		colors = new Color[6];
		colors[0] = new Color(61f / 255f, 91f / 255f, 245f / 255f, 1f);
		colors[1] = new Color(13f / 255f, 164f / 255f, 0f / 255f, 1f);
		colors[2] = new Color(253f / 255f, 142f / 255f, 63f / 255f, 1f);
		colors[3] = new Color(168f / 255f, 80f / 255f, 246f / 255f, 1f);
		colors[4] = new Color(255f / 255f, 72f / 255f, 61f / 255f, 1f);
		colors[5] = new Color(250f / 255f, 210f / 255f, 69f / 255f, 1f);

		xSize = Screen.width;
		ySize = Screen.height;


		// Playfield width in world units is twice the aspect ratio with height fixed at 2, e.g.
		// 1920x1080 gives width ≈ 3.56.
		width = 2 * (xSize/ySize);
		height = 2;
		//frost effect
		rainbow = GameObject.CreatePrimitive(PrimitiveType.Plane);
		// Frost and rainbow are full-field overlay planes at y = -1, scaled by width/10 and
		// height/10 because Unity's plane primitive is 10 units wide, and kept at alpha 0 until an
		// effect starts.
		frost = GameObject.CreatePrimitive(PrimitiveType.Plane);


		rainbow.renderer.material = Instantiate(Resources.Load("Rainbow")) as Material;

		rainbow.transform.localPosition = new Vector3(0, -1.0f, 0);
		rainbow.transform.localEulerAngles = new Vector3(0, 0, 0);
		rainbow.transform.localScale = new Vector3( (width)/10,1,(height)/10);
		Color col = rainbow.renderer.material.color;
		col.a = 0.0f;
		rainbow.renderer.material.color = col;

		frost.renderer.material = Instantiate(Resources.Load("Frost")) as Material;

		frost.transform.localPosition = new Vector3(0, -1.0f, 0);
		frost.transform.localEulerAngles = new Vector3(0, 0, 0);
		frost.transform.localScale = new Vector3( (width)/10,1,(height)/10);
		col = frost.renderer.material.color;
		col.a = 0.0f;
		frost.renderer.material.color = col;


		// Fireworks = 1 turns on the pop effect prefab, and Special = 1 lets chain balloons spawn.
		if (PlayerPrefs.HasKey ("Fireworks")) {
			if(PlayerPrefs.GetInt("Fireworks") == 1){
				effect = true;
			}
				
		}

		if (PlayerPrefs.HasKey ("Special")) {
			if(PlayerPrefs.GetInt("Special") == 1){
				special = true;
			}
		}


		// The font must be loaded before setupGUI, which assigns it and its material to every
		// label.
		font = Resources.Load("JUNEBUG_") as Font;

		timevalue = new System.TimeSpan(0, 2, 0);
		numBallons = 200;
		// Pause hotspot near the right edge: x from width/2 - 0.2 to width/2 and, through
		// checkCollision, z from -1 to -0.8.
		exit = new Rect(width/2 - .2F, -1, .2F, .2F);
		setupGUI();
		loadMat();
	}

	void Update () {

		// Runs before the state branch in every state, so a click that pauses skips the running
		// logic in the same frame.
		checkExitButton();

		if(state == gameState.running){
			// timevalue only counts down while running, so intro and pause time do not bring the
			// next color change closer.
			timevalue -= System.TimeSpan.FromSeconds(Time.deltaTime);
			drain += Time.deltaTime * 100;
			// Drain example at 60 fps: 0.0167 s adds 1.67, so 1 point is taken and 0.67 carries
			// over to the next frame.
			scoreValue -= (int) drain;
			drain -= (int) drain;

			//check if time is a zero
			if(numBallons <= 0){
				// Results storage: BB counts finished rounds and BB0, BB1 and so on hold each
				// round's score, e.g. BB 3 becomes 4 and the score goes to BB3. TotalBal
				// accumulates popped balloons, and MR is set to "BB".
				Debug.LogError(scoreValue);
				if(!PlayerPrefs.HasKey("BB")){
					PlayerPrefs.SetInt("BB", 1);
					PlayerPrefs.SetInt("BB0", scoreValue);
				}else{
					int amount = PlayerPrefs.GetInt("BB");
					amount = amount + 1;
					PlayerPrefs.DeleteKey("BB");
					PlayerPrefs.SetInt("BB", amount);
					Debug.LogError(amount);
					Debug.LogError(scoreValue);
					PlayerPrefs.SetInt("BB" + (amount-1).ToString(), scoreValue);
				}

				if(!PlayerPrefs.HasKey("TotalBal")){
					PlayerPrefs.SetInt("TotalBal", totalBallonsPopped);
				}else{
					int total = PlayerPrefs.GetInt("TotalBal");
					total = total + totalBallonsPopped;
					PlayerPrefs.DeleteKey("TotalBal");
					PlayerPrefs.SetInt("TotalBal", total);
				}

				PlayerPrefs.DeleteKey("MR");
				PlayerPrefs.SetString("MR", "BB");
				Application.LoadLevel("ScoreScreen");
			}

			//balloon updates
			Ballon[] balls = Ballons.ToArray();
			// Moves each balloon first, then tests it for a tap.
			foreach (Ballon ball in balls){
				updateBallon(ball);
				checkForCollision(ball);
			}

			//scoreText updated
			ScoreText[] sTexts = texts.ToArray();
			foreach (ScoreText text in sTexts) {
				updateScoreText(text);
			}


			updateGUI();
			// Milliseconds is the 0-999 component, which here matches the whole span because it
			// stays under a second. Spawn interval is 400 - 5 × multiplier ms with a floor of 100,
			// e.g. 395 ms at 1X and 100 ms from 60X on.
			if(countDown.Milliseconds <= 0)
			{
				createBallon();
				countDown = new System.TimeSpan(0, 0, 0, 0, Mathf.Max(100, 400 - (multiValue * 5)));

			}else
				countDown -= System.TimeSpan.FromSeconds(Time.deltaTime);


			//checkNewColor
			if(lastNewBallon.TotalSeconds - timevalue.TotalSeconds >= 20){
				// Every 20 seconds of running time the game switches to the intro, which picks a
				// new target color.
				state = gameState.newColor;
				lastNewBallon = timevalue;
			}


		

			//check if on
			if(FrostTime.TotalMilliseconds <= 0){
				// Frost alpha is the seconds left divided by 10, fading from 1 to 0 over the
				// 10-second effect; rainbow uses 5 seconds the same way.
				Frost = false;
			}else{
				FrostTime -= System.TimeSpan.FromSeconds(Time.deltaTime);
				Color col = frost.renderer.material.color;
				col.a = (float) FrostTime.TotalSeconds / 10;
				frost.renderer.material.color = col;
			}

			if(RainbowTime.TotalMilliseconds <= 0){
				Rainbow = false;
			}else{
				RainbowTime -= System.TimeSpan.FromSeconds(Time.deltaTime);
				Color col = rainbow.renderer.material.color;
				col.a = (float) RainbowTime.TotalSeconds / 5;
				rainbow.renderer.material.color = col;
			}

			//if multi goes away
			if(MultiTime.TotalMilliseconds > 0){
				// Label alpha is 1 minus the seconds left, so after a random or static pop the
				// labels fade in from transparent over one second.
				MultiTime -= System.TimeSpan.FromSeconds(Time.deltaTime);

				Color col = multiRend.material.color;
				col.a = ( 1- ((float) MultiTime.TotalSeconds / 1));
				multiRend.material.color = col;
			}

			if(ScoreTime.TotalMilliseconds > 0){
				ScoreTime -= System.TimeSpan.FromSeconds(Time.deltaTime);
				Color col = scoreRend.material.color;
				col.a = ( 1 - ((float) ScoreTime.TotalSeconds / 1));
				scoreRend.material.color = col;
			}
		}else if(state == gameState.newColor){

			 // First intro frame: it creates a large sphere in a random target color and tints the
			 // score and multiplier labels to match. Later frames move it along +z at 1 unit/s
			 // until z passes 1.2, about 2.7 s from its start at -1.5, then destroy it and resume
			 // running.
			 if(bigBallon == null){
				bigBallon = GameObject.CreatePrimitive(PrimitiveType.Sphere);
				bigBallon.transform.localScale = new Vector3(.1F, .1F, .1F);
				bigBallon.transform.position = new Vector3(0, .1F, -1.5F);
				//pick randon color
				curColor = Random.Range(0, 6);
				bigBallon.renderer.material = Instantiate(mats[curColor]) as Material;
				scoreRend.material.color = colors[curColor];
				multiRend.material.color = colors[curColor];


			}else{

				bigBallon.transform.Translate(new Vector3(0f, 0f, 1.0f) * Time.deltaTime, Space.Self); 

				if(bigBallon.transform.localPosition.z > 1.2F){
					Destroy(bigBallon);
					bigBallon = null;
					state = gameState.running;
				}


			}
		}

	
	}

	/// <summary>
	/// Score labels rise 0.5 units/s. Alpha equals age/2000 ms, e.g. 1 at 2000 ms, 0.5 at 1000 ms
	/// and 0 at the end, when the label is destroyed and dropped from texts.
	/// </summary>
	void updateScoreText(ScoreText scoreText){
		scoreText.mesh.transform.Translate(new Vector3(0, 0, .5f) * Time.deltaTime, Space.Self);
		Color col = scoreText.mesh.renderer.material.color;
		col.a = (float) (1- ( (2 - scoreText.age.TotalMilliseconds/1000)/ 2));
		scoreText.mesh.renderer.material.color = col;
		scoreText.age -= System.TimeSpan.FromSeconds(Time.deltaTime);
		if(scoreText.age.TotalMilliseconds <= 0){
			Destroy(scoreText.mesh.gameObject);
			texts.Remove(scoreText);
		}
	}

	void updateBallon (Ballon ballon){

		// Speed per second is (0.05 + 0.001 × multiplier) × speed, e.g. 1X and speed 10 give 0.51
		// units/s; frost halves it.
		if(Frost){
			ballon.plane.transform.Translate(new Vector3(0f, 0f, ((.05F + (.001F * multiValue)) / 2) * ballon.speed) * Time.deltaTime, Space.Self); 
		}else
			ballon.plane.transform.Translate(new Vector3(0f, 0f, (.05F + (.001F * multiValue) ) * ballon.speed) * Time.deltaTime , Space.Self);

		//rotate
		//rotates the ballons
		Vector3 rot = Random.rotation.eulerAngles * Time.deltaTime * .25F;
		// The yaw step is a random 0-360 angle scaled by deltaTime/4, at most 90° per second,
		// signed by dir.
		ballon.plane.transform.Rotate(new Vector3(0, rot.y * ballon.dir, 0)); 
		
		//clamps them within a certain location
		if(ballon.plane.transform.rotation.eulerAngles.y > 25 && ballon.plane.transform.rotation.eulerAngles.y < 180){
			// Keeps the heading within 25° either side of +z: yaw in (25, 180) is set to 25, and
			// yaw in (180, 335) is set to 335, which is -25. Either way dir flips so the turn
			// reverses.
			ballon.plane.transform.rotation = Quaternion.Euler(0f, 25, 0f);
			ballon.dir = ballon.dir * -1;
						
		}
		if(ballon.plane.transform.rotation.eulerAngles.y < 335 && ballon.plane.transform.rotation.eulerAngles.y > 180){
			
			ballon.plane.transform.rotation = Quaternion.Euler(0f, 335, 0f);
			ballon.dir = ballon.dir * -1;
		}
		

		//gets translated
		//remove 
		if ( ballon.plane.transform.localPosition.z > 1.2F){
			// A balloon that passes z = 1.2 is removed without changing score, multiplier or
			// count.
			Ballons.Remove(ballon);
			Destroy(ballon.plane);
		}
		
	}

	void checkForCollision(Ballon ballon){
		
		// The Contains test skips balloons that were already removed this frame, either by
		// escaping or as part of a chain pop. On a click frame the ray is cast once per balloon.
		if(Input.GetMouseButtonDown(0) && Ballons.Contains(ballon)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			Physics.Raycast(ray, out hit);
			
			Vector3 planePosition = ballon.plane.transform.localPosition;
			// Hit box is ±0.15 in x and z around the balloon's position, packed as minX, maxX,
			// minZ, maxZ for checkCollision.
			Vector4 ballonCoords = new Vector4(planePosition.x- .15F, planePosition.x + .15F, planePosition.z -.15F, planePosition.z + .15F);
			
			if(checkCollision(hit.point, ballonCoords)){
				// The pop sound plays only when the Music preference exists and equals 1.
				if (PlayerPrefs.HasKey("Music")){
					if(PlayerPrefs.GetInt("Music") == 1){
						pop.Play();
					}
				}

				Ballons.Remove(ballon);
				Destroy(ballon.plane);
				// textNum stays 0 for wrong pops, and setupText then shows "0" in red.
				int textNum = 0;

				//get list
				Ballon[] balls = Ballons.ToArray();
				//special frost
				if(ballon.color == 6){
					// Popping a frost balloon halves balloon speed for 10 seconds; the same timer
					// also drives the overlay fade.
					Frost = true;
					FrostTime = new System.TimeSpan(0, 0, 0,10);
				}//rainbow
				else if( ballon.color == 7 ){
					// Popping a rainbow balloon recolors every remaining balloon to the target,
					// and for 5 seconds new spawns also use the target color.
					foreach(Ballon ball in balls){
						ball.plane.renderer.material = mats[curColor];
						ball.color = curColor;
						
					}
					Rainbow = true;
					RainbowTime = new System.TimeSpan(0, 0, 0,5);
				}//randon ballon
				else if (ballon.color == 8){

					// Random balloon adds 2, 5 or 10 to the multiplier, each with equal chance.
					int randNum = Random.Range(0, 3);
					if(randNum == 0)
						multiValue = multiValue + 2;
					else if (randNum == 1)
						multiValue = multiValue + 5;
					else if (randNum == 2)
						multiValue = multiValue + 10;

					MultiTime = new System.TimeSpan(0, 0, 0,1);
				}//static ballon
				else if(ballon.color == 9){
					// Static balloon resets the multiplier to 1 and fades both labels back in.
					multiValue = 1;
					MultiTime = new System.TimeSpan(0, 0, 0,1);
					ScoreTime = new System.TimeSpan(0, 0, 0,1);

				}//basic ballons
				else if(ballon.color == curColor){
					multiValue = multiValue + 1;
					textNum = multiValue;
					numBallons --;
					totalBallonsPopped ++;
					
					
					setupText(textNum.ToString(), planePosition, textNum > 0);

				}//special baloons
				else if(ballon.color >= 10){

					//first one we poped, it should die regardless
					if(ballon.color - 10 == curColor){
						multiValue = multiValue + 1;
						textNum = multiValue;
						numBallons --;
						totalBallonsPopped ++;
					}else{
						multiValue = 1;
					}


					setupText(textNum.ToString(), planePosition, textNum > 0);
					
					// Each chain member is scored in list order, e.g. with target 2, tapping a
					// code-12 balloon also pops every code-2 and code-12 balloon, and each of them
					// adds 1 to the multiplier.
					foreach(Ballon ball in balls){
						if(ball.color == ballon.color - 10 || ball.color == ballon.color ){
							textNum = 0;
							
							if(ball.color == curColor || ball.color - 10== curColor){
								multiValue = multiValue + 1;
								textNum = multiValue;
								numBallons --;
								totalBallonsPopped ++;
							}else{
								
								multiValue = 1;
							}
							
							setupText(textNum.ToString(), ball.plane.transform.localPosition, textNum > 0);
							Ballons.Remove(ball);
							Destroy(ball.plane);
						}
						
					}
				}
				else{
					// Any other color resets the multiplier to 1.
					multiValue = 1;
					setupText(textNum.ToString(), planePosition, textNum > 0);
				}

				if(effect){
					// The effect prefab appears only at the tapped balloon, not at chain members.
					Instantiate(Resources.Load("Effect"), planePosition, Quaternion.Euler(270, 0, 0));
				}
			}
		}
	}

	void setupText(string text, Vector3 position, bool good){
		//setup txt
		GameObject textObject = new GameObject();
		// Creates a floating label that lives 2 seconds; updateScoreText moves, fades and removes
		// it.
		TextMesh scoreMesh = textObject.AddComponent("TextMesh") as TextMesh;
		MeshRenderer rend = textObject.AddComponent("MeshRenderer") as MeshRenderer;
		scoreMesh.text = text;
		scoreMesh.font = font;
		scoreMesh.alignment = TextAlignment.Center;
		Vector3 offSet = new Vector3(0, 0, 0);
		// At 10X and above the label shifts 0.1 left, which roughly centres two-digit text; the
		// shift is based on multiValue, not on the text passed in.
		if(multiValue >= 10){
			offSet = new Vector3(0.1F, 0, 0);
		}
		scoreMesh.transform.position = position - offSet;
		scoreMesh.transform.Rotate(new Vector3(90, 0, 0));
		scoreMesh.transform.localScale = new Vector3(0.02F, 0.02F, 0.02F);
		rend.material = font.material;
		// Labels that are not good get the colors[4] tint.
		if(!good){
			rend.material.color = colors[4];
		}
		ScoreText scoreText = new ScoreText(scoreMesh, new System.TimeSpan(0,0,2));
		
		//add txt
		texts.Add(scoreText); 
	}

	void createBallon(){
		GameObject balloon = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		balloon.transform.localScale = new Vector3(.03F, .03F, .03F);
		// Spawn x is spread evenly across the width with a 0.1 margin on each side, at z = -1.2.
		balloon.transform.position = new Vector3((width/2 - 0.1F) - (Random.value * (width-.2F)), .0F, -1.2F);

		int randNum = 0;
		// During rainbow, every new balloon takes the target color.
		if(Rainbow){
			randNum = curColor;
		}
		else if(special){
			// With specials on, codes 6-7 (a 1-in-4 chance) are swapped for any code from 6 to 15,
			// so chain balloons can appear.
			randNum = Random.Range(0, 8);
			//choose a special ballon
			if (randNum >= 6) {
				randNum = Random.Range (6, 16);
			}
		}
		else{
			// Without specials, code 6 (a 1-in-7 chance) becomes a code from 6 to 9, so chain
			// balloons 10-15 never spawn.
			randNum = Random.Range(0, 7);
			if (randNum == 6) {
				randNum = Random.Range (6, 10);
			}
		}

		balloon.renderer.material = mats[randNum];

		//add to list
		Ballon ballon = new Ballon(balloon,randNum);
		// The code passed here is what checkForCollision tests against curColor and the special
		// codes.
		Ballons.Add(ballon);

		// Forces a full garbage collection on every spawn.
		System.GC.Collect();

	}



	void loadMat(){
		 // Array slot order must match the color codes used by createBallon and checkForCollision.
		 mats[0] = Resources.Load("BasicBallons/BlueBallon") as Material;
		 mats[1] = Resources.Load("BasicBallons/GreenBallon") as Material;
		 mats[2] = Resources.Load("BasicBallons/OrangeBallon") as Material;
		 mats[3] = Resources.Load("BasicBallons/PurpleBallon") as Material;
		 mats[4] = Resources.Load("BasicBallons/RedBallon") as Material;
		 mats[5] = Resources.Load("BasicBallons/YellowBallon") as Material;
		 mats[6] = Resources.Load("SpecialBallons/FrostBallon") as Material;
		 mats[7] = Resources.Load("SpecialBallons/RainbowBallon") as Material;
		 mats[8] = Resources.Load("SpecialBallons/RandomBallon") as Material;
		 mats[9] = Resources.Load("SpecialBallons/StaticBallon") as Material;
		 mats[10] = Resources.Load("SpecialBallons/specB") as Material;
		 mats[11] = Resources.Load("SpecialBallons/specG") as Material;
		 mats[12] = Resources.Load("SpecialBallons/specO") as Material;
		 mats[13] = Resources.Load("SpecialBallons/specP") as Material;
		 mats[14] = Resources.Load("SpecialBallons/specR") as Material;
		 mats[15] = Resources.Load("SpecialBallons/specY") as Material;

		//buttons ballons
		resumeBallon = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		// The three pause buttons are stacked along z at 0.5, 0 and -0.5 and stay hidden until a
		// pause.
		resumeBallon.transform.localScale = new Vector3(.07F, .07F, .07F);
		resumeBallon.transform.position = new Vector3(0, 0.2F, .5F);
		resumeBallon.renderer.material = Resources.Load("Resume") as Material;
		resumeBallon.renderer.enabled = false;

		replayBallon = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		replayBallon.transform.localScale = new Vector3(.07F, .07F, .07F);
		replayBallon.transform.position = new Vector3(0, 0.2F, 0);
		replayBallon.renderer.material = Resources.Load("Replay") as Material;
		replayBallon.renderer.enabled = false;

		exitBallon = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		exitBallon.transform.localScale = new Vector3(.07F, .07F, .07F);
		exitBallon.transform.position = new Vector3(0, 0.2F, -.5F);
		exitBallon.renderer.material = Resources.Load("noBallon") as Material;
		exitBallon.renderer.enabled = false;

	}

	void checkExitButton(){
		// checkExitButton uses the same raycast and ±0.15 box test as balloon taps.
		if(Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			Physics.Raycast(ray, out hit);
			
			if(state == gameState.pause){
				Vector3 planePositionResume = resumeBallon.transform.localPosition;
				Vector4 bCoordResume = new Vector4(planePositionResume.x- .15F, planePositionResume.x + .15F, planePositionResume.z -.15F, planePositionResume.z + .15F);
				//resume buttons
				if(checkCollision(hit.point, bCoordResume)){
					// Resume returns to the state that was interrupted and hides the buttons
					// again.
					if(wasNewColor){
						wasNewColor = false;
						state = gameState.newColor;
					}
					else
						state = gameState.running;
					
					resumeBallon.renderer.enabled = false;
					replayBallon.renderer.enabled = false;
					exitBallon.renderer.enabled = false;
				}

				Vector3 planePositionReplay = replayBallon.transform.localPosition;
				Vector4 bCoordRePlay = new Vector4(planePositionReplay.x- .15F, planePositionReplay.x + .15F, planePositionReplay.z -.15F, planePositionReplay.z + .15F);
				
				// Replay reloads this game scene from scratch; exit loads the title scene.
				if(checkCollision(hit.point, bCoordRePlay)){
					Application.LoadLevel("BawoonBurst");
				}

				Vector3 planePositionExit = exitBallon.transform.localPosition;
				Vector4 bCoordExit = new Vector4(planePositionExit.x- .15F, planePositionExit.x + .15F, planePositionExit.z -.15F, planePositionExit.z + .15F);
				
				if(checkCollision(hit.point, bCoordExit)){
					Application.LoadLevel("TitleScreen");
				}

					
			}else{
				// The Rect's x range is compared with hit.x and its y range with hit.z.
				Vector4 exitCoords = new Vector4(exit.xMin, exit.xMax, exit.yMin, exit.yMax);
				
				if(checkCollision(hit.point, exitCoords)){
					// A pause can start during the intro as well as while running.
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
	/// Inclusive box test on x and z only, with y ignored. Bounds are packed as (minX, maxX, minZ,
	/// maxZ); e.g. (0.35, 0.65, -0.15, 0.15) contains a hit at x 0.5, z 0.
	/// </summary>
	bool checkCollision(Vector3 hit, Vector4 plane){
		
		if ( plane.x <= hit.x && plane.y >= hit.x && plane.z <= hit.z && plane.w >= hit.z)
		{
			return true;
		}
		
		return false;
	}


}
