/*
 * Buttons on the NPC track panel. Quit hides the panel, and button1 or button2 calls
 * NPCTRACK.SetState(1) or SetState(2), which needs NPCTRACK to have run Awake.
 */
using UnityEngine;

public class NPCTRACK_MainBtn : MonoBehaviour {
	public enum Btn_type
    {
        Quit,
        button1,
        button2,
    }

    public Btn_type mytype; // 按钮种类
    #region function
    private void OnClick()
    {
        ClickStatus(mytype);
    }

    /// <summary>
    /// Values outside the three cases do nothing.
    /// </summary>
    private void ClickStatus(Btn_type type) // 传入按钮种类，用来匹配
    {
        switch(type)
        {
            case Btn_type.Quit:
                {
                    NPCTRACK.Instance.NPCTrackPanel.SetActive(false);
                }break;
            case Btn_type.button1:
                {
                    NPCTRACK.Instance.SetState(1);

                }break;
            case Btn_type.button2:
                {
                    NPCTRACK.Instance.SetState(2);
                }break;
        }
    }
    #endregion
}
