/*
 * Gift detail panel with four reward slots. ShowView passes each gift reward and amount, in order
 * one to four, to the Form_AMF_ItemRow on rowTable[0] to rowTable[3]. On_Close hides the panel
 * through the main form.
 */
using UnityEngine;

public class Form_AwardsMoonFestival_RowDetail : MonoBehaviour
{
    /// <summary>
    /// 4个组件
    /// </summary>
    public Transform[] rowTable;

    void On_Close(GameObject go)
    {
        if (null != Form_AwardsMoonFestival.Instance)
        {
            // Nothing happens when no main form instance exists.
            Form_AwardsMoonFestival.Instance.Hide_FormPacksDetail();
        }
    }

    public void ShowView(GiftBase detailItem)
    {
        // A null gift leaves the slots showing whatever they held before.
        if (detailItem != null)
        {
            //header 
            Transform itemTran1 = rowTable[0];
            // rowTable needs at least four entries; a slot without a Form_AMF_ItemRow is skipped.
            Form_AMF_ItemRow itemRow1 = itemTran1.GetComponent<Form_AMF_ItemRow>();
            if (null != itemRow1)
            {
                itemRow1.SetValue(detailItem.RewardOne, detailItem.AmountOne);
            }

            Transform itemTran2 = rowTable[1];
            Form_AMF_ItemRow itemRow2 = itemTran2.GetComponent<Form_AMF_ItemRow>();
            if (null != itemRow2)
            {
                itemRow2.SetValue(detailItem.RewardTwo, detailItem.AmountTwo);
            }

            Transform itemTran3 = rowTable[2];
            Form_AMF_ItemRow itemRow3 = itemTran3.GetComponent<Form_AMF_ItemRow>();
            if (null != itemRow3)
            {
                itemRow3.SetValue(detailItem.RewardThree, detailItem.AmountThree);
            }

            Transform itemTran4 = rowTable[3];
            Form_AMF_ItemRow itemRow4 = itemTran4.GetComponent<Form_AMF_ItemRow>();
            if (null != itemRow4)
            {
                itemRow4.SetValue(detailItem.RewardFour, detailItem.AmountFour);
            }
        }
    }
}
