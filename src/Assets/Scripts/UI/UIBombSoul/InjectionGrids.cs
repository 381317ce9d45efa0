/*
 * Builds the property rows for an item being injected. The grid's children are grown or trimmed to
 * one per property, and each row gets its property id, label and checker. The checkers are handed
 * to InjectSoulPanel, so its reset covers exactly these rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class InjectionGrids : MonoBehaviour {
	public static InjectionGrids mInstance = null;
	public GameObject m_template;
    string strTmp;
	
	public static InjectionGrids Instance
	{
		get
		{
			return InjectionGrids.mInstance;
		}
	}
	
	void Awake()
	{
		InjectionGrids.mInstance = this;
	}
	
	public void RefreshGrids(InvGameItem item)
	{ 
		if(item == null)
			return;
		
		int addCount = 0;
		int count = item.EquipProperty.Count;
		int tempCount = transform.childCount;

		// Extra rows are copies of m_template; surplus rows are removed from the front.
		if (count > tempCount)
		{
			addCount = count - tempCount;
			if (addCount > 0)
			{
				for (int i = 0; i < addCount; i++)
				{
					NGUITools.AddChild(gameObject, m_template);
				}
			}			
		}
		else if(tempCount > count)
		{
			addCount = tempCount - count;
			
			if (addCount > 0)
			{
				for (int i = 0; i < addCount; i++)
				{
					// DestroyImmediate detaches the child at once. A deferred Destroy would leave
					// it in place, so GetChild(0) would return the same object on every pass.
					DestroyImmediate(transform.GetChild(0).gameObject);
				}
			}
        }

        int childIndex = 0;
        InjectSoulPanel.Instance.m_checkPropertylist.Clear();
        foreach (KeyValuePair<int, int> dic in item.EquipProperty)
        {
            GameObject go = transform.GetChild(childIndex).gameObject;
            childIndex++;
            injectSlot script = go.GetComponent<injectSlot>();

            EQUIP_PROPERTY property_type = (EQUIP_PROPERTY)dic.Key;

            strTmp = GameConfig.GetString(property_type.ToString());
            script.m_propertyID = dic.Key;
            InjectSoulPanel.Instance.m_checkPropertylist.Add(script.m_checker);

            // For formatted labels, values from 1 to 9 show as 1. Other values go through
            // WaterRuleShowDigital, and if the item has soul data for the property, the added
            // amount follows in the soul colour, as in " +25".
            if (strTmp.Contains("{0}"))
            { 
                if(dic.Value < 10 && dic.Value > 0)
                {
                    script.m_Label.text = ItemTipPanel.kBlue + string.Format(strTmp, "1");
                }
                else if (item.SoulData.ContainsKey(dic.Key))
                {
                    int soulAdd = item.SoulData[dic.Key];
                    script.m_Label.text = ItemTipPanel.kBlue + string.Format(strTmp, Hero.WaterRuleShowDigital(dic.Value)) + ItemTipPanel.kSoulGreen + " +" + soulAdd.ToString();
                }
                else
                {
                    script.m_Label.text = ItemTipPanel.kBlue + string.Format(strTmp, Hero.WaterRuleShowDigital(dic.Value));
                }
            }
            else {
                script.m_Label.text = ItemTipPanel.kBlue + strTmp;
            }
        }
        InjectSoulPanel.Instance.DisablePropertyCheck();
        // Asks the grid to lay out its rows again after the count change.
        transform.GetComponent<UIGrid>().repositionNow = true;
    }
}
