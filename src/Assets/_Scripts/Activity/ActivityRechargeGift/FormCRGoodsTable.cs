/*
 * Drives a goods panel of at most eight slots. It starts hidden, and ShowView first hides the
 * slots, then fills them in list order from item database lookups. On_Close hides the panel again.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormCRGoodsTable : MonoBehaviour
{
    private const int MAX_ITEM_COUNT = 8;

    public List<Transform> lst;

    void Start()
    {
        if(gameObject != null)
        {
            gameObject.SetActive(false);
        }
    }

    public void ClearOldData()
    {
        int index = 0;
        foreach (Transform t in lst)
        {
            // Only the first eight slots are hidden, matching the most that ShowView fills.
            if (index >= MAX_ITEM_COUNT) return;
            DR_FormCRGoodsTable dr = t.GetComponent<DR_FormCRGoodsTable>();
            if (dr != null)
            {
                dr.HideUI();
            }
            index++;
        }
    }
    public void ShowView(List<GoodsInfo> goods)
    {
        // With no slots configured, nothing is cleared or shown.
        if (lst.Count > 0)
        {
            ClearOldData();
            int index = 0;
            foreach (var info in goods)
            {
                // Goods past the eighth are ignored; lst needs one slot for each index reached.
                if (index >= MAX_ITEM_COUNT) return;

                ItemBase baseInfo = GameConfig.Instance.ItemDatabase.FindItemByID(info.baseID);

                // An id missing from the database leaves its slot hidden but still uses up its
                // index. Example: [A, unknown, C] fills slots 0 and 2 and leaves slot 1 empty.
                if (baseInfo != null)
                {
                    DR_FormCRGoodsTable dgr = lst[index].GetComponent<DR_FormCRGoodsTable>();
                    dgr.ShowUI();
                    dgr.SetValue(info, baseInfo);
                }
                index++;
            }
        }
    }

    void On_Close(GameObject go)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(false);
        }
    }
}
