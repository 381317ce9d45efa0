/*
 * Keeps the inlay grid in step with the list from InsetStoneCalCulate.GetInsetStoneAmount. It adds
 * copies of the template or removes children until their number equals the list count. It then
 * binds each listed item to a child in list order and registers each child's check sprite with
 * UIInsetStonePanel.
 */
using UnityEngine;
public class InsetStoneGrid : MonoBehaviour
{

    public GameObject m_template;
    public InsetStoneGrid() { }

    public void RefreshGrid()
    {
        int beAdd = 0;
        // This call must come first, because it refills ItemListTemp, which the binding loop below
        // reads.
        int shouldLength = InsetStoneCalCulate.GetInsetStoneAmount();

        //查看前需要清楚 上次打开的CHECK
        UIInsetStonePanel.Instance.UIinsetstoneSlotcheck.Clear();
        int length = transform.childCount;

        if (shouldLength > length)
        {
            beAdd = shouldLength - length;
            if (beAdd > 0)
            {
                for (int i = 0; i < beAdd; i++)
                {
                    NGUITools.AddChild(gameObject, m_template);
                }
            }
        }
        else if (length > shouldLength)
        {
            beAdd = length - shouldLength;
            if (beAdd > 0)
            {
                for (int i = 0; i < beAdd; i++)
                {
                    // DestroyImmediate removes the child at once, so the next GetChild(0) returns
                    // a different child and childCount is right before binding. A deferred Destroy
                    // would leave it in place until the end of the frame.
                    DestroyImmediate(transform.GetChild(0).gameObject);
                }
            }
        }
        int k = 0;

        if (m_template != null)
        {
            
            InsetStoneSlot item = null;
            foreach(InvGameItem UIitem in ItemListTemp.Instance.ItemList.Values)
            {
                
                    // Child k matches the k-th list value. This depends on the resize above
                    // leaving exactly as many children as list entries.
                    GameObject go = transform.GetChild(k).gameObject;
                    k++;
                    item = go.GetComponent<InsetStoneSlot>();
                    if (item != null)
                    {
                        UIInsetStonePanel.Instance.UIinsetstoneSlotcheck.Add(item.UIcheck);
                    }
                    item.slot = UIitem.ItemUID;
                    item.icon.atlas = UIitem.baseItem.iconAtlas;
                    item.icon.spriteName = UIitem.baseItem.iconName;
                    item.icon.MakePixelPerfect();
                    item.background.color = UIitem != null ? UIitem.ItemColor : Color.white;
                    if (UIitem != null)
                    {
                        item.background.enabled = true;
                    }
                    else
                    {
                        item.background.enabled = false;
                    }
                    if (UIitem.IsOnEquip)
                    {
                        // Worn equipment shows "E". For stackable items this label is then
                        // replaced by the total count of that stone kind with the same bind state.
                        item.label.text = "E";
                    }
                    else
                    {
                        item.label.text = string.Empty;
                    }
                    if (item.UIIsBing != null)
                    {
                        if (UIitem.BindFlag == 1)
                        {
                            item.UIIsBing.enabled = true;
                        }
                        else
                        {
                            item.UIIsBing.enabled = false;
                        }
                    }
                    if (UIitem.IsStackable())
                    {
                        if (UIitem.BindFlag == 1)
                        {
                            item.label.text = Hero.MyHero.GetBingItemCountByBaseItemUID(UIitem.baseItem.uid, true).ToString();
                        }
                        else
                        {
                            item.label.text = Hero.MyHero.GetBingItemCountByBaseItemUID(UIitem.baseItem.uid, false).ToString();
                        }
                    }
                

                
            }
          
        }

        // All check sprites are registered before this call, so the panel can clear every one of
        // them at once.
        UIInsetStonePanel.Instance.DisableUIInsetstoneSlot();

        // Tells the NGUI table to lay out the added or removed children again.
        GetComponent<UITable>().repositionNow = true;
    }


}
