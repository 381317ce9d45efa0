/*
 * Shows or hides rows of an NGUI item-detail table according to what their detail labels hold. A
 * row is shown when its paired label text is non-empty, and hidden otherwise. The
 * equipment-property row instead depends on the passed item. Hidden rows among the first six are
 * counted, and that count becomes blank-line padding in a filler label. The sibling UITable is
 * then flagged to re-lay out.
 */
using UnityEngine;

public class UIDetailDisableTween : MonoBehaviour
{
	public	GameObject	table1;
	public	GameObject	table1_detail;
	public	GameObject	table2;
	public	GameObject	table2_detail;
	public	GameObject	table3;
	public	GameObject	table3_detail;
	public	GameObject	table4;
	public	GameObject	table4_detail;
	public	GameObject	table5;
	public	GameObject	table5_detail;
	public	GameObject	table6;
	public	GameObject	table6_detail;
	public	GameObject	table7_fix;
	public GameObject	table9;			// 열쇠
	public GameObject	table9_detail;
	public GameObject	table10;
	public GameObject	table10_detail;
	public GameObject	table7_godbless;
	public GameObject	table7_godbless_detail;

	public	void	DisableTween (InvGameItem m_item)
	{
		// Counts hidden rows. Only increments made before the padding loop change the filler text.
		int count = 0;

		// 스킬 강화석
		if ( table1 != null && table1_detail != null ) {
			// A missing row or detail object skips the row entirely, leaving its active state as
			// it was and not adding to the count.
			if (table1_detail.GetComponent<UILabel> ().text != string.Empty)
				table1.SetActive (true);
			else {
				table1.SetActive (false);
				count += 1;
			}
		}
			
		// 최종강화수치
		if ( table2 != null && table2_detail != null ) {
			if (table2_detail.GetComponent<UILabel> ().text != string.Empty)
				table2.SetActive (true);
			else {
				table2.SetActive (false);
				count += 1;
			}
		}

		// 파괴하기.
		if ( table3 != null && table3_detail != null ) {
			if (table3_detail.GetComponent<UILabel> ().text != string.Empty)
				table3.SetActive (true);
			else {
				table3.SetActive (false);
				count += 1;
			}
		}

		// 판매자.
		if ( table4 != null && table4_detail != null ) {
			if (table4_detail.GetComponent<UILabel> ().text != string.Empty)
				table4.SetActive (true);
			else {
				table4.SetActive (false);
				count += 1;
			}
		}

		// 판매가격
		if ( table5 != null && table5_detail != null ) {
			if (table5_detail.GetComponent<UILabel> ().text != string.Empty)
				table5.SetActive (true);
			else {
				table5.SetActive (false);
				count += 1;
			}
		}

		if ( table6 != null && table6_detail != null ) {
			// Shown only for a non-null item with at least one equip property whose base type is
			// below 14 and not 10. For example, type 12 shows the row, while types 10 and 14 hide
			// it.
			if (m_item != null && m_item.EquipProperty.Count > 0 && m_item.baseItem.type != 10 && m_item.baseItem.type < 14)
				table6.SetActive (true);
			else {
				table6.SetActive (false);
				count += 1;
			}
		}

		// The filler is cleared first so padding never accumulates across repeated calls.
		if ( table7_fix != null )
			table7_fix.GetComponent<UILabel>().text = string.Empty;
		this.GetComponent<UITable>().repositionNow = true;
		if ( table7_fix != null )
		{
			// Adds three newlines per hidden row. For example, two hidden rows give six newlines.
			for (int i = 0; i < count; i++)
			{
				table7_fix.GetComponent<UILabel>().text += "\n\n\n";


			}
		}

		// 열쇠
		if ( table9 != null && table9_detail != null ) {
			if (table9_detail.GetComponent<UILabel> ().text != string.Empty)
				table9.SetActive (true);
			else {
				table9.SetActive (false);
				// From here on, increments come after the padding is built, so these rows never
				// add filler.
				count += 1;
			}
		}


		// 명품 타입
		if ( table10 != null && table10_detail != null ) {
			if (table10_detail.GetComponent<UILabel> ().text != string.Empty)
				table10.SetActive (true);
			else {
				table10.SetActive (false);
				count += 1;
			}
		}

		// 신의 가호
		if ( table7_godbless != null && table7_godbless_detail != null ) {
			if (table7_godbless_detail.GetComponent<UILabel> ().text != string.Empty)
				table7_godbless.SetActive (true);
			else {
				table7_godbless.SetActive (false);
				count += 1;
			}
		}

		// Requested again so the table picks up the active-state changes made after the first
		// request.
		this.GetComponent<UITable>().repositionNow = true;
	}
}
