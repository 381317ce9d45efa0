/*
 * Panel for choosing an NPC in the task dialog, reached through the static Instance. Awake
 * publishes the instance, so Instance stays null until this object has woken, and a later instance
 * replaces it. Start hides the panel. SetState shows either NPC1 or NPC2 and swaps sprites and
 * scales on the two buttons, so the selected button uses insetstoneTip1 at the larger scale.
 */
using UnityEngine;
//
//任务对话框npc行走面板
//
public class NPCTRACK : MonoBehaviour
{
    public static NPCTRACK mInstance;
    public GameObject NPCTrackPanel;
    public GameObject NPC1;
    public GameObject NPC2;
    public UISprite Btn1;
    public UISprite Btn2;
    public static NPCTRACK Instance
    {
        get {return mInstance;}
    }

    void Awake()
    {
		mInstance=this;
    }
	
    void Start()
    {
		Initialize();
    }
	
	void Initialize()
	{
        NPCTrackPanel.SetActive(false);
    }
	//0：未选择，1：消费类任务选择，2：对话类任务选择
	public void SetState(int state)
    {
		// Any value other than 2, including 0, produces the same layout as state 1.
		switch (state)
        {
			case 1: {
		        NPC1.SetActive(true);
		        NPC2.SetActive(false);
                Btn1.spriteName = "insetstoneTip1";
                // The selected button is scaled to 200×80 and the other to 186×68.
                Btn1.transform.localScale = new Vector3(200f, 80f, 1f);
                Btn2.spriteName = "insetstoneTip2";
                Btn2.transform.localScale = new Vector3(186f, 68f, 1f);
			}
			break;
			case 2: {
                NPC1.SetActive(false);
                NPC2.SetActive(true);
                Btn2.spriteName = "insetstoneTip1";
                Btn2.transform.localScale = new Vector3(200f, 80f, 1f);
                Btn1.spriteName = "insetstoneTip2";
                Btn1.transform.localScale = new Vector3(186f, 68f, 1f);
			}
			break;
			default:{
                NPC1.SetActive(true);
		        NPC2.SetActive(false);
                Btn1.spriteName = "insetstoneTip1";
                Btn1.transform.localScale = new Vector3(200f, 80f, 1f);
                Btn2.spriteName = "insetstoneTip2";
                Btn2.transform.localScale = new Vector3(186f, 68f, 1f);
			}
			break;
		}
	}
}
