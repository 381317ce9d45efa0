/*
 * Fills a fixed set of 11 label rows under an NGUI table with the equipment properties that apply
 * to an item's type. Awake publishes the instance and spawns the rows from the template.
 * RefreshTable activates and labels rows from a range of EQUIP_PROPERTY values, looked up as
 * config strings by enum name, hides the rest and asks UITable to lay them out again.
 */
using UnityEngine;

public class EnchantTable : MonoBehaviour
{

	public	GameObject m_template;

	public	static	EnchantTable	mInstance = null;
	public	static	EnchantTable	Instance 
	{
		get { return mInstance; }
	}

	void Awake()
	{
		mInstance = this;
		
		int len	= 11;
		int count;
		// The row count is fixed here, so a property range longer than the child count is cut off.
		for (count = 0; count < len; ++count)
		{
			NGUITools.AddChild (this.gameObject, m_template);
		}
	}

	public void	RefreshTable (InvGameItem item)
	{
		int childCount = this.transform.childCount;
		GameObject obj;
		EnchantTableData data;
		int index;

		if (item == null)
		{
			for (index = 0; index < childCount; index++)
			{
				obj = this.transform.GetChild (index).gameObject;
				obj.SetActive (false);
			}
		}
		// 무기.
		else if (item.GetItemType () == 1 || item.GetItemType () >= 7 && item.GetItemType () <= 9)
		{
			// Types 1 and 7 to 9: row 0 shows DIZZY, then rows from 1 take FROZEN up to SEAL in
			// enum order.
			obj =  this.transform.GetChild (0).gameObject;

			data = obj.GetComponent <EnchantTableData>();
			data.m_Label.text = GameConfig.GetString (EQUIP_PROPERTY.EQUIP_PROPERTY_DIZZY.ToString());

			obj =  this.transform.GetChild (0).gameObject;
			obj.SetActive (true);
			data = obj.GetComponent <EnchantTableData>();
			data.m_Label.text = GameConfig.GetString (EQUIP_PROPERTY.EQUIP_PROPERTY_DIZZY.ToString());

			EQUIP_PROPERTY count = EQUIP_PROPERTY.EQUIP_PROPERTY_FROZEN;
			//UI 상에 출력하진 않지만 수치가 붙은 프로퍼티가 출력되면 수치가 overlap 됨.
			for (index = 1; index < childCount; index++)
			{
				obj = this.transform.GetChild (index).gameObject;
				if (count <= EQUIP_PROPERTY.EQUIP_PROPERTY_SEAL) {
					obj.SetActive (true);
					data = obj.GetComponent <EnchantTableData>();
					data.m_Label.text = GameConfig.GetString (count.ToString());

					count++;
				}
				else {
					obj.SetActive (false);
					}
			}
		}
		else if (item.GetItemType () >= 2 && item.GetItemType () <= 6)
		{
			// Types 2 to 6 fill from row 0 with PHYICAL_IMMUNITY through DEBUFF_IMMUNITY; any
			// other type changes no rows but is still repositioned.
			EQUIP_PROPERTY count = EQUIP_PROPERTY.EQUIP_PROPERTY_PHYICAL_IMMUNITY;
			//UI 상에 출력하진 않지만 수치가 붙은 프로퍼티가 출력되면 수치가 overlap 됨.
			for (index = 0; index < childCount; index++)
			{
				obj = this.transform.GetChild (index).gameObject;
				if (count <= EQUIP_PROPERTY.EQUIP_PROPERTY_DEBUFF_IMMUNITY) {
					obj.SetActive (true);
					data = obj.GetComponent <EnchantTableData>();
					data.m_Label.text = GameConfig.GetString (count.ToString());
					count++;
				}
				else {
					obj.SetActive (false);
				}
			}
		}
		this.GetComponent<UITable>().repositionNow = true;
		
	}
}
