/*
 * Keeps one of two views on the left side of the godbless panel: SetShow records the chosen
 * LeftPanelType, then shows either the explanation object or the item-detail view (AllData) and
 * hides the other.
 */
using UnityEngine;

/// <summary>
/// 神佑界面左侧：未选物品时显示说明，选中后显示物品详细信息
/// </summary>
public class UIGodblessLeftShowPanel : MonoBehaviour
{
    public enum LeftPanelType
    {
        normal,     //显示选中物品的详细信息
        godbless,   //初始状态，显示说明
    }

    public UIEquipProperty AllData;
    public GameObject Explain;

    [HideInInspector]
    public LeftPanelType leftpaneltype;

    public void SetShow(LeftPanelType type)
    {
        leftpaneltype = type;
        switch (type)
        {
            case LeftPanelType.normal:
                Explain.SetActive(false);
                AllData.gameObject.SetActive(true);
                break;
            case LeftPanelType.godbless:
                AllData.gameObject.SetActive(false);
                Explain.SetActive(true);
                break;
        }
    }
}
