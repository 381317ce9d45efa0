using System.Collections.Generic;
using UnityEngine;

// The gift centre: one page a gift tab (GiftTaskInfo.uiIndex picks the page), the gift rows
// shown (GiftItem, by task id) and the input of the exchange-code page.
public class UIGoftPanel : MonoBehaviour
{
    private static UIGoftPanel mInstance = null;
    public static UIGoftPanel instance
    {
        get { return mInstance; }
    }

    public GameObject rootObject;
    public GameObject[] goPanels;
    public UIInput input;

    [HideInInspector]
    public Dictionary<int, GiftItem> giftItems = new Dictionary<int, GiftItem>();

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    public GameObject getGoPanel(int uiIndex)
    {
        if (goPanels == null || uiIndex < 0 || uiIndex >= goPanels.Length)
        {
            return null;
        }
        return goPanels[uiIndex];
    }

    public void SetShow(bool flag)
    {
        if (rootObject != null && !flag) // shown when the open list has come (UIGiftNetMsg), with that list's tabs
        {
            rootObject.SetActive(flag);
        }
        if (flag)
        {
            UIGiftNetMsg.Instance.RequestOpenList();
        }
    }
}
