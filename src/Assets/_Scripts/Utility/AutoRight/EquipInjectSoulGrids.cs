/*
 * Keeps a grid of slot objects in step with the inject-soul item list. RefreshGrid resizes the
 * children to the panel's inject amount, then fills them in order from ItemListTemp's items and
 * rebuilds the panel's check list from their m_Check fields. It ends by letting the panel disable
 * checks and asking the UITable to reposition.
 */
using UnityEngine;

public class EquipInjectSoulGrids : MonoBehaviour 
{
	public GameObject m_template;
	
	//base  singleton
	public static EquipInjectSoulGrids mInstance;

	public static EquipInjectSoulGrids Instance
	{
		get { return mInstance; }
	}

	/// <summary>
	/// The last object to awake becomes the one Instance returns.
	/// </summary>
	void Awake()
	{
		mInstance = this;
	}

	public void RefreshGrid()
	{
		//Calculate up or down
		int num = 0;
		int itemnum = InjectSoulPanel.Instance.GetInjectAmount();
		// Cleared so the list holds only this refresh's checks, added in child order below.
		InjectSoulPanel.Instance.m_checkList.Clear ();
		int childnum = transform.childCount;
		if (itemnum > childnum)
		{
			// For example, 5 items and 3 children adds 2 clones of m_template.
			num = itemnum - childnum;
			if (num > 0)
			{
				for (int i = 0; i < num; i ++)
				{
					NGUITools.AddChild( this.gameObject, m_template );
				}
			}
		}
		else if (childnum > itemnum)
		{
			num = childnum - itemnum;
			if (num > 0)
			{
				for (int i = 0; i < num; i ++)
				{
					// DestroyImmediate removes the child at once, so each pass reaches a new first
					// child and childCount is current before the fill loop indexes by child_idx.
					DestroyImmediate(transform.GetChild(0).gameObject);
				}
			}
		}
		int child_idx = 0;
		if (m_template != null)
		{
			InjectSoulItemSlot slot = null;
			foreach (var item in ItemListTemp.Instance.ItemList.Values)
			{
				GameObject itemobj = transform.GetChild(child_idx).gameObject;
				itemobj.name = item.ItemUID.ToString();

				child_idx++;
				slot = itemobj.GetComponent<InjectSoulItemSlot>();
				if(slot != null)
				{
                    InjectSoulPanel.Instance.m_checkList.Add(slot.m_Check);
				}
				slot.m_UID = item.ItemUID;
                slot.m_item = item;
                slot.m_Icon.atlas = item.baseItem.iconAtlas;
                slot.m_Icon.spriteName = item.baseItem.iconName;
                slot.m_Icon.MakePixelPerfect();
                slot.m_Quality.color = (item != null) ? item.ItemColor : Color.white;
				if (item != null)
				{
					slot.m_Quality.enabled = true;
				}
				else
				{
					slot.m_Quality.enabled = false;
				}
				if (item.IsOnEquip)
				{
					slot.m_Num.text = "E";
				}
				else
				{
					slot.m_Num.text = string.Empty;
				}
				if (slot.m_Equip != null)
				{
					if (item.BindFlag == (int)EBindFlag.EBINDFLAG_YES)
					{
						slot.m_Equip.enabled = true;
					}
					else
					{
						slot.m_Equip.enabled = false;
					}
				}
			}
		}
		InjectSoulPanel.Instance.DisableCheck();
		GetComponent<UITable>().repositionNow= true;
	}
}
