/*
 * Fills this object with copies of the template, laid out as a grid of numbered slots, when the
 * component starts. It stops after maxItemCount slots and stretches the background to cover the
 * area used.
 */
using UnityEngine;

public class RoleInfoElement : MonoBehaviour
{
	public GameObject template;
	public UIWidget background;
	public int maxItemCount = 8;  //最大有多少Slot,这几是未来扩展用的,如果未来一排不可能全排满了，比如排4个,就需要最外层的Layout每行做调整,而不是单纯的加Y
	public int maxRows = 4;
	public int maxColumns = 4;
	public int spacing = 128;
	public int LineSpacing = 100;
	public int padding = 10;

	private void Start()
	{
		if (template != null)
		{
			int itemIndex = 0;
			Bounds b = new Bounds();

			for (int y = 0; y < maxRows; ++y)
			{
				for (int x = 0; x < maxColumns; ++x)
				{
					GameObject go = NGUITools.AddChild(gameObject, template);
					Transform t = go.transform;
					                                                                                                              
					// Places each slot at the centre of its cell. With padding 10, spacing 128 and
					// LineSpacing 100, the cell at x=0, y=0 lands at (74, -60).
					t.localPosition = new Vector3(padding + (x + 0.5f) * spacing, -padding - (y + 0.5f) * LineSpacing, 0f);

					RoleInfoSlot slot = go.GetComponent<RoleInfoSlot>();
					slot.slot = itemIndex;

					// The new Bounds starts at the origin, so its size runs from there to the far
					// corner of the last cell. After the first cell this is (148, 120, 0).
					b.Encapsulate( new Vector3(padding * 2f + (x+1) * spacing, -padding * 2f - (y+1) * LineSpacing, 0f));
					
					// With the defaults of 8 items and 4 columns, only two of the four rows are
					// filled.
					if(++itemIndex >= maxItemCount)
					{
						if (background != null) background.transform.localScale = b.size;
						return;
					}
				}
			}
			if (background != null) background.transform.localScale = b.size;
		}
	}
}
