/*
 * Holds the wash detail label and registers itself in Awake as the static instance that Instace
 * returns.
 */
using UnityEngine;

public class WashTip : MonoBehaviour
{
    public UILabel Wash_detail;
    public static WashTip mInstance;

    public static WashTip Instace
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;
    }

    public void refreshTip(InvGameItem item)
    {
    }
}
