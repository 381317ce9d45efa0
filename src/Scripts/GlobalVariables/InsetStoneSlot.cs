/*
 * A grid cell in the gem screens. It stores the ItemListTemp key of its item in slot and handles
 * clicks by loading that item into the side panel for the active tab. Pick-up and drop succeed
 * without doing anything, there is no observed item, and tooltips are ignored, so the cell only
 * reacts to OnClick.
 */
using UnityEngine;
public class InsetStoneSlot : UIItemSlot
{

    private InvGameItem item_temp;
    /// <summary>
    /// Set by InsetStoneGrid to the item's uid; used as the lookup key into ItemListTemp.
    /// </summary>
    public int slot;
    public UISprite UIcheck;
    public UISprite UIIsBing;
    protected override bool DoPickup()
    {
        return true;
    }
    protected override bool DoDropdown()
    {
        return true;
    }
    public override bool IsCanDrop()
    {
        return true;
    }
    public override int GetSlotType()
    {
        return (int)(E_SlotType.ST_WEAR);
    }
    protected override InvGameItem observedItem
    {
        get
        {
            return null;
        }
    }
    public override void OnTooltip(bool show)
    {

    }
    void OnClick()
    {
        // This advances the guided help only when the hero is at step 3 of help flow 13.
        if (HelpFlowConfig.CurrentHelpFlowID == 13 && HelpFlowConfig.CurrentSequenceNumber == 3)
        {
            UnLock_Datas.Instance.ShowHelpFlow();
        }

        UIInsetStonePanel insetpanel = UIInsetStonePanel.Instance;

        UIInsetStoneLeftShowPanel InsetLeftpanel = UIInsetStoneLeftShowPanel.Instance;

        UIHitHoleLeftShowPanel HitHolepanel = UIHitHoleLeftShowPanel.Instance;
        UIPickUpLeftShowPanel PickUpPanel = UIPickUpLeftShowPanel.Instance;
        UIDiamondUpgradeLeftShowPanel DiamondUpPanel = UIDiamondUpgradeLeftShowPanel.Instance;

        // Clearing every check mark and then enabling this one keeps a single cell marked at a
        // time.
        UIInsetStonePanel.Instance.DisableUIInsetstoneSlot();
        UIcheck.enabled = true;

        // BtnType picks the tab: 1 inlay, 2 punch holes, 3 combine, 4 pick up, 5 upgrade. Each one
        // looks up this cell's item and hands it to that tab's side panel.
        if (insetpanel.BtnType == 1)
        {

            ItemListTemp.Instance.ItemList.TryGetValue(slot, out item_temp);
            insetpanel.kItme_temp = item_temp;
            //镶嵌刷新
            insetpanel.Btn_InsetStone.GetComponent<Btn_InsetStoneTip>().SetDisable(true);

            InsetLeftpanel.Data_NorDetail.GetComponent<UIEquipProperty>().ShowItemDetails(item_temp, false);
            InsetLeftpanel.Data_NorDetail.SetActive(true);
            InsetLeftpanel.LeftShow_explain.SetActive(false);
            InsetLeftpanel.LeftShow_insetstone_normal.SetActive(true);


            // The clip range y and the panel's local position are reset, which puts the tab's list
            // back at a fixed scroll offset. Tabs 2, 4 and 5 do the same.
            Vector4 clipRange1 = UIInsetStonePanel.Instance.Panel_1.GetComponent<UIPanel>().clipRange;
            clipRange1.y = -180;
            UIInsetStonePanel.Instance.Panel_1.GetComponent<UIPanel>().clipRange = clipRange1;
            UIInsetStonePanel.Instance.Panel_1.transform.localPosition = new Vector3(0, 6, 0);

        }
        else if (insetpanel.BtnType == 2)
        {
            ItemListTemp.Instance.ItemList.TryGetValue(slot, out item_temp);
            insetpanel.kItem_equip = item_temp;
            //打孔刷新
            insetpanel.Btn_Hithole.GetComponent<Btn_InsetStoneTip>().SetDisable(true);
            // The punch panel's hole display is cleared before the new equipment is shown. The
            // pick-up tab does the same below.
            HitHolepanel.AddItemToHole(null);

            HitHolepanel.Data_NorDetail.GetComponent<UIEquipProperty>().ShowItemDetails(item_temp, false);
            HitHolepanel.Data_NorDetail.SetActive(true);
            HitHolepanel.LeftShow_explain.SetActive(false);
            HitHolepanel.LeftShow_HitHole_normal.SetActive(true);

            Vector4 clipRange1 = UIInsetStonePanel.Instance.Panel_2.GetComponent<UIPanel>().clipRange;
            clipRange1.y = -180;
            UIInsetStonePanel.Instance.Panel_2.GetComponent<UIPanel>().clipRange = clipRange1;
            UIInsetStonePanel.Instance.Panel_2.transform.localPosition = new Vector3(0, 6, 0);

        }
        else if (insetpanel.BtnType == 3)
        {
            ItemListTemp.Instance.ItemList.TryGetValue(slot, out item_temp);
            insetpanel.kItem_equip = item_temp;
            // The combine tab shows its own detail panel and does not reset the scroll.
            UIStoneCombineLeftshow.Instance.setdata(item_temp);
            UIStoneCombineLeftshow.Instance.leftshowpanel.SetActive(true);
            UIStoneCombineLeftshow.Instance.Explain.SetActive(false);
            //合成打开宝石界面

        }
        else if (insetpanel.BtnType == 4)
        {
            ItemListTemp.Instance.ItemList.TryGetValue(slot, out item_temp);
            insetpanel.kItem_equip = item_temp;
            //拾取刷新
            insetpanel.Btn_stonePickup.GetComponent<Btn_InsetStoneTip>().SetDisable(true);
            PickUpPanel.AddItemToHole(null);

            PickUpPanel.Data_NorDetail.GetComponent<UIEquipProperty>().ShowItemDetails(item_temp, false);
            PickUpPanel.Data_NorDetail.SetActive(true);
            PickUpPanel.LeftShow_explain.SetActive(false);
            PickUpPanel.LeftShow_Pickup_normal.SetActive(true);


            Vector4 clipRange1 = UIInsetStonePanel.Instance.Panel_4.GetComponent<UIPanel>().clipRange;
            clipRange1.y = -180;
            UIInsetStonePanel.Instance.Panel_4.GetComponent<UIPanel>().clipRange = clipRange1;
            UIInsetStonePanel.Instance.Panel_4.transform.localPosition = new Vector3(0, 6, 0);
        }
        else if (insetpanel.BtnType == 5)
        {
            ItemListTemp.Instance.ItemList.TryGetValue(slot, out item_temp);
            // Like tab 1, this stores the item in kItme_temp and disables the inlay button, then
            // fills the upgrade tab's detail panel.
            insetpanel.kItme_temp = item_temp;
            //镶嵌刷新
            insetpanel.Btn_InsetStone.GetComponent<Btn_InsetStoneTip>().SetDisable(true);

            DiamondUpPanel.Data_NorDetail.GetComponent<UIEquipProperty>().ShowItemDetails(item_temp, false);
            DiamondUpPanel.Data_NorDetail.SetActive(true);
            DiamondUpPanel.LeftShow_explain.SetActive(false);
            DiamondUpPanel.LeftShow_insetstone_normal.SetActive(true);


            Vector4 clipRange1 = UIInsetStonePanel.Instance.Panel_5.GetComponent<UIPanel>().clipRange;
            clipRange1.y = -180;
            UIInsetStonePanel.Instance.Panel_5.GetComponent<UIPanel>().clipRange = clipRange1;
            UIInsetStonePanel.Instance.Panel_5.transform.localPosition = new Vector3(0, 6, 0);
        }


    }
}
