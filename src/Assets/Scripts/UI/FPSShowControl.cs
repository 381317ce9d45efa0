/*
 * Shows an on-screen frame-rate readout that GameUISettings switches on and off. While it is on,
 * Update averages the per-frame rate over roughly one second, then writes the result to the label
 * in a colour chosen by band.
 */
using UnityEngine;

public class FPSShowControl : MonoBehaviour 
{
    public static FPSShowControl mInstace;
    public static FPSShowControl Instance { get { return mInstace; } }

    public GameObject UIRoot;
    public UILabel lbl_ShowFps;

    private bool show = false;

    private float TT = 0;
    private int frame = 0;
    private float temtime = 1;

	void Awake() 
    {
        mInstace = this;    
	}

    void Start()
    {
        show = false;   
        UIRoot.SetActive(false);
    }

    public void SetShowFPS(bool b)
    {
        show = b;
        if (b)
        {
            UIRoot.SetActive(true);
        }
        else
        {
            UIRoot.SetActive(false);
        }
    }
	
	void Update () 
    {
        if (show)
        {
            // Each frame adds timeScale divided by frame time; 60 frames of 1/60 s at timeScale 1
            // add 3600, which averages to 60 fps.
            TT += (Time.timeScale / Time.deltaTime);
            frame++;
            temtime -= Time.deltaTime;
            if (temtime <= 0.0f)
            {
                int fps = (int)(TT / (float)frame);
                // Below 20 shows red, 20 to 34 yellow, and 35 and above green.
                if (fps < 20)
                {
                    lbl_ShowFps.text = "FPS: " + fps + " fps";
                    lbl_ShowFps.color = Color.red;
                }
                else if (fps < 35 && fps >= 20)
                {
                    lbl_ShowFps.text = "FPS: " + fps + " fps";
                    lbl_ShowFps.color = Color.yellow;
                }
                else
                {
                    lbl_ShowFps.text = "FPS: " + fps + " fps";
                    lbl_ShowFps.color = Color.green;
                }
                TT = 0;
                frame = 0;
                temtime = 1;
            }
        }
        else
        {
            // Resetting while hidden makes the first reading after enabling cover a fresh second.
            TT = 0;
            frame = 0;
            temtime = 1;
        }
	}
}
