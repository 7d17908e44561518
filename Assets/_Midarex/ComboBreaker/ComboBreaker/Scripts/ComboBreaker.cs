/*
 * Runs one round of a balloon-popping game: Start reads PlayerPrefs options, builds the HUD text
 * meshes, the power-up overlay planes, the balloon materials and hidden pause spheres. Update then
 * drives a three-state machine. In newColor, a large sphere in a randomly chosen target color
 * crosses the screen and then hands over to running. In running, balloons spawn on a countdown,
 * drift upward while swaying, and each click is tested against a square around every balloon on
 * the x–z plane. Score, multiplier and strike count are shared by checkForCollision, setupText and
 * updateGUI, and a third strike writes results to PlayerPrefs and loads the score scene. Balloon
 * color indices are 0–5 plain, 6–9 power-ups, and 10–15 special versions of plain color c stored
 * as c+10.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ComboBreaker : MonoBehaviour
{
    /// <summary>
    /// Must be set before Start runs, because Start replaces its material when the Background
    /// preference is 1, 2 or 3; any other value keeps the scene's material.
    /// </summary>
    public GameObject plane; //background
    private Font font;
    private AudioClip popSound;
    private AudioSource pop;

    private Rect exitBal;
    private Rect resumeBal;
    private Rect replayBal;

    private TextMesh curTime; //Text for Time at top middle
    private TextMesh curScore; //Text for current Score   at top left 
    private TextMesh curMulti; //Text for current Multiplyer at the top right

    //Text Values
    private string time = string.Empty;
    /// <summary>
    /// Rebuilt from scoreValue by updateGUI on every running frame, so writing this string directly
    /// has no lasting effect.
    /// </summary>
    private string score = "0";
    /// <summary>
    /// Shown as-is by setupGUI until the first updateGUI; after that it holds only the number and
    /// "X" is appended when displayed.
    /// </summary>
    private string multi = "1X";

    //TimeSpan varaibles to simulate time
    private System.TimeSpan timevalue; //Time to be displayed 
    /// <summary>
    /// The first balloon appears after 500 ms. After each spawn it resets to max(100, 400 - 5 *
    /// multiplier) ms, so spawning speeds up as the multiplier grows.
    /// </summary>
    private System.TimeSpan countDown = new System.TimeSpan(0, 0, 0, 0, 500); // countdown to make a new ballon
    /// <summary>
    /// Matches timevalue's starting value, so the first recolor happens once timevalue has fallen
    /// 20 seconds below it.
    /// </summary>
    private System.TimeSpan lastNewBallon = new System.TimeSpan(0, 2, 0); // time of the last color change
    /// <summary>
    /// Raised by every wrong pop and by a color 9 balloon. Update ends the round when it exceeds 2,
    /// which means on the third strike.
    /// </summary>
    private int comboValue;//number of wrong ballons popped
    private int scoreValue;//value displayed in text mesh
    private int multiValue = 1;//value displayed in text mesh

    //Collition detection
    private float xSize; //Screen width
    private float ySize;  //Screen Height
    /// <summary>
    /// Equals 2 * aspect ratio, for example 2 * 1920 / 1080 ≈ 3.56. It sizes the spawn range, the
    /// overlays, the HUD positions and the exit rect.
    /// </summary>
    private float width; // For Bounding plane
    private float height; // For Bounding plane
    /// <summary>
    /// Interpreted as an x–z area: x runs from width/2 - 0.2 to width/2 and z from -1 to -0.8,
    /// because checkExitButton reads yMin/yMax as z bounds.
    /// </summary>
    private Rect exit ; // button to pause the game

    /// <summary>
    /// Counts only correctly colored pops, including matching specials and chain pops. The total is
    /// added to the "TotalBal" preference when the round ends.
    /// </summary>
    private int totalBallonsPopped; //Holds number of ballons popped this game

    /// <summary>
    /// Index 0–5 into both mats and colors. It is chosen when the big balloon spawns in newColor.
    /// </summary>
    private int curColor;//current color of ballon that has too be popped ScoreCounter
    /// <summary>
    /// Set when a pause starts during newColor, so that resume returns to newColor instead of
    /// running.
    /// </summary>
    private bool wasNewColor;
    /// <summary>
    /// Null means the next newColor frame must create the announcement sphere. It is reset to null
    /// when the sphere leaves, which hands over to running.
    /// </summary>
    private GameObject bigBallon;

    //Power up booleans and Timespans
    private bool Rainbow; //if true all new ballons have the current color until Timespan reaches 0
    /// <summary>
    /// Five seconds on pickup. The rainbow overlay's alpha is the remaining seconds divided by 5,
    /// so it fades from opaque to clear.
    /// </summary>
    private System.TimeSpan RainbowTime; 
    private bool Frost; //if true ballon travel half its speed until Timespan reaches 0
    /// <summary>
    /// Ten seconds on pickup. The frost overlay's alpha is the remaining seconds divided by 10.
    /// </summary>
    private System.TimeSpan FrostTime;
    /// <summary>
    /// One second after a multiplier change from colors 8 or 9. While it is positive, the
    /// multiplier text's alpha is 1 minus the remaining seconds, so with 0.25 s left the alpha is
    /// 0.75: the text fades back in.
    /// </summary>
    private System.TimeSpan MultiTime;
    /// <summary>
    /// Like MultiTime, but it drives the score text's alpha and is set only by color 9.
    /// </summary>
    private System.TimeSpan ScoreTime;

    //List that stores all Ballons and Text 
    private List<Ballon> Ballons = new List<Ballon>();
    /// <summary>
    /// Floating popups. Each lasts two seconds and is removed from this list by updateScoreText.
    /// </summary>
    private List<ScoreText> texts = new List<ScoreText>();

    //PauseMenu
    private GameObject resumeBallon;
    /// <summary>
    /// The three pause-menu spheres stay hidden until a pause. checkExitButton tests clicks against
    /// their positions.
    /// </summary>
    private GameObject replayBallon;
    private GameObject exitBallon;

    //Check if ballon pops effect is on
    private bool effect;
    /// <summary>
    /// newColor is the initial state, so every round begins with a color announcement before any
    /// balloons spawn.
    /// </summary>
    private enum gameState// For pausing game and switching color
    {
        running, 
        newColor,
        pause,
    }

    //if true spacial ballons can spwawn
    private bool special;

    //States for game
    private gameState state = gameState.newColor;

    //Var for Power ups
    private GameObject rainbow;
    /// <summary>
    /// Full-screen overlay planes created transparent in Start; their alpha follows the remaining
    /// frost or rainbow time.
    /// </summary>
    private GameObject frost;


    //Gameobjects for Text Renderer
    private MeshRenderer timeRend;
    /// <summary>
    /// Start sets each renderer's material to the font's, and Update tints these two in the target
    /// color and animates their alpha.
    /// </summary>
    private MeshRenderer scoreRend;
    private MeshRenderer multiRend;
    //Array of Material(svaes memory by preloading materials)
    private Material[] mats = new Material[16];

    //array of colors for multiplyer effect
    private Color[] colors;

    /// <summary>
    /// Creates the three HUD text meshes lying flat (rotated 90° about x) at y = 0.2, z = 0.98 near
    /// the top edge. It reads font and width, so Start must assign both before calling it.
    /// </summary>
    private void setupGUI()
    {
        //Time
        GameObject go = new GameObject();
        curTime = go.AddComponent("TextMesh") as TextMesh;
        timeRend = go.AddComponent("MeshRenderer") as MeshRenderer;

        curTime.text = time;
        curTime.font = font;
        curTime.alignment = TextAlignment.Center;
        curTime.transform.position = new Vector3(-0.15f, 0.2f, 0.98f);
        curTime.transform.Rotate(new Vector3(90, 0, 0));
        curTime.transform.localScale = new Vector3(0.015f, 0.015f, 0.015f);
        // Reading renderer.material gives this renderer its own material instance, so later
        // tinting affects only this text and not the font's shared material.
        timeRend.material = font.material;
        timeRend.material.color = new Color(255, 0, 0, 255);

        //Score
        go = new GameObject();
        curScore = go.AddComponent("TextMesh") as TextMesh;
        scoreRend = go.AddComponent("MeshRenderer") as MeshRenderer;
        curScore.text = score;
        curScore.font = font;
        curScore.alignment = TextAlignment.Left;
        // Anchored to the left edge with a 0.05 margin. The multiplier text mirrors it at the
        // right edge with 0.25, because it is right-aligned and wider.
        curScore.transform.position = new Vector3(-width/2 + 0.05f, 0.2f, 0.98f);
        curScore.transform.Rotate(new Vector3(90, 0, 0));
        curScore.transform.localScale = new Vector3(0.015f, 0.015f, 0.015f);
        scoreRend.material = font.material;

        //Multi
        go = new GameObject();
        curMulti = go.AddComponent("TextMesh") as TextMesh;
        multiRend = go.AddComponent("MeshRenderer") as MeshRenderer;
        curMulti.text = multi;
        curMulti.font = font;
        curMulti.alignment = TextAlignment.Right;
        curMulti.transform.position = new Vector3(width/2 - 0.25f, 0.2f, 0.98f);
        curMulti.transform.Rotate(new Vector3(90, 0, 0));
        curMulti.transform.localScale = new Vector3(0.015f, 0.015f, 0.015f);
        multiRend.material = font.material;
    }

    /// <summary>
    /// Called once per running frame. It only converts the current numbers into the three displayed
    /// strings.
    /// </summary>
    private void updateGUI()
    {
        score = scoreValue.ToString();
        multi = multiValue.ToString();
        // time starts empty and gains one "X" per strike, so the top-middle text shows the strikes
        // collected.
        curTime.text = time;
        curScore.text = score;
        curMulti.text = multi + "X";
    }
    /// <summary>
    /// Order matters: font and width must exist before setupGUI and the overlays, and loadMat must
    /// fill mats and create the pause spheres before the first Update uses them.
    /// </summary>
    void Start()
    {
        popSound = Resources.Load("pop") as AudioClip;
        pop = gameObject.AddComponent("AudioSource") as AudioSource;
        pop.clip = popSound;
        pop.rolloffMode = AudioRolloffMode.Linear;
        pop.loop = false;
        // Values other than 1, 2 or 3 leave the scene's background material unchanged.
        if (PlayerPrefs.HasKey("Background"))
        {
            int back = PlayerPrefs.GetInt("Background");
            if (back == 1)
            {
                plane.renderer.material = Instantiate(Resources.Load("BackGround1")) as Material;    
            }
            if (back == 2)
            {
                plane.renderer.material = Instantiate(Resources.Load("BackNight")) as Material;
            }
            if (back == 3)
            {
                plane.renderer.material = Instantiate(Resources.Load("BackSun")) as Material;
            }
        }

        // Indices line up with mats 0–5, so colors[curColor] tints the HUD in the target color;
        // colors[4] also colors negative popups.
        colors = new Color[6];
        colors[0] = new Color(0.23921569f, 0.35686275f, 0.9607843f, 1f);
        colors[1] = new Color(0.050980393f, 0.6431373f, 0f, 1f);
        colors[2] = new Color(0.99215686f, 0.5568628f, 0.24705882f, 1f);
        colors[3] = new Color(0.65882355f, 0.3137255f, 0.9647059f, 1f);
        colors[4] = new Color(1f, 0.28235295f, 0.23921569f, 1f);
        colors[5] = new Color(0.98039216f, 0.8235294f, 0.27058825f, 1f);

        // Fireworks enables the pop particle effect in checkForCollision. Special lets
        // createBallon spawn colors 10–15.
        if (PlayerPrefs.HasKey("Fireworks") && PlayerPrefs.GetInt("Fireworks") == 1)
        {
            effect = true;
        }
        if (PlayerPrefs.HasKey("Special") && PlayerPrefs.GetInt("Special") == 1)
        {
            special = true;
        }

        font = Resources.Load("JUNEBUG_") as Font;
        timevalue = new System.TimeSpan(0, 2, 0);

        //Setting up collition detection
        xSize = Screen.width;
        ySize = Screen.height;
        // The view spans height 2 in world units, so the width scales with the aspect ratio.
        width = 2 * (xSize / ySize);
        height = 2f;
        //setting up power up planes
        rainbow = GameObject.CreatePrimitive(PrimitiveType.Plane);
        frost = GameObject.CreatePrimitive(PrimitiveType.Plane);
        rainbow.renderer.material = Instantiate(Resources.Load("Rainbow")) as Material;
        rainbow.transform.localPosition = new Vector3(0, -1, 0);
        rainbow.transform.localEulerAngles = new Vector3(0, 0, 0);
        // Unity's Plane primitive is 10 units across, so a scale of width/10 by height/10 covers
        // the whole view. The plane sits at y = -1, below the balloons at y = 0.
        rainbow.transform.localScale =  new Vector3(width/10f, 1, height/10f);
        Color color = rainbow.renderer.material.color;
        color.a = 0;
        rainbow.renderer.material.color = color;

        frost.renderer.material = Instantiate(Resources.Load("Frost")) as Material;
        frost.transform.localPosition = new Vector3(0, -1, 0);
        frost.transform.localEulerAngles = new Vector3(0, 0, 0);
        frost.transform.localScale = new Vector3(width / 10f, 1, height / 10f);
        color = frost.renderer.material.color;
        color.a = 0;
        frost.renderer.material.color = color;

        // A 0.2 × 0.2 click area in the bottom-right corner that opens the pause menu.
        exit = new Rect(width/2- 0.2f, -1f, 0.2f, 0.2f);

        setupGUI();
        loadMat();
    }

    /// <summary>
    /// checkExitButton runs first in every state, so pausing and the pause menu work in all states.
    /// A paused frame runs neither branch below, so no timers or balloons advance.
    /// </summary>
    void Update()
    {
        checkExitButton();
		//if game is running run normaly
		if(state == gameState.running)
		{
			timevalue -= System.TimeSpan.FromSeconds(Time.deltaTime);
			// The results are saved and the scene change is requested within the same frame that
			// the third strike is detected.
			if (comboValue > 2)// if player pops three wrong ballons end game and save score
			{
                Debug.LogError(scoreValue);
                // Scores are kept as a list: "PP" holds the count n and each score is stored under
                // "PP" followed by its index. For example, after two rounds "PP" is 2; this round
                // raises it to 3 and writes "PP2".
                if (!PlayerPrefs.HasKey("PP"))
                {
                    PlayerPrefs.SetInt("PP", 1);
                    PlayerPrefs.SetInt("PP0", scoreValue);
                }
                else
                {
                    int numPP = PlayerPrefs.GetInt("PP");
                    numPP++;
                    PlayerPrefs.DeleteKey("PP");
                    PlayerPrefs.SetInt("PP", numPP);
                    Debug.LogError(numPP);
                    Debug.LogError(scoreValue);
                    PlayerPrefs.SetInt("PP" + (numPP - 1).ToString(), scoreValue);
                }
                //Set Total number of ballons popped
                if (!PlayerPrefs.HasKey("TotalBal"))
                {
                    PlayerPrefs.SetInt("TotalBal", totalBallonsPopped);
                }
                else
                {
                    // Accumulates across rounds by adding this round's correct pops to the stored
                    // total.
                    int totalBal = PlayerPrefs.GetInt("TotalBal") + totalBallonsPopped;
                    PlayerPrefs.DeleteKey("TotalBal");
                    PlayerPrefs.SetInt("TotalBal", totalBal);
                }
                // Load Score Screen
                PlayerPrefs.DeleteKey("MR");
                // "MR" is overwritten with the value "PP" just before the score scene loads.
                PlayerPrefs.SetString("MR", "PP");
                Application.LoadLevel("ScoreScreen");
			}
			// The loop iterates over a copy because updateBallon and checkForCollision remove
			// balloons from Ballons, and changing a List during foreach would throw.
			Ballon[] toUpdate = Ballons.ToArray();
			foreach (Ballon ballon in toUpdate)// checks each ballon and makes it fly
			{
				updateBallon(ballon);
                checkForCollision(ballon);
			}
			
			
			// Copied for the same reason, since updateScoreText removes expired texts.
			ScoreText[] tmpTexts = texts.ToArray();
            foreach (ScoreText scoreText in tmpTexts) // updates ScoreTexts
			{
				updateScoreText(scoreText);
			}
            updateGUI();

			// countDown is always set to 500 ms or less, so its Milliseconds component tracks the
			// whole remaining time.
			if (countDown.Milliseconds <= 0)//everty so many timespan create new ballon
			{
				createBallon();
				// For example, with a multiplier of 20 the next spawn is in 300 ms; from a
				// multiplier of 60 up it stays at the 100 ms floor.
				countDown = new System.TimeSpan(0,0, 0, 0, Mathf.Max(100, 400 - (multiValue* 5)));
			}
			else 
			{
				countDown -= System.TimeSpan.FromSeconds(Time.deltaTime);
			}

            // For example, with lastNewBallon at 2:00 and timevalue at 1:40 the gap is 20 s, so
            // the state switches and 1:40 becomes the new reference.
            if (lastNewBallon.TotalSeconds - timevalue.TotalSeconds >= 20)
            {
                state = gameState.newColor;
                lastNewBallon = timevalue;
            }

			
            // Frost stays on until its timer reaches zero, and the overlay fades as the timer
            // falls.
            if (FrostTime.TotalMilliseconds <= 0)
            {
                Frost = false;
            }
            else
            {
                FrostTime -= System.TimeSpan.FromSeconds(Time.deltaTime);
                Color color = frost.renderer.material.color;
                color.a = ((float)FrostTime.TotalSeconds)/10;
                frost.renderer.material.color = color;
            }
			
			
			if (RainbowTime.TotalMilliseconds <= 0)
			{
                Rainbow = false;
			}
			else 
			{
				RainbowTime -= System.TimeSpan.FromSeconds(Time.deltaTime);
                Color color = rainbow.renderer.material.color;
                color.a = (float)RainbowTime.TotalSeconds/5;
                rainbow.renderer.material.color = color;
			}
			

			// MultiTime and ScoreTime only animate alpha. Once they reach zero the alpha keeps its
			// last value, which is close to 1.
			if (MultiTime.TotalMilliseconds > 0) {
				MultiTime -= System.TimeSpan.FromSeconds (Time.deltaTime);
				Color color = multiRend.material.color;
				color.a = 1.0f - ((float)MultiTime.TotalSeconds) / 1f;
				multiRend.material.color = color;
			}

			if (ScoreTime.TotalMilliseconds > 0) {
				ScoreTime -= System.TimeSpan.FromSeconds (Time.deltaTime);
				Color color = scoreRend.material.color;
				color.a = 1.0f - ((float)ScoreTime.TotalSeconds) / 1f;
				scoreRend.material.color = color;
			}

        }
        else if (state == gameState.newColor)// If game is in NewColor state spawn lerpping ballon with newColor 
        {
            // The first newColor frame creates the sphere at z = -1.5, picks the new target color
            // and tints the HUD. Later frames move it +z at 1 unit per second until it passes z =
            // 1.2, about 2.7 seconds, then switch to running.
            if (bigBallon == null)
            {
                bigBallon = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                bigBallon.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                bigBallon.transform.position = new Vector3(0, 0.1f, -1.5f);
                curColor = UnityEngine.Random.Range(0, 6);
                // The material is copied, so the announcement sphere never modifies the shared
                // balloon material.
                bigBallon.renderer.material  = Instantiate(mats[curColor]) as Material;
                scoreRend.material.color = colors[curColor];
                multiRend.material.color = colors[curColor];
            }
            else
            {
                bigBallon.transform.Translate(new Vector3(0, 0, 1f) * Time.deltaTime, Space.Self);
                if (bigBallon.transform.localPosition.z > 1.2f)
                {
                    Destroy(bigBallon);
                    bigBallon = null;
                    state = gameState.running;
                }
            }
        }
    }

    /// <summary>
    /// Drifts the popup 0.5 units per second up the screen. The alpha formula reduces to the
    /// remaining age in seconds divided by 2, so with 1.5 s left the alpha is 0.75. The popup is
    /// destroyed and removed once its age runs out.
    /// </summary>
    private void updateScoreText(ScoreText scoreText)
    {
		scoreText.mesh.transform.Translate(new Vector3(0, 0, 0.5f) * Time.deltaTime, Space.Self);
		Color color = scoreText.mesh.renderer.material.color;
        color.a = (float)(1 - ((2 - scoreText.age.TotalMilliseconds / 1000) / 2));
		scoreText.mesh.renderer.material.color = color;

		scoreText.age -= System.TimeSpan.FromSeconds (Time.deltaTime);
		if (scoreText.age.TotalMilliseconds <= 0)
		{
			
			Destroy(scoreText.mesh.gameObject);
			texts.Remove(scoreText);

		}
    }
    /// <summary>
    /// Moves a balloon along its own forward axis at (0.05 + 0.001 * multiplier) * speed units per
    /// second, halved under frost. For example, a multiplier of 10 gives 0.06 * speed. Because
    /// movement is in local space, the yaw sway steers the balloon sideways.
    /// </summary>
    private void updateBallon(Ballon ballon)
    {
        if (Frost)
        {
            ballon.plane.transform.Translate(new Vector3(0, 0, ((0.05f+ 0.001f *multiValue) / 2) * ballon.speed) * Time.deltaTime, Space.Self);	
        }
        else
        {
            ballon.plane.transform.Translate(new Vector3(0, 0, (0.05f + 0.001f * multiValue) * ballon.speed) * Time.deltaTime, Space.Self);
        }
        // Random yaw between 0 and 360 degrees, scaled by 0.25 * deltaTime, so a balloon turns by
        // at most 90 degrees per second in the direction set by dir.
        Vector3 rot = UnityEngine.Random.rotation.eulerAngles * Time.deltaTime * 0.25f;
        ballon.plane.transform.Rotate(new Vector3(0 , rot.y * ballon.dir, 0));
        // eulerAngles.y is in 0–360, so 335 means -25. The yaw is clamped to ±25 degrees and dir
        // flips, so the sway turns back.
        if (ballon.plane.transform.rotation.eulerAngles.y > 25 && ballon.plane.transform.rotation.eulerAngles.y < 180)
        {	
            ballon.plane.transform.rotation = Quaternion.Euler(0, 25, 0);
            ballon.dir *= -1;
        }
        else if (ballon.plane.transform.rotation.eulerAngles.y < 335 && ballon.plane.transform.rotation.eulerAngles.y > 180)
        {
            ballon.plane.transform.rotation = Quaternion.Euler(0, 335, 0);
            ballon.dir *= -1;
        }

        // A balloon that leaves the top at z > 1.2 is removed without any score or strike.
        if (ballon.plane.transform.localPosition.z > 1.2f)
        {
            Ballons.Remove(ballon);
            Destroy(ballon.plane);
        }
    }

    /// <summary>
    /// Tests this frame's click against a 0.3 × 0.3 square centred on the balloon in x and z; for
    /// example, a balloon at x = 0.5 accepts x from 0.35 to 0.65. Contains skips balloons already
    /// removed this frame by a special-balloon chain.
    /// </summary>
    private void checkForCollision(Ballon ballon)
    {
        if (Input.GetMouseButtonDown(0) && Ballons.Contains(ballon))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Physics.Raycast(ray, out hit);
            Vector3 pos = ballon.plane.transform.localPosition;
            Vector4 area = new Vector4(pos.x - (0.3f / 2f), pos.x + (0.3f / 2f), pos.z - (0.3f / 2f), pos.z + (0.3f / 2f));
            if (checkCollision(hit.point, area))
            {
                if (PlayerPrefs.HasKey("Music") && PlayerPrefs.GetInt("Music") == 1)
                {
                    pop.Play();
                }
                // The balloon is removed before the copy below is taken, so chain loops never see
                // the clicked balloon.
                Ballons.Remove(ballon);
                Destroy(ballon.plane);
                int value = 0;
                Ballon[] toUpdate = Ballons.ToArray();
                // Power-ups are checked before the target color. Since curColor is 0–5 and
                // specials are 10–15, each pop falls into exactly one branch.
                if (ballon.color == 6)
                {
                    Frost = true;
                    FrostTime = new System.TimeSpan(0,0,0,10);
                }
                else if (ballon.color == 7)
                {
                    // Every balloon currently on screen becomes the target color. createBallon
                    // then spawns only the target color for five seconds.
                    foreach (Ballon ball in toUpdate)
                    {
                        ball.plane.renderer.material = mats[curColor];
                        ball.color = curColor;
                    }
                    Rainbow = true;
                    RainbowTime = new System.TimeSpan(0, 0, 0, 5);
                }
                else if (ballon.color == 8)
                {
                    // Range with integer bounds excludes the maximum, so this picks 0, 1 or 2,
                    // each adding 2, 5 or 10 to the multiplier.
                    int mult = UnityEngine.Random.Range(0, 3);
                    if (mult == 0)
                    {
                        multiValue += 2;
                    }
                    if (mult == 1)
                    {
                        multiValue += 5;
                    }
                    if (mult == 2)
                    {
                        multiValue += 10;
                    }
                    MultiTime = new System.TimeSpan(0, 0, 0, 1);
                }
                else if (ballon.color == 9)
                {
                    // Color 9 cashes in the current multiplier as points, but also resets the
                    // multiplier and counts a strike.
                    scoreValue += multiValue;
                    multiValue = 1;
                    comboValue++;
                    time += "X";
                    MultiTime = new System.TimeSpan(0, 0, 0, 1);
                    ScoreTime = new System.TimeSpan(0, 0, 0, 1);
                }
                else if (ballon.color == curColor)//if Ballon is the current color
                {
                    // Points use the multiplier before it is raised. For example, a multiplier of
                    // 12 gives 12 / 5 + 1 = 3 points, and the multiplier becomes 13.
                    value = multiValue / 5 + 1;
                    scoreValue += value;
                    multiValue += 1;
                    totalBallonsPopped++;
                    setupText(value.ToString(), pos, value > 0);
                }
                else if (ballon.color >= 10)//if Ballon is special
                {
                    if (ballon.color - 10 == curColor)
                    {
                        // A matching special raises the multiplier before scoring, unlike a plain
                        // match.
                        multiValue += 1;
                        value = multiValue / 5 + 1;
                        scoreValue += value;
                        totalBallonsPopped++;
                        setupText(value.ToString(), pos, value > 0);
                    }
                    else
                    {
                        value = -1;
                        scoreValue -= 1;
                        multiValue = 1;
                        comboValue++;
                        time += "X";
                        setupText(value.ToString(), pos, value > 0);
                    }
                    // Pops every other balloon whose base color matches the special, whether plain
                    // or special. Each is scored separately, and each wrong one adds a strike, so
                    // one wrong special can reach three strikes.
                    foreach (Ballon ball in toUpdate)
                    {
                    
                        if (ball.color == ballon.color - 10 || ball.color == ballon.color)
                        {
                            value = 0;
                            if (ball.color == curColor || ball.color - 10 == curColor)
                            {
                                multiValue += 1;
                                value = multiValue / 5 + 1;
                                scoreValue += value;
                                totalBallonsPopped++;
                            }
                            else
                            {
                                value = -1;
                                scoreValue -=  1;
                                multiValue = 1;
                                comboValue++;
                                time += "X";
                            }
                            setupText(value.ToString(), ball.plane.transform.localPosition, value > 0);
                            Ballons.Remove(ball);
                            Destroy(ball.plane);
                        }
                    }
                }
                else// if ball is wrong color 
                {
                    value = -1;
                    scoreValue -= 1;
                    multiValue = 1;
                    comboValue++;
                    time += "X";
                    setupText(value.ToString(), pos, value > 0);
                }
                // The effect spawns at the clicked balloon's position for every pop branch,
                // power-ups included.
                if (effect)
                {
                    Instantiate(Resources.Load("Effect"), pos, Quaternion.Euler(270f, 0, 0));
                }
            }
        }
    }
    /// <summary>
    /// Creates a floating popup at the given position that lasts two seconds. When the multiplier
    /// is 10 or more, the text is shifted 0.1 toward -x. Negative popups are tinted with colors[4];
    /// positive ones keep the font material's color.
    /// </summary>
    private void setupText(string text, Vector3 position, bool good)
    {
        GameObject go = new GameObject();
        
        TextMesh tm = go.AddComponent("TextMesh") as TextMesh;
        MeshRenderer rend = go.AddComponent("MeshRenderer") as MeshRenderer;

        tm.text = text;
        tm.font = font;
        tm.alignment = TextAlignment.Center;
        Vector3 trans = new Vector3(0, 0, 0);
        if (multiValue >= 10)
        {
            trans = new Vector3(0.1f, 0, 0);
        }
        tm.transform.position = position - trans;
        tm.transform.Rotate(new Vector3(90, 0, 0));
        tm.transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);
        rend.material = font.material;// used to set Color at runtime
        if (!good)
        {
            rend.material.color = colors[4];
        }

        ScoreText scoreText = new ScoreText(tm, new System.TimeSpan(0,0,2));
        texts.Add(scoreText);
    }

    /// <summary>
    /// Spawns a balloon at the bottom (z = -1.2) at a random x within 0.1 of either side edge and
    /// registers it in Ballons for updating and hit tests.
    /// </summary>
    private void createBallon()
    {
        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        go.transform.localScale = new Vector3 (0.03f,0.03f,0.03f);
        go.transform.position = new Vector3(width / 2-0.1f - UnityEngine.Random.value * (width - 0.2f), 0, -1.2f);

        int random = 0;
		if (Rainbow) {
			random = curColor;
		} else if (special) {
			random = UnityEngine.Random.Range (0, 8);
            if (random >= 6)
            {
                random = UnityEngine.Random.Range(6, 16);
            }
		} else {
			// Without special, a 6 (1 in 7) rerolls to one of the power-ups 6–9, so specials 10–15
			// never appear.
			random = UnityEngine.Random.Range (0, 7);
            if (random == 6)
            {
                random = UnityEngine.Random.Range(6, 10);
            }
		}
        go.renderer.material = mats[random];
        
        Ballon ball = new Ballon(go, random);
        Ballons.Add(ball);
        GC.Collect();
    }

    /// <summary>
    /// The material indices set the meaning of balloon colors across the class. The pause spheres
    /// are stacked at z = 0.5, 0 and -0.5 for resume, replay and exit, with rendering off until a
    /// pause.
    /// </summary>
    private void loadMat()
    {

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
        //setup Pause Menu stuf here
        resumeBallon = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        resumeBallon.transform.localScale = new Vector3(0.07f,0.07f,0.07f);
        resumeBallon.transform.position = new Vector3(0f, 0.2f, 0.5f);
        resumeBallon.renderer.material = Resources.Load("Resume") as Material;
        resumeBallon.renderer.enabled = false;

        replayBallon = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        replayBallon.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
        replayBallon.transform.position = new Vector3(0f, 0.2f, 0f);
        replayBallon.renderer.material = Resources.Load("Replay") as Material;
        replayBallon.renderer.enabled = false;

        exitBallon = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        exitBallon.transform.localScale = new Vector3(0.07f, 0.07f, 0.07f);
        exitBallon.transform.position = new Vector3(0f, 0.2f, -0.5f);
        exitBallon.renderer.material = Resources.Load("noBallon") as Material;
        exitBallon.renderer.enabled = false;
    }
    /// <summary>
    /// Handles clicks for both pausing and the pause menu. While paused, only the three sphere
    /// areas react; otherwise only the exit rect does, and it pauses from either running or
    /// newColor.
    /// </summary>
    private void checkExitButton()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Physics.Raycast(ray, out hit);
            if(state == gameState.pause)
            {
                Vector3 pos = resumeBallon.transform.localPosition;
                Vector4 area = new Vector4(pos.x - (0.3f / 2f), pos.x + (0.3f / 2f), pos.z - (0.3f / 2f), pos.z + (0.3f / 2f));
                if (checkCollision(hit.point, area))
                {
                    // Returns to the state the pause interrupted, using the flag recorded when the
                    // pause began.
                    if (wasNewColor)
                    {
                        wasNewColor = false;
                        state = gameState.newColor;
                    }
                    else
                    {
                        state = gameState.running;
                    }
                    resumeBallon.renderer.enabled = false;
                    replayBallon.renderer.enabled = false;
                    exitBallon.renderer.enabled = false;
                }
                 pos = replayBallon.transform.localPosition;
                 area = new Vector4(pos.x - (0.3f / 2f), pos.x + (0.3f / 2f), pos.z - (0.3f / 2f), pos.z + (0.3f / 2f));
                if (checkCollision(hit.point, area))
                {
                    // Reloading the scene restarts the round from Start with fresh state.
                    Application.LoadLevel("ComboBreaker");
                }
                pos = exitBallon.transform.localPosition;
                area = new Vector4(pos.x - (0.3f / 2f), pos.x + (0.3f / 2f), pos.z - (0.3f / 2f), pos.z + (0.3f / 2f));
                if (checkCollision(hit.point, area))
                {
                    Application.LoadLevel("TitleScreen");
                }
            }
            else
            {
                Vector4 area = new Vector4(exit.xMin, exit.xMax, exit.yMin, exit.yMax);
                if (checkCollision(hit.point, area))
                {
                    if(state == gameState.newColor)
                    {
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
    /// The Vector4 packs the bounds as (xMin, xMax, zMin, zMax). Both ends are inclusive, and the
    /// hit's y is ignored.
    /// </summary>
    private bool checkCollision(Vector3 hit, Vector4 plane)
    {
        if (plane.x <= hit.x && plane.y >= hit.x && plane.z <= hit.z && plane.w >= hit.z)
        {
            return true;
        }
        return false;
    }

}
