/*
 * Sets up a reward-choice panel and sends the chosen reward to the server. On Start it hides every
 * check-mask sprite except the first, fills the portrait from a fixed NPC record and atlas slot,
 * and labels each GetRewardBtn with its array position and a localized string. It then hides the
 * root UI. GetComfirm takes a button index and refuses while the hero's backpack is full.
 * Otherwise it sends server code 162 with a single key chosen by that index. This class only ever
 * resets Btn_Status to zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameGetRewardPanel : MonoBehaviour
{
    private static GameGetRewardPanel mInstance;

    public GameObject m_rootUI;
    public UILabel RewardExplain;
    public UISprite IconFace;
    public GetRewardBtn[] m_GetRewardbtns;
    public UISprite[] m_CheckMask;

    public static GameGetRewardPanel Instance => mInstance;

    /// <summary>
    /// Awake runs before Start, so other scripts can reach Instance from their own Start. A second
    /// panel in the scene would overwrite the singleton.
    /// </summary>
    private void Awake() => mInstance = this;

    public int Btn_Status { get; set; }

    private void Start()
    {
        Btn_Status = 0;
        DisableCheckMask();
        // The guard keeps an empty mask array from throwing. With masks present, the first one
        // starts out selected.
        if (m_CheckMask.Length > 0)
        {
            m_CheckMask[0].enabled = true;
        }
        IconFace.atlas = GameConfig.Instance.IconSet.m_AtlasData[14];
        IconFace.spriteName = GameConfig.Instance.NpcDB.FindNpcByID(10024).npcicon;
        IconFace.MakePixelPerfect();
        RewardExplain.text = GameConfig.GetString("LBL_GETREWARDBX_0");
        for (int i = 0; i < m_GetRewardbtns.Length; i++)
        {
            // Each button stores its array position, and the localized key is built from the same
            // number. For example, button 2 reads LBL_GETREWARDBtn_2.
            m_GetRewardbtns[i].nIndex = i;
            m_GetRewardbtns[i].m_showText.text = GameConfig.GetString("LBL_GETREWARDBtn_" + i);
        }
        m_rootUI.SetActive(value: false);
    }

    public void DisableCheckMask()
    {
        UISprite[] checkMask = m_CheckMask;
        foreach (UISprite uISprite in checkMask)
        {
            uISprite.enabled = false;
        }
    }

    public void GetComfirm(int index)
    {
        if (Hero.MyHero.HeroBackpack.IsFull())
        {
            GameUIMessageBox.DoMessageOKBox(GameConfig.GetString("DIALOG_BAGISFULL"), null);
            return;
        }
        // Only indexes 0, 1 and 2 send anything, and any other index silently does nothing. Each
        // case sends code 162 with one key (106, 107 or 109) mapped to 0.
        switch (index)
        {
        case 0:
        {
            Dictionary<byte, object> dictionary = new Dictionary<byte, object>
            {
                { 106, 0 }
            };
            Game.Instance.SendToServer(162, dictionary, true);
            break;
        }
        case 1:
        {
            Dictionary<byte, object> dictionary2 = new Dictionary<byte, object>
            {
                { 107, 0 }
            };
            Game.Instance.SendToServer(162, dictionary2, true);
            break;
        }
        case 2:
        {
            Dictionary<byte, object> dictionary3 = new Dictionary<byte, object>
            {
                { 109, 0 }
            };
            Game.Instance.SendToServer(162, dictionary3, true);
            break;
        }
        }
    }
}
