/*
 * Builds an unlocks screen. Start spawns six letter balloons, a fireworks toggle cube, a text mesh
 * describing fireworks, a text mesh showing the saved point total and an exit area, and it resets
 * the Background and Special prefs. Each left click in Update casts a ray from the mouse and tests
 * the hit point against the exit area and a box around the fireworks cube. A hit on the exit area
 * loads TitleScreen, and a hit on the cube flips the saved Fireworks flag between 0 and 1. Update
 * also bobs the balloons along z, and it relies on Exit, UnlockF and bal being set in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class Unlocks : MonoBehaviour
{
    Font font;
    /// <summary>
    /// Sign of the balloon motion. It flips after each balloon, so neighbours move in opposite
    /// directions, and with six balloons it is back to its starting value after the loop.
    /// </summary>
    int dir = 1;
    /// <summary>
    /// Starts at 1, not 0, so the first reversal comes after one second and the first swing is half
    /// as long as the later two-second swings.
    /// </summary>
    float curTime = 1;
    List<GameObject> ballons = new List<GameObject>();
    
    /// <summary>
    /// Kept in world x/z units. Its y fields are compared against hit.z.
    /// </summary>
    Rect Exit;

    GameObject UnlockF;
    GameObject UnlockN;
    GameObject UnlockB;
    GameObject UnlockS;

    GameObject Upgrade;

    /// <summary>
    /// Copy of TotalBal read once in Start. It is not reread when clicks are handled.
    /// </summary>
    int bal;

    // Use this for initialization
    void Start()
    {
        // Balloons sit 0.16 apart, from x = -0.4 to 0.4, at z = 0.75.
        GameObject ballon = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        ballon.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
        ballon.transform.position = new Vector3(-0.4f, 0, 0.75f);
        ballon.renderer.material = Resources.Load("LetterBallon/Bballon") as Material;
        ballons.Add(ballon);

        ballon = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        ballon.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
        ballon.transform.position = new Vector3(-0.24f, 0, 0.75f);
        ballon.renderer.material = Resources.Load("LetterBallon/Aballon") as Material;
        ballons.Add(ballon);

        ballon = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        ballon.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
        ballon.transform.position = new Vector3(-0.08f, 0, 0.75f);
        ballon.renderer.material = Resources.Load("LetterBallon/Wballon") as Material;
        ballons.Add(ballon);

        ballon = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        ballon.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
        ballon.transform.position = new Vector3(0.08f, 0, 0.75f);
        ballon.renderer.material = Resources.Load("LetterBallon/Oballon1") as Material;
        ballons.Add(ballon);

        ballon = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        ballon.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
        ballon.transform.position = new Vector3(0.24f, 0, 0.75f);
        ballon.renderer.material = Resources.Load("LetterBallon/Oballon2") as Material;
        ballons.Add(ballon);

        ballon = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        ballon.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
        ballon.transform.position = new Vector3(0.4f, 0, 0.75f);
        ballon.renderer.material = Resources.Load("LetterBallon/Nballon") as Material;
        ballons.Add(ballon);

        font = Resources.Load("JUNEBUG_") as Font;
        font.material.color = new Color(113f / 255f, 3f / 255f, 0f, 1f);

        //Screen size Rato
        float w = Screen.width;
        float h = Screen.height;
        // Twice the aspect ratio, used to place items by screen width. For example, 1920x1080
        // gives ratio ≈ 3.56, so UnlockF sits at x ≈ -0.89.
        float ratio = 2 * (w / h);
        float scale = 2;

        Upgrade = GameObject.CreatePrimitive(PrimitiveType.Cube);
        Upgrade.transform.localScale = new Vector3(0.08f, 0.08f, 0.08f);
        Upgrade.transform.position = new Vector3(0, 0, -0.5f);
        Upgrade.renderer.material = Resources.Load("Upgrade") as Material;

        UnlockF = GameObject.CreatePrimitive(PrimitiveType.Cube);
        UnlockF.transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);
        UnlockF.transform.position = new Vector3(-0.25f * ratio, 0, 0.05f);
        UnlockF.renderer.material = Resources.Load("UnlockFnG") as Material;

        //Fnäfwork
        GameObject textObject = new GameObject();
        TextMesh ms = textObject.AddComponent("TextMesh") as TextMesh;
        MeshRenderer mr = textObject.AddComponent("MeshRenderer") as MeshRenderer;
        ms.text = "FIREWORKS ARE UNLOCKED AT\n 1000 POINTS. ADD SOME\n EXPLOSIONS TO THE POPPING.";
        ms.font = font;
        ms.alignment = TextAlignment.Center;
        ms.transform.position = new Vector3(-ratio * 0.165f, 0, 0.1f);
        // Turns the text to lie in the x-z plane, the same plane the click tests use.
        ms.transform.Rotate(new Vector3(90, 0, 0));
        ms.transform.localScale = new Vector3(0.01f * (ratio / 2), 0.008f * (ratio / 2), 0.008f * (ratio / 2));
        mr.material = font.material;

        //Exit
        Exit = new Rect(-ratio * .45f - ratio * .075f, -1.1f, ratio * .15f, scale * 0.2f);

        //Balloon text
        ballon = GameObject.CreatePrimitive(PrimitiveType.Cube);
        ballon.transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);
        ballon.transform.position = new Vector3(-(ratio / 2) + 0.1f, 0, -0.9f);
        ballon.renderer.material = Resources.Load("noBallon") as Material;

        textObject = new GameObject();
        ms = textObject.AddComponent("TextMesh") as TextMesh;
        mr = textObject.AddComponent("MeshRenderer") as MeshRenderer;

        // With no saved total, the text shows 0.
        if (PlayerPrefs.HasKey("TotalBal"))
        {
            ms.text = "CURRENT POINTS: \n" + PlayerPrefs.GetInt("TotalBal").ToString();
        }
        else
        {
            ms.text = "CURRENT POINTS: 0";
        }

        ms.font = font;
        ms.alignment = TextAlignment.Center;
        ms.transform.position = new Vector3(-ratio * 0.31f, 0, 0.4f);
        ms.transform.Rotate(new Vector3(90, 0, 0));
        ms.transform.localScale = new Vector3(0.02f * (ratio / 2), 0.02f * (ratio / 2), 0.02f * (ratio / 2));
        mr.material = font.material;

        //Delete playerprefs background paralax FnäfUnlock--------------
        if (PlayerPrefs.HasKey("Backgroud"))
        {
            PlayerPrefs.DeleteKey("Backgroud");
            PlayerPrefs.SetInt("Background", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Background", 1);
        }

        // Special always ends at 0 whenever this screen opens.
        if (PlayerPrefs.HasKey("Special"))
        {
            PlayerPrefs.DeleteKey("Special");
            PlayerPrefs.SetInt("Special", 0);
        }
        else
        {
            PlayerPrefs.SetInt("Special", 0);
        }
        //--------------------------------------------------------------

        bal = 0;
        // Below 1000 points, or with no saved total, the cube keeps the UnlockFnG material. Above
        // that, a missing Fireworks key is created as 0, and Update needs that key before it will
        // toggle anything.
        if (PlayerPrefs.HasKey("TotalBal"))
        {
            bal = PlayerPrefs.GetInt("TotalBal");
            if (bal >= 1000)
            {
                if (PlayerPrefs.HasKey("Fireworks"))
                {
                    if (PlayerPrefs.GetInt("Fireworks") == 1)
                    {
                        UnlockF.renderer.material = Resources.Load("UnlockFn") as Material;
                    }
                    else
                    {
                        UnlockF.renderer.material = Resources.Load("UnlockFnD") as Material;
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("Fireworks", 0);
                    UnlockF.renderer.material = Resources.Load("UnlockFnD") as Material;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        //pusboll
        if (Input.GetMouseButtonDown(0))
        {
            Ray newRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Physics.Raycast(newRay, out hit);
            // Packs the rect bounds as (xMin, xMax, yMin, yMax) in the x, y, z, w order that
            // checkCollision reads.
            Vector4 temp = new Vector4(Exit.xMin, Exit.xMax, Exit.yMin, Exit.yMax);

            if (checkCollision(hit.point, temp))
            {
                //exit
                Application.LoadLevel("TitleScreen");
            }

            Vector3 pos = UnlockF.transform.localPosition;
            // A 0.2-unit square around the cube centre. The cube has no parent, so localPosition
            // is its world position.
            temp = new Vector4(pos.x - 0.1f, pos.x + 0.1f, pos.z - 0.1f, pos.z + 0.1f);

            if (checkCollision(hit.point, temp))
            {
                //unlock fireworks
                //kolla att du har tillräckligt med balonger finns alltid med i update
                if (PlayerPrefs.HasKey("Fireworks"))
                {
                    // Uses the bal cached in Start, together with the key check above, as the gate
                    // for toggling.
                    if (bal >= 1000)
                    {
                        // A stored 1 becomes 0, and any other value becomes 1. The material always
                        // follows the new state.
                        if (PlayerPrefs.GetInt("Fireworks") == 1)
                        {
                            PlayerPrefs.DeleteKey("Fireworks");
                            PlayerPrefs.SetInt("Fireworks", 0);
                            UnlockF.renderer.material = Resources.Load("UnlockFnD") as Material;
                        }
                        else
                        {
                            PlayerPrefs.DeleteKey("Fireworks");
                            PlayerPrefs.SetInt("Fireworks", 1);
                            UnlockF.renderer.material = Resources.Load("UnlockFn") as Material;
                        }
                    }
                }
            }
        }

        //Letterballon
        for (int i = 0; i < ballons.Count; i++)
        {
            // Moves 0.05 units per second, scaled by frame time so the speed does not depend on
            // frame rate.
            Vector3 temp1 = new Vector3(0f, 0f, 0.05f) * Time.deltaTime;
            temp1 *= dir;
            ballons[i].transform.localPosition += temp1;
            dir *= -1;
        }
        // Every two seconds dir is flipped again, so each balloon reverses and oscillates around
        // its start.
        curTime += Time.deltaTime;
        if (curTime > 2)
        {
            curTime = 0;
            dir *= -1;
        }
    }

    /// <summary>
    /// Inclusive bounds test on the x-z plane. plane.x and plane.y bound x, plane.z and plane.w
    /// bound z, and hit.y is ignored. For example, a plane of (-1, 1, -0.5, 0.5) accepts the point
    /// (1, 5, 0.5).
    /// </summary>
    bool checkCollision(Vector3 hit, Vector4 plane)
    {
        if (plane.x <= hit.x && plane.y >= hit.x && plane.z <= hit.z && plane.w >= hit.z)
        {
            return true;
        }
        return false;
    }
}
