using UnityEngine;

/// <summary>
/// 神佑界面的可神佑装备列表（物品已由 UIEnhancePanel 放入 ItemListTemp）
/// </summary>
public class UIGodblessGrid : MonoBehaviour
{
    public GameObject m_template;

    public void RefreshGrid(int count)
    {
        UIIdentifyGrid.FillGrid(gameObject, m_template, count);
    }
}
