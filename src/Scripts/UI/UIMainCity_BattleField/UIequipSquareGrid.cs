/*
 * Adds or removes children so their count matches squareNum, then flags a UIGrid on the same
 * object to reposition them. Nothing is added while m_Square is null.
 */
using UnityEngine;

/// <summary>
/// 物品详情中属性行前的方块标记：每行一个，共 squareNum 个
/// </summary>
public class UIequipSquareGrid : MonoBehaviour
{
    public GameObject m_Square;
    public int squareNum = 0;

    public void refreshGrid()
    {
        int cur = transform.childCount;
        if (squareNum > cur)
        {
            if (m_Square != null)
            {
                for (int i = 0; i < squareNum - cur; i++)
                {
                    NGUITools.AddChild(gameObject, m_Square);
                }
            }
        }
        else if (cur > squareNum)
        {
            for (int i = 0; i < cur - squareNum; i++)
            {
                // DestroyImmediate removes the child at once, so index 0 is the next one each
                // time. A deferred Destroy would hit the same child again.
                DestroyImmediate(transform.GetChild(0).gameObject);
            }
        }

        UIGrid grid = GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.repositionNow = true;
        }
    }
}
