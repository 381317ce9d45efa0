/*
 * Slot on the fix panel. A click selects the item stored under this slot number in ItemListTemp
 * and sets up the panel for the mode in UIFixPanel.Slot_type, one branch per value from 1 to 5.
 * Each branch stores the item as kItem, clears the enhance hole, fills its own detail view and
 * sets its action button from a UIFixCalculate check. Branches 1 and 2 also reset their clipped
 * list. The drag and drop overrides just return true, and the tooltip does nothing.
 */
using UnityEngine;
using Debug = Engine.Utility.Log;
public class UIFixSlot : UIItemSlot
{
    public UIFixGrid fix;
    public int slot;
	public UISprite UIcheck;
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
        return (int)E_SlotType.ST_FIX;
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
		// The panel-wide reset runs first, so this slot's check mark, which is set next, is not
		// undone.
		UIFixPanel.Instance.DisableUIfixSlot();
		UIcheck.enabled = true;
	    //强化
		if(UIFixPanel.Instance.Slot_type==1)
		{
			InvGameItem item;
			// TryGetValue leaves item null when the slot number has no entry, and that null flows
			// into every call below.
			ItemListTemp.Instance.ItemList.TryGetValue(slot,out item);
			UIFixPanel.Instance.kItem = item;
			UIFixPanel.Instance.AddEnhanceItemToHole(null);
			UIFixLeftShowPanel.Instance.Data_NorDetail.GetComponent<UIEquipProperty>().ShowItemDetails(item, false);
			UIFixLeftShowPanel.Instance.LeftShow_explain.SetActive(false);
			UIFixLeftShowPanel.Instance.LeftShow_Fix.SetActive(true);
			UIFixLeftShowPanel.Instance.Data_NorDetail.SetActive(true);
			// In mode 1 this only ever enables fix-one. When the check fails, the button keeps
			// whatever state it already had.
			if(UIFixCalculate.CheckOneFix(item))
			{
				UIFixPanel.Instance.Btn_Fix_one.GetComponent<Btn_FixTip>().SetDisable(false);
			}
			bool Dress = false;
			// Fix-all is enabled only when gold covers the full fix price and at least one listed
			// item is equipped. With gold 500 and a price of 600 it is disabled whatever the items
			// are.
			if(Hero.MyHero.Gold >= UIFixCalculate.GetFixAllPrice() && ItemListTemp.Instance.ItemList.Count > 0)
			{
				foreach(InvGameItem v in ItemListTemp.Instance.ItemList.Values)
				{
					if(v!=null&&v.IsOnEquip)
					{
						Dress = true;
					}
				}
			}
			if(Dress == true)
			{
				UIFixPanel.Instance.Btn_Fix_all.GetComponent<Btn_FixTip>().SetDisable(false);
			}
			else
			{
				UIFixPanel.Instance.Btn_Fix_all.GetComponent<Btn_FixTip>().SetDisable(true);
			}
			// Vector4 is a struct, so the clip range is copied, its y is set to -180 and the copy
			// is assigned back. Editing the copy alone would change nothing.
			Vector4 a = UIFixPanel.Instance.panel_1.GetComponent<UIPanel>().clipRange;
			a.y = -180.0f;
			UIFixPanel.Instance.panel_1.GetComponent<UIPanel>().clipRange = a;
			UIFixPanel.Instance.panel_1.transform.localPosition = new Vector3(0,5,0);
		}
		else if(UIFixPanel.Instance.Slot_type==2)
		{
			InvGameItem item;
			ItemListTemp.Instance.ItemList.TryGetValue(slot,out item);
			UIFixPanel.Instance.kItem = item;
			UIFixPanel.Instance.AddEnhanceItemToHole(null);
			UIFixPanel.Instance.OnDispartPanelSelect(item);
			// Mode 2 disables the dispart button with no check afterwards.
			UIFixPanel.Instance.Btn_Dispart.GetComponent<Btn_FixTip>().SetDisable(true);
			Vector4 a = UIFixPanel.Instance.panel_2.GetComponent<UIPanel>().clipRange;
			a.y = -180.0f;
			UIFixPanel.Instance.panel_2.GetComponent<UIPanel>().clipRange = a;
			UIFixPanel.Instance.panel_2.transform.localPosition = new Vector3(0,5,0);
		}
		//合成
		else if(UIFixPanel.Instance.Slot_type==3)
		{
			InvGameItem item;
			ItemListTemp.Instance.ItemList.TryGetValue(slot,out item);
			UIFixPanel.Instance.kItem = item;
			UIFixPanel.Instance.AddEnhanceItemToHole(null);
			UICombineShowPanel.Instance.setdata(item);
			UICombineShowPanel.Instance.leftshowpanel.SetActive(true);
			UICombineShowPanel.Instance.Explain.SetActive(false);
			// The button is disabled first and re-enabled only when the check passes, so it never
			// keeps a state from the previously selected item. Modes 4 and 5 follow the same
			// pattern.
			UIFixPanel.Instance.Btn_Combine.GetComponent<Btn_FixTip>().SetDisable(true);
			if(UIFixCalculate.CheckCombineBtn(item))
			{
				UIFixPanel.Instance.Btn_Combine.GetComponent<Btn_FixTip>().SetDisable(false);
			}
		}
		//进化
		else if(UIFixPanel.Instance.Slot_type==4)
		{
			InvGameItem item;
			ItemListTemp.Instance.ItemList.TryGetValue(slot,out item);
			UIFixPanel.Instance.kItem = item;
			UIFixPanel.Instance.AddEnhanceItemToHole(null);
			UIQupdateShowPanel.Instance.setdata(item);
			UIQupdateShowPanel.Instance.leftshowpanel.SetActive(true);
			UIQupdateShowPanel.Instance.Explain.SetActive(false);
			UIFixPanel.Instance.Btn_Qupdate.GetComponent<Btn_FixTip>().SetDisable(true);
			if(UIFixCalculate.CheckQupdateBtn(item))
			{
				UIFixPanel.Instance.Btn_Qupdate.GetComponent<Btn_FixTip>().SetDisable(false);
			}
		}
		else if(UIFixPanel.Instance.Slot_type==5)
		{
			InvGameItem item;
			ItemListTemp.Instance.ItemList.TryGetValue(slot,out item);
			UIFixPanel.Instance.kItem = item;
			UIFixPanel.Instance.AddEnhanceItemToHole(null);
			UILupdateShowPanel.Instance.setdata(item);
			UILupdateShowPanel.Instance.leftshowpanel.SetActive(true);
			UILupdateShowPanel.Instance.Explain.SetActive(false);
			UIFixPanel.Instance.Btn_Lupdate.GetComponent<Btn_FixTip>().SetDisable(true);
			if(UIFixCalculate.CheckLupdateBtn(item))
			{
				UIFixPanel.Instance.Btn_Lupdate.GetComponent<Btn_FixTip>().SetDisable(false);
			}
		}
	}
}
