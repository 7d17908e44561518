/*
 * Builds the high-score screen. At start it reads each of the four modes' saved score lists from
 * PlayerPrefs, selects the top ten of each into score, and creates ten TextMesh rows per mode,
 * leaving only mode 0's rows visible. Update turns taps into mode changes through the Prev and
 * Next hit areas, which hide the current rows, show the new mode's rows and swap the header
 * material named in scoreHeader. state is the shared index into text, score and scoreHeader and
 * stays within 0..3. The Exit area returns to the title scene, and six letter balloons bob back
 * and forth every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DisplayHighScore : MonoBehaviour 
{

	Font font;
	/// <summary>
	/// Index of the mode being shown, 0 to 3; it starts at 0, which matches the rows left visible
	/// in Start.
	/// </summary>
	int state;
	List<string> scoreHeader;
	GameObject plane;
	
	Rect Prev;
	Rect Next;
	/// <summary>
	/// score[mode][row] holds ten sorted values per mode; text[mode][row] holds the TextMesh
	/// objects that display them.
	/// </summary>
	List<List<int>> score;
	List<List<GameObject>> text;
	Rect Exit;

	List<GameObject> ballons = new List<GameObject>();
	/// <summary>
	/// dir is the sign of the next balloon's step. curTime starts at 1, so the first swing lasts
	/// one second and later swings two, which centres the bob on the start position: +0.05 after 1
	/// s, -0.05 after 3 s, +0.05 after 5 s.
	/// </summary>
	int dir = 1;
	float curTime = 1.0f;
	IEnumerator sleep()
	{
		yield return new WaitForSeconds(2.0f);
	}
	void Start ()
	{
		scoreHeader = new List<string>();
		scoreHeader.Add("BawoonBurst");
		scoreHeader.Add("TimeTrial");
		scoreHeader.Add("PointPlay");
		scoreHeader.Add("ComboBreaker");

		GameObject ballon = GameObject.CreatePrimitive(PrimitiveType.Plane);
		ballon.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
		ballon.transform.position = new Vector3(-0.40f ,0, 0.75f);
		ballon.renderer.material = Resources.Load("LetterBallon/Bballon") as Material;
		ballons.Add(ballon);

		ballon = GameObject.CreatePrimitive(PrimitiveType.Plane);
		ballon.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
		ballon.transform.position = new Vector3(-0.24f ,0, 0.75f);
		ballon.renderer.material = Resources.Load("LetterBallon/Aballon") as Material;
		ballons.Add(ballon);

		ballon = GameObject.CreatePrimitive(PrimitiveType.Plane);
		ballon.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
		ballon.transform.position = new Vector3(-0.08f ,0, 0.75f);
		ballon.renderer.material = Resources.Load("LetterBallon/Wballon") as Material;
		ballons.Add(ballon);

		ballon = GameObject.CreatePrimitive(PrimitiveType.Plane);
		ballon.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
		ballon.transform.position = new Vector3(0.08f ,0, 0.75f);
		ballon.renderer.material = Resources.Load("LetterBallon/Oballon1") as Material;
		ballons.Add(ballon);

		ballon = GameObject.CreatePrimitive(PrimitiveType.Plane);
		ballon.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
		ballon.transform.position = new Vector3(0.24f ,0, 0.75f);
		ballon.renderer.material = Resources.Load("LetterBallon/Oballon2") as Material;
		ballons.Add(ballon);

		ballon = GameObject.CreatePrimitive(PrimitiveType.Plane);
		ballon.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
		ballon.transform.position = new Vector3(0.40f ,0, 0.75f);
		ballon.renderer.material = Resources.Load("LetterBallon/Nballon") as Material;
		ballons.Add(ballon);

		font = Resources.Load("JUNEBUG_") as Font;
		font.material.color = new Color(113/255.0f, 3/255.0f,0.0f, 1.0f);

		float SW = Screen.width;
		float SH = Screen.height;
		// scaler is twice the aspect ratio, e.g. 2 × 16/9 ≈ 3.56 on a 1920×1080 screen, and sizes
		// and places everything horizontally.
		float scaler = 2 * (SW / SH);
		float quadSize = 2f;

		// Hit areas are rects in the XZ plane: x and width run along world X, y and height along
		// world Z. Prev spans -0.525·scaler to -0.375·scaler (about -1.87 to -1.33 at 16:9),
		// centred on the arrow placed at -0.45·scaler.
		Prev = new Rect(-scaler * 0.45f - scaler * 0.075f, -0.15f, scaler * 0.15f, quadSize * 0.15f);
		Next = new Rect( scaler * 0.45f - scaler * 0.075f, -0.15f, scaler * 0.15f, quadSize * 0.15f);

		List<int> temp = new List<int>();
		score = new 	List<List<int>>();
		score.Add(new List<int>());
		score.Add(new List<int>());
		score.Add(new List<int>());
		score.Add(new List<int>());

		text = new List<List<GameObject>>();

		GameObject arrow = GameObject.CreatePrimitive(PrimitiveType.Plane);
		arrow.transform.localScale = new Vector3(0.015f, 0.015f, 0.015f);
		arrow.transform.position = new Vector3(-0.45f * scaler, 0, -0.1f);
		arrow.renderer.material = Resources.Load("Prev") as Material;

		arrow = GameObject.CreatePrimitive(PrimitiveType.Plane);
		arrow.transform.localScale = new Vector3(0.015f, 0.015f, 0.015f);
		arrow.transform.position = new Vector3(0.45f * scaler, 0, -0.1f);
		arrow.renderer.material = Resources.Load("Next") as Material;

		plane = GameObject.CreatePrimitive(PrimitiveType.Plane);
		plane.transform.localScale = new Vector3(scaler * 0.065f, 0.18f, 0.02f);
		plane.transform.position = new Vector3(0, 0, 0.33f);
		plane.renderer.material = Resources.Load("BawoonBurst") as Material;

		// Exit covers z from -1.1 to -0.7, around the exit balloon at z -0.9.
		Exit = new Rect( - scaler * 0.45f - scaler * 0.075f, -1.1f, scaler * 0.15f, quadSize * 0.20f);
		GameObject exit = GameObject.CreatePrimitive(PrimitiveType.Plane);
		exit.transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);
		exit.transform.position = new Vector3(-(scaler / 2) +  0.1f, 0, -0.90f);
		exit.renderer.material = Resources.Load("noBallon") as Material;

		//BB
		if(PlayerPrefs.HasKey("BB"))
		{
			// Key "BB" holds the count of stored scores and "BB0" to "BB{count-1}" hold the
			// scores; a missing count key leaves temp empty.
			for(int i = 0; i < PlayerPrefs.GetInt("BB"); ++i)
			{
				temp.Add(PlayerPrefs.GetInt("BB" + i.ToString()));
			}
		}
		// Top-ten selection: each pass finds the largest remaining value, appends it and removes
		// one copy. Once temp runs out, rows are padded with 0. Stored 5, 12, 5 give rows 12, 5,
		// 5, 0, 0 and so on.
		for(int i = 0; i < 10; ++ i)
		{
			if(temp.Count > 0)
			{
				int high = int.MinValue;
				foreach(int value in temp)
				{
					if(high < value)
					{
						high = value;
					}
				}
				score[0].Add(high);
				temp.Remove(high);
			}
			else
			{
				score[0].Add(0);
			}
		}
		//TT
		temp = new List<int>();
		// Same count-and-index layout for "TT"; the other modes repeat the selection with a
		// different starting value for high.
		if(PlayerPrefs.HasKey("TT"))
		{
			for(int i = 0; i < PlayerPrefs.GetInt("TT"); ++i)
			{
				temp.Add(PlayerPrefs.GetInt("TT" + i.ToString()));
			}
		}
		for(int i = 0; i < 10; ++ i)
		{
			if(temp.Count > 0)
			{
				int high = -5000;
				foreach(int value in temp)
				{
					if(high < value)
					{
						high = value;
					}
				}
				score[1].Add(high);
				temp.Remove(high);
			}
			else
			{
				score[1].Add(0);
			}
		}

		//PP
		temp = new List<int>();
		if(PlayerPrefs.HasKey("PP"))
		{
			for(int i = 0; i < PlayerPrefs.GetInt("PP"); ++i)
			{
				temp.Add(PlayerPrefs.GetInt("PP" + i.ToString()));
			}
		}
		for(int i = 0; i < 10; ++ i)
		{
			if(temp.Count > 0)
			{
				int high = -5000;
				foreach(int value in temp)
				{
					if(high < value)
					{
						high = value;
					}
				}
				score[2].Add(high);
				temp.Remove(high);
			}
			else
			{
				score[2].Add(0);
			}
		}

		//CB
		temp = new List<int>();
		if(PlayerPrefs.HasKey("CB"))
		{
			for(int i = 0; i < PlayerPrefs.GetInt("CB"); ++i)
			{
				temp.Add(PlayerPrefs.GetInt("CB" + i.ToString()));
			}
		}
		for(int i = 0; i < 10; ++ i)
		{
			if(temp.Count > 0)
			{
				int high = -500000;
				foreach(int value in temp)
				{
					if(high < value)
					{
						high = value;
					}
				}
				score[3].Add(high);
				temp.Remove(high);
			}
			else
			{
				score[3].Add(0);
			}
		}
		// Each mode gets ten rows stacked down the Z axis: row 0 at z 0.20 and row 9 at 0.20 -
		// 0.99 = -0.79. Rows for modes other than 0 start with their renderer off.
		for(int i = 0; i < 4; ++ i)
		{
			text.Add(new List<GameObject>());
			for(int row = 0; row < 10; ++ row)
			{			
				GameObject Score = new GameObject();
				TextMesh textMesh = Score.AddComponent("TextMesh") as TextMesh;
				MeshRenderer meshRenderer = Score.AddComponent("MeshRenderer") as MeshRenderer;
				textMesh.text = (row + 1).ToString() + ": " + score[i][row];
				textMesh.font = font;
				textMesh.alignment = TextAlignment.Center;
				textMesh.transform.position = new Vector3(-scaler / 3.0f, 0, 0.20f - 0.11f * row);	
				// Rotating 90° about X lays the text flat in the XZ plane, where the hit areas are
				// also measured.
				textMesh.transform.Rotate(new Vector3(90, 0, 0));
				textMesh.transform.localScale = new Vector3(0.016f,0.016f,0.016f);
				if(i != 0)
				{
					meshRenderer.enabled = false;
				}
				// All rows share the font material, whose colour was set once above.
				meshRenderer.material = font.material;
				text[i].Add(Score);
			}
		}
	}
	void Update ()
	{
		if( Input.GetMouseButtonDown(0) )
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit myHit;
			// checkCollision uses only the X and Z of the hit point; its Y is ignored.
			Physics.Raycast(ray, out myHit);
			Debug.LogError(myHit.point);
			Vector4 spot = new Vector4(Prev.xMin, Prev.xMax, Prev.yMin, Prev.yMax);
			Debug.LogError(spot);
			// Prev steps state down and wraps from 0 to 3. The old mode's rows are hidden before
			// state changes, so only one mode's rows are shown at a time.
			if(checkCollision(myHit.point, spot))
			{		
				for(int i = 0; i < 10; ++i)
				{
					text[state][i].renderer.enabled = false;
				}
				state --;

				if(state < 0)
				{
					state = 3;
				}
				for(int i = 0; i < 10; ++i)
				{
					text[state][i].renderer.enabled = true;
				}
				plane.renderer.material = Resources.Load(scoreHeader[state]) as Material;
			}			
			spot = new Vector4(Next.xMin, Next.xMax, Next.yMin, Next.yMax);
			Debug.LogError(spot);
			// Next steps state up and wraps from 3 to 0.
			if(checkCollision(myHit.point, spot))
			{
				for(int i = 0; i < 10; ++i)
				{
					text[state][i].renderer.enabled = false;
				}
				state ++;
				if(state > 3)
				{
					state = 0;
				}
				for(int i = 0; i < 10; ++i)
				{
					text[state][i].renderer.enabled = true;
				}
				plane.renderer.material = Resources.Load(scoreHeader[state]) as Material;
			}
			spot = new Vector4(Exit.xMin, Exit.xMax, Exit.yMin, Exit.yMax);
			if(checkCollision(myHit.point, spot))
			{
				Application.LoadLevel("TitleScreen");
			}
		}
		// dir flips after every balloon, so neighbours move in opposite directions. With six
		// balloons it flips an even number of times and ends the loop with its starting sign.
		for(int i = 0; i < ballons.Count; ++ i)
		{
			Vector3 newPos = new Vector3(0, 0, 0.05f * Time.deltaTime);
			newPos *= dir;
			ballons[i].transform.localPosition += newPos;
			dir *= -1;
		}
		curTime += Time.deltaTime;
		// Every two seconds the sign flips once more, reversing every balloon.
		if(curTime > 2.0f)
		{
			curTime = 0.0f;
			dir *= -1;
		}
	}
	/// <summary>
	/// plane packs a box as (xMin, xMax, zMin, zMax); points on an edge count as hits.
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
