/*
 * Shows one server area name and, when clicked, makes that area the selected page of the server
 * selector. Each slot registers itself in a static table by nIndex so that RefreshAll can redraw
 * every registered slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIServerAreaSlot : MonoBehaviour
{
	public int		nIndex;
	public UILabel	m_areaName;
	
    public static Dictionary<int, UIServerAreaSlot> ms_slots = new Dictionary<int, UIServerAreaSlot>();

    public static void RefreshAll()
    {
        foreach (KeyValuePair<int, UIServerAreaSlot> kvp in ms_slots)
        {
            kvp.Value.Refresh();
        }
    }

	void Start()
	{
        // A later slot with the same nIndex replaces the earlier one.
        ms_slots[nIndex] = this;
	}
    void OnDestroy()
    {
        // Empties the whole shared table, not only this slot's entry.
        ms_slots.Clear();
    }
	
	public void Refresh()
	{
		string strName = GameUIServerSelector.Instance.GetPageName(nIndex);
		if ( strName == null || strName == string.Empty)
		{
			Clean();
		}
		else
		{
			m_areaName.text = strName;
		}
		
	}
    private void SetSelected(bool bPress)
    {
        
    }
	
	public void Clean()
	{
		m_areaName.text = string.Empty;
	}
	
	public void OnClick()
	{
		// A cleaned slot carries an empty label, so clicks on it are ignored.
		if ( m_areaName.text == string.Empty ) return;

        ServerManager.Instance.m_serverList.Clear();
        GameUIServerSelector.Instance.SelectPage(nIndex);
        GameUIServerSelector.Instance.m_CurServerArea.text = GameUIServerSelector.Instance.GetPageName(nIndex);
	}
}
