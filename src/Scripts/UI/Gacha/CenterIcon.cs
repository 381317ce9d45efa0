/*
 * Drives the centre icon of the gacha screen. On each enable it hides its widgets, zeroes its
 * stored item values and fills a pool from the small-prize lists. randomSet then shows a random
 * pool entry with a random quality colour, while ComfirmSet shows a given item with its own
 * quality and count. The last instance to run Awake is exposed statically through Instace.
 */
using System.Collections.Generic;
using UnityEngine;

public class CenterIcon : MonoBehaviour
{
    public UISprite quality;
    public UISprite Icon;
    public UILabel Num;
    public UISprite background;

    private List<GaqiaSmallManagerBase> temp_Icons=new List<GaqiaSmallManagerBase>();

    public int ItemUID
    {
        get;
        set;
    }
    public int ItemCount
    {
        get;
        set;
    }
    public int IsBig_ItemUID
    {
        get;
        set;
    }
    public int IsBig_ItemCount
    {
        get;
        set;
    }
    public byte IsBigIcon
    {
        get;
        set;
    }
    public static CenterIcon mInstance;

    public static CenterIcon Instace
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;
    }

    void OnEnable()
    {
        Inisialize();
        temp_Icons.Clear();
        // Reads indices 0 to 7 of each list, so each list must hold at least eight entries. The
        // pool ends with 24 entries, interleaved copper, silver, gold.
        for (int i = 0; i < 8; i++)
         {
             temp_Icons.Add(GameConfig.Instance.GaqiasmallDB.GetCopperList()[i]);
             temp_Icons.Add(GameConfig.Instance.GaqiasmallDB.GetSilverList()[i]);
             temp_Icons.Add(GameConfig.Instance.GaqiasmallDB.GetGoldList()[i]);
         }
    }

    public void randomSet()
    {
        if (temp_Icons.Count>0)
        {
            int index = Random.Range(0, temp_Icons.Count);
            ItemBase item = GameConfig.Instance.ItemDatabase.FindItemByID(temp_Icons[index].UID);
            Icon.atlas = item.iconAtlas;
            if (Icon.atlas != null)
            {
                Icon.spriteName = item.iconName;
                Icon.MakePixelPerfect();

                // Random.Range with ints excludes the upper bound, so the quality passed is 0 to 4
                // and need not match the item.
                int count = Random.Range(0, 5);
                quality.color = Tools.GetColorByQuality(count);
                Num.text = string.Empty;

                quality.enabled = true;
                Icon.enabled = true;
                Num.enabled = true;
                background.enabled = true;
            }
        }
    }
    public void ComfirmSet(int UID, int count)
    {
        ItemBase item = GameConfig.Instance.ItemDatabase.FindItemByID(UID);
        Icon.atlas = item.iconAtlas;
        if (Icon.atlas != null)
        {
            Icon.spriteName = item.iconName;
            Icon.MakePixelPerfect();

            quality.color = Tools.GetColorByQuality(item.quality);

            // A count of zero or less leaves the number blank.
            if (count > 0)
            {
                Num.text = count.ToString();
            }
            else
            {
                Num.text = string.Empty;
            }

            quality.enabled = true;
            Icon.enabled = true;
            Num.enabled = true;
            background.enabled = true;
        }
    }

    /// <summary>
    /// Num stays enabled but its text is emptied, so nothing shows until a set method fills it. The
    /// five stored values return to zero on every enable.
    /// </summary>
    void Inisialize()
    {
        ItemUID = 0;
        ItemCount = 0;
        IsBig_ItemUID = 0;
        IsBig_ItemCount = 0;
        IsBigIcon = 0;

        quality.enabled = false;
        Icon.enabled = false;
        background.enabled = false;
        Num.text = string.Empty;
    }
}
