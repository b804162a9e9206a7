/*
 * Shows keyboard and mouse state on UI images: pressing a key darkens its image to gray 180, and
 * releasing it restores full white. Gm is set in Awake to the most recently woken instance, and
 * KeyUPDownchange writes through Gm rather than this. The index map is W 0, S 1, A 2, D 3, left
 * mouse 4, right mouse 5, Alpha1 6, Space 7, so UIImage needs at least eight entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class Demo_GM : MonoBehaviour
{
    public static Demo_GM Gm;
    public Image[] UIImage;

    void Awake()
    {
        // Leaves fullscreen mode as soon as the scene wakes.
        Screen.fullScreen = false;
        Gm = this;

    }

    // Update is called once per frame
    void Update()
    {
        KeyUPDownchange();
    }

    void InitColor()
    {
        for (int i = 0; i < UIImage.Length; i++)
        {
            UIImage[i].color = new Color(255, 255, 255);
        }
    }

    public void KeyUPDownchange()
    {
        if (Input.GetKeyUp(KeyCode.A))
        {
            // Color32 takes bytes from 0 to 255, so this is opaque white. The pressed value of 180
            // is about 71% brightness.
            Demo_GM.Gm.UIImage[2].color = new Color32(255, 255, 255, 255);

                    }
        if (Input.GetKeyUp(KeyCode.D))
        {
            Demo_GM.Gm.UIImage[3].color = new Color32(255, 255, 255, 255);

        }
        if (Input.GetKeyUp(KeyCode.W))
        {
            Demo_GM.Gm.UIImage[0].color = new Color32(255, 255, 255, 255);

        }
        if (Input.GetKeyUp(KeyCode.S))
        {
            Demo_GM.Gm.UIImage[1].color = new Color32(255, 255, 255, 255);

        }
        // Release checks run before press checks, so if a key both goes up and down in the same
        // frame, its image ends gray.
        if (Input.GetKeyDown(KeyCode.A))
        {
            Demo_GM.Gm.UIImage[2].color = new Color32(180, 180, 180, 255);

        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            Demo_GM.Gm.UIImage[3].color = new Color32(180, 180, 180, 255);

        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            Demo_GM.Gm.UIImage[0].color = new Color32(180, 180, 180, 255);
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            Demo_GM.Gm.UIImage[1].color = new Color32(180, 180, 180, 255);
        }
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            Demo_GM.Gm.UIImage[4].color = new Color32(255, 255, 255, 255);

        }
        if (Input.GetKeyUp(KeyCode.Mouse1))
        {
            Demo_GM.Gm.UIImage[5].color = new Color32(255, 255, 255, 255);

        }
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            Demo_GM.Gm.UIImage[4].color = new Color32(180, 180, 180, 255);

        }
        if (Input.GetKeyDown(KeyCode.Mouse1))
        {
            Demo_GM.Gm.UIImage[5].color = new Color32(180, 180, 180, 255);

        }
        //技能1的键
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            Demo_GM.Gm.UIImage[6].color = new Color32(180, 180, 180, 255);



        }
        if (Input.GetKeyUp(KeyCode.Alpha1))
        {
            Demo_GM.Gm.UIImage[6].color = new Color32(255, 255, 255, 255);

        }
        //跳跃的键
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Demo_GM.Gm.UIImage[7].color = new Color32(180, 180, 180, 255);
        }
        if (Input.GetKeyUp(KeyCode.Space))
        {
            Demo_GM.Gm.UIImage[7].color = new Color32(255, 255, 255, 255);

        }


    }



}
