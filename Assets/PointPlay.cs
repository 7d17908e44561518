/*
 * Runs a timed balloon-popping round. Start reads settings from PlayerPrefs, loads sounds and
 * materials, and builds the text meshes and overlay quads; Update then drives a three-state
 * machine. In the running state, each frame counts down the two-minute clock, moves each balloon
 * and tests it against the click, ages the floating score texts, spawns balloons on a countdown
 * and fades the power-up overlays. Every 20 seconds of clock time it switches to newColor, where a
 * large balloon of a newly drawn target color slides across before play resumes. The Ballons and
 * texts lists are shared by the spawn, update and collision code, which loop over array copies so
 * entries can be removed mid-pass; when time runs out, results go to PlayerPrefs and the score
 * screen loads.
 */
using UnityEngine;
using System.Timers;
using System.Collections.Generic;

public class PointPlay : MonoBehaviour
{
	////////////////////////////////////
	// public vars
	public GameObject plane; // refrence to game plane
	////////////////////
	// audio vars
	private AudioClip popSound;
	/// <summary>
	/// Added in Start with the pop clip, and played on a pop only when the "Music" preference
	/// equals 1.
	/// </summary>
	private AudioSource pop;
	///////////////////////////////
	 // list of ballons on the screen
	private List<Ballon> Ballons = new System.Collections.Generic.List<Ballon> ();
	/////////////////////////////////
	// list of any score texts on the screen
	private List<ScoreText> texts =	new System.Collections.Generic.List<ScoreText> ();
	//////////////////////////
	// array of ballon meterials
	private Material[] mats = new Material[16];
	/////////////////
	// UI vars
	private Font font;
	/// <summary>
	/// Rebuilt from timevalue by updateGUI each running frame; the initial text matches the
	/// two-minute clock set in Start.
	/// </summary>
	private string time = "2:00";
	private string score = "0";
	/// <summary>
	/// Set after every click to maxMultiValue, so the reported score is the highest multiplier
	/// reached in the round; saved to PlayerPrefs when time runs out.
	/// </summary>
	int scoreValue = 1;
	string multi = "1X";
	private Rect exitBal;
	private Rect resumeBal;
	private Rect replayBal;
	private TextMesh curTime;
	private TextMesh curScore;
	private TextMesh curMulti;
	/// <summary>
	/// Current multiplier: plus one per correct pop, plus 2, 5 or 10 from color 8, back to 1 on a
	/// wrong pop or color 9. It also speeds up balloon movement and spawning.
	/// </summary>
	int multiValue = 1;
	/// <summary>
	/// Remaining round time; set to two minutes in Start and reduced only while the state is
	/// running.
	/// </summary>
	private System.TimeSpan timevalue;
	private float xSize;
	private float ySize;
	/// <summary>
	/// World extents of the play area: height is fixed at 2 and width follows the screen aspect,
	/// e.g. 1920x1080 gives 2*(1920/1080) ≈ 3.56.
	/// </summary>
	private float width;
	private float height;
	/////////////////////////////////
	// colors and playerdata
	private Rect exit;
	/// <summary>
	/// Index 0..5 into mats and colors, drawn in the newColor state; a balloon of this color, or of
	/// curColor+10, counts as correct.
	/// </summary>
	int curColor;
	/// <summary>
	/// Records that pause interrupted the newColor state, so resume returns there rather than to
	/// running.
	/// </summary>
	bool wasNewColor = false;
	GameObject bigBallon;
	bool Rainbow = false;
	/// <summary>
	/// Remaining rainbow time; while Rainbow is set, new balloons all take curColor.
	/// </summary>
	System.TimeSpan RainbowTime;
	bool Frost = false;
	/// <summary>
	/// Remaining frost time; while Frost is set, balloons move at half speed.
	/// </summary>
	System.TimeSpan FrostTime;
	/// <summary>
	/// MultiTime and ScoreTime each drive a one-second fade-in of the multiplier and score text
	/// after a multiplier power-up.
	/// </summary>
	System.TimeSpan MultiTime;
	System.TimeSpan ScoreTime;
	GameObject resumeBallon;
	GameObject replayBallon;
	GameObject exitBallon;
	/// <summary>
	/// Counts correct pops; added to the stored "TotalBal" total at the end of the round.
	/// </summary>
	private int totalBallonsPopped = 0;
	private int maxMultiValue = 1;
	/// <summary>
	/// Set from the "Fireworks" preference; when true, each pop spawns the Effect prefab.
	/// </summary>
	private bool effect = false;
	/// <summary>
	/// Set from the "Special" preference; it lets special balloons 10..15 spawn.
	/// </summary>
	private bool special = false;
	
	/////////////////
	// misc
	System.TimeSpan countDown = new System.TimeSpan (0, 0, 0, 0, 500); // controls the speed of new baloons
	/// <summary>
	/// The newColor state is entered once 20 seconds of clock have passed since this value.
	/// </summary>
	System.TimeSpan lastNewBallon = new System.TimeSpan (0, 2, 0); // time left when the color was last changed
	/// <summary>
	/// Full-screen overlay quads for the rainbow and frost power-ups, kept at alpha 0 until one is
	/// active.
	/// </summary>
	GameObject rainbow;
	GameObject frost;
	MeshRenderer timeRend, scoreRend, multiRend;
	// colors of ScoreTexts
	Color[] colors;
	// state
	private gameState state = gameState.newColor;
	// enum for contigous checks
	enum gameState
	{
		/// <summary>
		/// running advances the clock and balloons, newColor plays the target-color animation with
		/// the clock stopped, and pause waits for the menu quads.
		/// </summary>
		running,
		newColor,
		pause
	}
	/////////////////////
	// setups up the UI for the game.
	void setupGUI ()
	{
		// create a mesh for curTime
		GameObject go = new GameObject ();
		// The play field lies in the x–z plane, so each text mesh is rotated 90 degrees about x to
		// lie in it.
		curTime = go.AddComponent ("TextMesh") as TextMesh;
		timeRend = go.AddComponent ("MeshRenderer") as MeshRenderer;
		curTime.text = time;
		curTime.font = font;
		curTime.alignment = TextAlignment.Center;
		curTime.transform.position = new Vector3 (-0.15f, 0.2f, 0.98f);
		curTime.transform.Rotate (new Vector3 (90f, 0f, 0f));
		curTime.transform.localScale = new Vector3 (0.015f, 0.015f, 0.015f);
		timeRend.material = font.material;
		timeRend.material.color = new Color (255f,0f,0f,255f);
		// create a mesh for curScore
		go = new GameObject ();
		curScore = go.AddComponent ("TextMesh") as TextMesh;
		scoreRend = go.AddComponent ("MeshRenderer") as MeshRenderer;
		curScore.text = score;
		curScore.font = font;
		curScore.alignment = TextAlignment.Left;
		// Score is left-aligned just inside the left edge, at x = -width/2 + 0.05; this needs
		// width from Start.
		curScore.transform.position = new Vector3 (-width/2f+0.05f, 0.2f, 0.98f); 
		curScore.transform.Rotate (new Vector3 (90f, 0f, 0f));
		curScore.transform.localScale = new Vector3 (0.015f, 0.015f, 0.015f);
		scoreRend.material = font.material;
		// create a mesh for curMulti
		go = new GameObject ();
		curMulti = go.AddComponent ("TextMesh") as TextMesh;
		multiRend = go.AddComponent ("MeshRenderer") as MeshRenderer;
		curMulti.text = multi;
		curMulti.font = font;
		curMulti.alignment = TextAlignment.Right;
		// Multiplier is right-aligned near the right edge, at x = width/2 - 0.25.
		curMulti.transform.position = new Vector3 (width/2f-0.25f, 0.2f, 0.98f); 
		curMulti.transform.Rotate (new Vector3 (90f, 0f, 0f));
		curMulti.transform.localScale = new Vector3 (0.015f, 0.015f, 0.015f);
		multiRend.material = font.material;
	}
	
	
	////////////////////////
	// update GUI from variables
	void updateGUI ()
	{
		// time
		score = scoreValue.ToString ();
		// Minutes with one digit and seconds with two, e.g. 95.4 s left gives "1:35".
		time = string.Format ("{0:D1}:{1:D2}", timevalue.Minutes, timevalue.Seconds);
		multi = multiValue.ToString ();
		curTime.text = time;
		curScore.text = score;
		// multi holds only the number; the "X" suffix is added for display.
		curMulti.text = multi+"X";
	}


	/////////////////////////
	/// Intilzie variables, setup ballons and gui, intilize playerdata
	void Start ()
	{
		// The pop clip is loaded from Resources and attached to a new non-looping AudioSource on
		// this object.
		popSound = Resources.Load("pop") as AudioClip;

		pop = gameObject.AddComponent("AudioSource") as AudioSource;

		pop.clip = popSound;
		
		pop.rolloffMode = AudioRolloffMode.Linear;

		pop.loop = false;
		// Background values 1..3 each pick a material; any other value, or a missing key, keeps
		// the plane's existing material.
		if(PlayerPrefs.HasKey("Background")){
			int backGround = PlayerPrefs.GetInt("Background");
			if(backGround==1){
				plane.renderer.material = Instantiate(Resources.Load ("BackGround1")) as Material;
			}
			else if(backGround==2){
				plane.renderer.material = Instantiate(Resources.Load ("BackNight")) as Material;
			}
			else if(backGround==3){
				plane.renderer.material = Instantiate(Resources.Load ("BackSun")) as Material;
			}
		}
		if(PlayerPrefs.HasKey("Special")){
			if(PlayerPrefs.GetInt("Special")==1){
				special = true;
			}
		}
		// Same order as mats 0..5 (blue, green, orange, purple, red, yellow), so colors[curColor]
		// tints the score text to match the target; colors[4] also marks bad pops.
		colors = new Color[6];
		colors[0] = new Color(61f/255f,91f/255f,245f/255f,1f);
		colors[1] = new Color(13f/255f,164f/255f,0f/255f,1f);
		colors[2] = new Color(253f/255f,142f/255f,63f/255f,1f);
		colors[3] = new Color(168f/255f,80f/255f,246f/255f,1f);
		colors[4] = new Color(255f/255f,72f/255f,61f/255f,1f);
		colors[5] = new Color(250f/255f,210f/255f,69f/255f,1f);
		if(PlayerPrefs.HasKey("Fireworks")){
			if(PlayerPrefs.GetInt("Fireworks")==1){
				effect = true;
			}
		}

		font = Resources.Load("JUNEBUG_") as Font;

		// The clock and screen-derived sizes must be set before setupGUI, which places the text
		// using width.
		timevalue = new System.TimeSpan (0, 2, 0);
		xSize = Screen.width;
		ySize = Screen.height;
		width = 2f * (xSize / ySize);
		height = 2f;
		
		rainbow = GameObject.CreatePrimitive (PrimitiveType.Quad);
		frost = GameObject.CreatePrimitive (PrimitiveType.Quad);
	
		rainbow.renderer.material = Instantiate(Resources.Load ("Rainbow")) as Material;
		rainbow.transform.localPosition = new Vector3 (0f, -1f, 0f);
		rainbow.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
		rainbow.transform.localScale = new Vector3 (width / 10f, 1f, height / 10f);
		// Alpha is zeroed so the overlay stays invisible until a power-up raises it in Update.
		Color alpha = rainbow.renderer.material.color;
		alpha.a = 0f;
		rainbow.renderer.material.color = alpha;
	
		frost.renderer.material = Instantiate(Resources.Load ("Frost")) as Material;
		frost.transform.localPosition = new Vector3 (0f, -1f, 0f);
		frost.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
		frost.transform.localScale = new Vector3 (width / 10f, 1f, height / 10f);
		alpha = frost.renderer.material.color;
		alpha.a = 0f;
		frost.renderer.material.color = alpha;

		// Exit hot spot is a 0.2 square at the right edge; its y range is used as a z range by
		// checkCollision.
		exit = new Rect (width / 2 - 0.2f, -1f, 0.2f, 0.2f);
		
		// Must follow the font load and the width calculation above, since setupGUI uses both.
		setupGUI ();
		
		// Loads the balloon materials that createBallon indexes, and the hidden pause-menu quads
		// that checkExitButton tests.
		loadMat ();
	}

	///////////////////////////////////
	/// Main play method
	void Update ()
	{
		
		// Runs in every state, so the pause menu can be opened and answered whether the game is
		// running, changing color or paused.
		checkExitButton ();
		
		if (state == gameState.running) {
			// update time and check for end game
			timevalue -= System.TimeSpan.FromSeconds (Time.deltaTime);
			// The saved round count is in "CB" and each score under "CB"+index; e.g. the first
			// round writes CB=1 and CB0, and the third raises CB to 3 and writes CB2.
			if (timevalue.TotalSeconds <= 0) {
				Debug.LogError (scoreValue);
				if(!PlayerPrefs.HasKey("CB")){
					PlayerPrefs.SetInt("CB", 1);
					PlayerPrefs.SetInt("CB0", scoreValue);
				}
				else{
					int temp = PlayerPrefs.GetInt("CB");
					temp++;
					PlayerPrefs.DeleteKey("CB");
					PlayerPrefs.SetInt("CB", temp);
					Debug.LogError (temp);
					Debug.LogError(scoreValue);
					PlayerPrefs.SetInt("CB"+(temp-1), scoreValue);
				}
				// "TotalBal" accumulates correct pops across all rounds.
				if(!PlayerPrefs.HasKey("TotalBal")){
					PlayerPrefs.SetInt("TotalBal", totalBallonsPopped);
				}
				else{
					int temp = PlayerPrefs.GetInt("TotalBal") + totalBallonsPopped;
					PlayerPrefs.DeleteKey("TotalBal");
					PlayerPrefs.SetInt("TotalBal",temp);
				}
				PlayerPrefs.DeleteKey("MR");
				PlayerPrefs.SetString("MR", "CB");
				Application.LoadLevel ("ScoreScreen");
			}
		
			// update ballons
			Ballon[] ballons = Ballons.ToArray ();
			// Iterates over a copy because updateBallon and checkForCollision remove balloons from
			// Ballons during the pass.
			foreach (Ballon ballon in ballons) {
				updateBallon (ballon);
				// Runs after updateBallon; checkForCollision checks Contains, so a balloon removed
				// off-screen this frame is not tested.
				checkForCollision (ballon);
			}
			// update scoreTexts
			ScoreText[] texts = this.texts.ToArray ();
			foreach (ScoreText scoreText in texts) {
				updateScoreText (scoreText);
			}
			// update the gui
			updateGUI ();
			// new ballons
			if (countDown.Milliseconds <= 0) {
				// Next spawn delay is max(100, 400 - 5*multiValue) ms; e.g. multiplier 10 gives
				// 350 ms, and 60 or above hits the 100 ms floor.
				createBallon ();
				countDown = new System.TimeSpan (0, 0, 0, 0, Mathf.Max(100, 400 - (multiValue * 5)));
			} else {
				countDown -= System.TimeSpan.FromSeconds (Time.deltaTime);
			}
			// new color mode
			if (lastNewBallon.TotalSeconds - timevalue.TotalSeconds >= 20.0) {
				state = gameState.newColor;
				lastNewBallon = timevalue;
			}
			Color alpha;
		
			if (FrostTime.TotalMilliseconds <= 0) {
				Frost = false;
			} else {
				FrostTime -= System.TimeSpan.FromSeconds (Time.deltaTime);
				alpha = frost.renderer.material.color;
				// Alpha equals remaining seconds over 10, so the frost overlay fades from full to
				// clear across its 10 seconds; the rainbow overlay below uses 5.
				alpha.a = (float)FrostTime.TotalSeconds / 10f;
				frost.renderer.material.color = alpha;
				
			}
			// rainbow time
			if (RainbowTime.TotalMilliseconds <= 0) {
				Rainbow = false;
			} else {
				RainbowTime -= System.TimeSpan.FromSeconds (Time.deltaTime);
				alpha = rainbow.renderer.material.color;
				alpha.a = (float)RainbowTime.TotalSeconds / 5f;
				rainbow.renderer.material.color = alpha;
			}
			
			if (MultiTime.TotalMilliseconds > 0) {
				MultiTime -= System.TimeSpan.FromSeconds (Time.deltaTime);
				alpha = multiRend.material.color;
				// Alpha is 1 minus remaining seconds, so over one second the text fades from clear
				// to opaque.
				alpha.a =  1f - ((float)MultiTime.TotalSeconds / 1f);
				multiRend.material.color = alpha;
			}
			
			if (ScoreTime.TotalMilliseconds > 0) {
				ScoreTime -= System.TimeSpan.FromSeconds (Time.deltaTime);
				alpha = scoreRend.material.color;
				alpha.a = 1f - ((float)ScoreTime.TotalSeconds / 1f);
				scoreRend.material.color = alpha;
			}
		
		}
		// swap to new color
		else if (state == gameState.newColor) {
			// The first newColor frame creates the big balloon and draws curColor from 0..5
			// (Range's int maximum is exclusive), tinting the score and multiplier text.
			if (bigBallon == null) {
				bigBallon = GameObject.CreatePrimitive (PrimitiveType.Quad);
				bigBallon.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
				bigBallon.transform.position = new Vector3 (0f, 0.1f, -1.5f);
				curColor = UnityEngine.Random.Range (0, 6);
				bigBallon.renderer.material = Instantiate (mats[curColor])as Material;
				scoreRend.material.color = colors [curColor];
				multiRend.material.color = colors [curColor];
			} else {
				// Moves along +z at one unit per second from -1.5 to past 1.2, about 2.7 seconds,
				// then play resumes.
				bigBallon.transform.Translate (new Vector3 (0f, 0f, 1f) * Time.deltaTime);
				if (bigBallon.transform.localPosition.z > 1.2) {
					Destroy (bigBallon);
					bigBallon = null;
					state = gameState.running;
				}
			}
		}
	}

	//////////////////////////////
	/// Update ScoreText
	void updateScoreText (ScoreText scoreText)
	{ 
		// Score texts drift along +z at 0.5 units per second.
		scoreText.mesh.transform.Translate (new Vector3 (0f, 0f, 0.5f) * Time.deltaTime);
		var alpha = scoreText.mesh.renderer.material.color;
		// Simplifies to age in seconds divided by 2, so a text starting at 2 s fades linearly;
		// e.g. 1.5 s left gives alpha 0.75.
		alpha.a = (float)(1-(2.0 - scoreText.age.TotalMilliseconds / 1000)/2.0);
		scoreText.mesh.renderer.material.color = alpha;
		
		scoreText.age -= System.TimeSpan.FromSeconds (Time.deltaTime);
		if (scoreText.age.TotalMilliseconds <= 0) {
			Destroy (scoreText.mesh.gameObject);
			texts.Remove (scoreText);
		}
	}

	///////////////////////////////
	/// Update ballon
	void updateBallon (Ballon ballon)
	{
		// Tracks the highest multiplier, which becomes the score.
		if (maxMultiValue < multiValue) {
			maxMultiValue = multiValue;
		}
		// update position by time and speed
		if (Frost) {
			// Speed per second is (0.05 + 0.001*multiValue) * ballon.speed, halved under Frost;
			// e.g. multiplier 10 and speed 1 gives 0.06, or 0.03 frozen.
			ballon.plane.transform.Translate (new Vector3 (0f, 0f, (0.05f + 0.001f*multiValue) / 2f * ballon.speed) * Time.deltaTime);
		} else {
			ballon.plane.transform.Translate (new Vector3 (0f, 0f, (0.05f + 0.001f*multiValue) * ballon.speed) * Time.deltaTime);
		}
		// rand euler angles and rotate y in a restricted state
		var eulerAngles = Random.rotation.eulerAngles * Time.deltaTime * 0.25f;
		ballon.plane.transform.Rotate (new Vector3 (0f, eulerAngles.y * ballon.dir, 0f));
		// eulerAngles.y reads 0..360, so values in (25,180) snap to 25 and values in (180,335)
		// snap to 335 (-25); either way dir flips and the wobble reverses.
		if (ballon.plane.transform.rotation.eulerAngles.y > 25 && ballon.plane.transform.rotation.eulerAngles.y < 180) {
			ballon.plane.transform.rotation = Quaternion.Euler (new Vector3 (0f, 25f, 0f));
			ballon.dir = ballon.dir * -1;
		} else if (ballon.plane.transform.rotation.eulerAngles.y < 335 && ballon.plane.transform.rotation.eulerAngles.y > 180) {
			ballon.plane.transform.rotation = Quaternion.Euler (new Vector3 (0f, 335f, 0f));
			ballon.dir = ballon.dir * -1;
		}
		// kill the ballon if it is off screen
		if (ballon.plane.transform.localPosition.z > 1.2) {
			Ballons.Remove (ballon);
			Destroy (ballon.plane);
		}
	}
	
	///////////////////////
	/// Collision Detection with ballons
	void checkForCollision (Ballon ballon)
	{
		if (Input.GetMouseButtonDown (0) && Ballons.Contains (ballon)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			Physics.Raycast (ray, out hit);
			Vector3 ballonPosition = ballon.plane.transform.localPosition;
			// Vector4 packs (xMin, xMax, zMin, zMax), a 0.3 square around the balloon as
			// checkCollision expects.
			Vector4 ballonArea = new Vector4 (ballonPosition.x - 0.15f, ballonPosition.x + 0.15f, ballonPosition.z - 0.15f, ballonPosition.z + 0.15f);
			if (checkCollision (hit.point, ballonArea)) {
				if (PlayerPrefs.HasKey("Music")){
					if(PlayerPrefs.GetInt("Music")==1){
						pop.Play ();
					}
				}
				// Removed before the color handling, so the tempBallons copy below excludes the
				// clicked balloon.
				Ballons.Remove (ballon);
				Destroy (ballon.plane);
				int value = 0;
				Ballon[] tempBallons = Ballons.ToArray();
				// Color 6 (frost) slows every balloon for 10 seconds.
				if(ballon.color == 6){
					Frost = true;
					FrostTime = new System.TimeSpan(0,0,0,10);
				}
				else if(ballon.color == 7){
					foreach ( Ballon ball in tempBallons){
						ball.plane.renderer.material = mats[curColor];
						ball.color = curColor;
					}
					Rainbow = true;
					RainbowTime = new System.TimeSpan(0,0,0,5);
				}
				else if(ballon.color == 8){
					int rand = UnityEngine.Random.Range(0,3);
					if(rand == 0){
						multiValue+=2;
					}
					else if (rand == 1){
						multiValue+=5;
					}
					else if(rand == 2) {
						multiValue += 10;
					}
					MultiTime = new System.TimeSpan(0,0,0,1);
				}
				else if(ballon.color == 9){
					multiValue = 1;
					MultiTime = new System.TimeSpan(0,0,0,1);
					ScoreTime = new System.TimeSpan(0,0,0,1);
				}
				else if (ballon.color == curColor) { // correct color for once currentColor check
					// The shown value is the multiplier before the increment.
					value = multiValue;
					multiValue++;
					totalBallonsPopped++;
					setupText (value.ToString (), ballonPosition, value > 0);
				} 
				else if(ballon.color >= 10){
					if(ballon.color %10 == curColor){ // check to see if it is its complimentary color
						multiValue++;
						value = multiValue;
						totalBallonsPopped++;
						setupText (value.ToString (), ballonPosition, value > 0);
					}
					else{
						multiValue = 1; 
						setupText (value.ToString (), ballonPosition, value > 0);
					}
					foreach(Ballon ball in tempBallons){
						if(ball.color == ballon.color%10 || ball.color == ballon.color){
							value = 0;
							if( ball.color == curColor || ball.color %10 == curColor){
								multiValue++;
								value = multiValue;
								totalBallonsPopped++;
							}
							else{
								multiValue = 1; 
							}
							setupText (value.ToString (), ball.plane.transform.localPosition, value > 0);
							Ballons.Remove (ball);
							Destroy (ball.plane);
						}
					}
				}
				else {
					// A normal balloon of the wrong color shows -1 in red and resets the
					// multiplier.
					value = -1;
					multiValue = 1;
					setupText (value.ToString (), ballonPosition, value > 0);
				}
				if (maxMultiValue < multiValue) {
					maxMultiValue = multiValue;
				}
				scoreValue = maxMultiValue;
				if(effect){
					Instantiate(Resources.Load("Effect"), ballonPosition, Quaternion.Euler(new Vector3(270,0,0)));
				}
			}
		}
	}


	/// Setsup ScoreText
	void setupText (string text, Vector3 position, bool good)
	{
		GameObject go = new GameObject ();
		TextMesh scoreText = go.AddComponent ("TextMesh") as TextMesh;
		MeshRenderer mesh = go.AddComponent ("MeshRenderer") as MeshRenderer;
		scoreText.text = text;
		scoreText.font = font;
		scoreText.alignment = TextAlignment.Center;
		Vector3 slide = new Vector3(0f,0f,0f);
		// Shifts two-digit values left by 0.1 so they stay centered on the balloon.
		if(multiValue >= 10){
			slide = new Vector3(0.1f,0f,0f);
		}
		scoreText.transform.position = position - slide;
		scoreText.transform.Rotate (new Vector3 (90f, 0f, 0f));
		scoreText.transform.localScale = new Vector3 (0.02f, 0.02f, 0.02f);
		mesh.material = font.material;
		// Bad pops are drawn in colors[4], the red.
		if (!good) {
			mesh.material.color = colors [4];
		}
		// Each text lives 2 seconds; updateScoreText fades it out and removes it.
		texts.Add (new ScoreText (scoreText, new System.TimeSpan (0, 0, 2)));
	}


	// creats raondom ballon
	void createBallon ()
	{
		GameObject go = GameObject.CreatePrimitive (PrimitiveType.Quad);
		go.transform.localScale = new Vector3 (0.03f, 0.03f, 0.03f);
		// Spawns at z -1.2 with x uniform in ±(width/2 - 0.1), keeping a 0.1 margin at each side.
		go.transform.position = new Vector3 (width/2f-0.1f - UnityEngine.Random.value * (width-0.2f), 0f, -1.2f);
		int rand = 0;
		if(Rainbow){  // rainy ballon
			rand = curColor;
		}
		else if(special){ // all colors
			// With special on, 0..7 is drawn; a 6 or 7 (one in four) re-rolls over 6..15, covering
			// power-ups and specials.
			rand = UnityEngine.Random.Range(0,8);
			if(rand>=6){
				rand = UnityEngine.Random.Range(6,16);
			}
		}
		else{ // no powerup balls
			// Otherwise a 6 (one in seven) re-rolls over 6..9, giving only power-ups and no
			// specials.
			rand = UnityEngine.Random.Range(0, 7);
			if(rand == 6){
				rand = UnityEngine.Random.Range(6,10);
			}
		}
		go.renderer.material = mats[rand];
		Ballon ballon = new Ballon (go, rand);
		Ballons.Add (ballon);                                                            
		System.GC.Collect ();
	}
	
	// load all the materials
	void loadMat(){
		// Index order matters: 0..5 match colors and the target draw, 6..9 are the power-ups
		// handled in checkForCollision, and 10..15 are specials whose index%10 gives the base
		// color.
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

		// Pause-menu quads are stacked along z at 0.5, 0 and -0.5 and hidden until the pause state
		// shows them.
		resumeBallon = GameObject.CreatePrimitive (PrimitiveType.Quad);
		resumeBallon.transform.localScale = new Vector3 (0.07f, 0.07f, 0.07f);
		resumeBallon.transform.position = new Vector3 (0f, 0.2f, 0.5f);
		resumeBallon.renderer.material = Resources.Load("Resume")as Material;
		resumeBallon.renderer.enabled = false;
		replayBallon = GameObject.CreatePrimitive (PrimitiveType.Quad);
		replayBallon.transform.localScale = new Vector3 (0.07f, 0.07f, 0.07f);
		replayBallon.transform.position = new Vector3 (0f, 0.2f, 0f);
		replayBallon.renderer.material = Resources.Load("Replay")as Material;
		replayBallon.renderer.enabled = false;
		exitBallon = GameObject.CreatePrimitive (PrimitiveType.Quad);
		exitBallon.transform.localScale = new Vector3 (0.07f, 0.07f, 0.07f);
		exitBallon.transform.position = new Vector3 (0f, 0.2f, -0.5f);
		exitBallon.renderer.material = Resources.Load("noBallon")as Material;
		exitBallon.renderer.enabled = false;
	}
	////////////////////
	// check the exit button
	void checkExitButton(){
		
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			Physics.Raycast (ray, out hit);
			// While paused, the resume, replay and exit quads are each tested with the same 0.3
			// hit square used for balloons.
			if (state == gameState.pause) {
				Vector3 ballonPosition = resumeBallon.transform.localPosition;
				Vector4 ballonArea = new Vector4 (ballonPosition.x - 0.15f, ballonPosition.x + 0.15f, ballonPosition.z - 0.15f, ballonPosition.z + 0.15f);
				if (checkCollision (hit.point, ballonArea)) {
					// Resume restores the state that was interrupted and hides the three quads.
					if (wasNewColor) {
						wasNewColor = false;
						state = gameState.newColor;
					} else {
						state = gameState.running;
					}
					resumeBallon.renderer.enabled = false;
					replayBallon.renderer.enabled = false;
					exitBallon.renderer.enabled = false;
				}
				ballonPosition = replayBallon.transform.localPosition;
				ballonArea = new Vector4 (ballonPosition.x - 0.15f, ballonPosition.x + 0.15f, ballonPosition.z - 0.15f, ballonPosition.z + 0.15f);
				if (checkCollision (hit.point, ballonArea)) {
					// Replay reloads this scene, so every field starts fresh.
					Application.LoadLevel ("PointPlay");
				}
				ballonPosition = exitBallon.transform.localPosition;
				ballonArea = new Vector4 (ballonPosition.x - 0.15f, ballonPosition.x + 0.15f, ballonPosition.z - 0.15f, ballonPosition.z + 0.15f);
				if (checkCollision (hit.point, ballonArea)) {
					Application.LoadLevel ("TitleScreen");
				}
			} else{
				// The exit rect's y range is passed as the z range, since hits are tested in the
				// x–z plane.
				Vector4 exitArea = new Vector4 (exit.xMin, exit.xMax, exit.yMin, exit.yMax);
				if (checkCollision (hit.point, exitArea)) {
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
	// check for collision with a ballon
	bool checkCollision (Vector3 hit, Vector4 plane)
	{
		// Bounds are inclusive: x and y hold the x range, z and w hold the z range, and hit.y is
		// ignored.
		if (plane.x <= hit.x && plane.y >= hit.x && plane.z <= hit.z && plane.w >= hit.z) {
			return true;
		}
		return false;
	}
}
