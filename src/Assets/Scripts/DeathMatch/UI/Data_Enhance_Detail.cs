/*
 * Fills the enhancement preview for one item. refresh first clears the fields, then has
 * EnhanceCalculate.Instance compute results for the item, then reads that singleton's fields to
 * show stat changes, price, required material and the reason enhancement is blocked. The order
 * matters because Calculate writes the attack flag, prices, material and status values that the
 * rest of refresh reads. The stat and price lines are filled only for a non-null item, while the
 * material and status lines are filled from whatever the calculator holds.
 */
using UnityEngine;

public class Data_Enhance_Detail : MonoBehaviour
{
    public UILabel Detail;
    public UISprite Icon1;
    public UISprite Icon2;
    public UISprite Icon1_background;
    public UISprite Icon2_background;
    public UIWidget Coins;
    public UIWidget Diamond;
    public UILabel lbl_icon1;
    public UILabel lbl_percentagy;
    public UILabel lbl_price;
    public UILabel Atk_Def;

    public void refresh(InvGameItem item)
    {
        Initialize();
        // Also called for a null item, so what Calculate leaves behind for null decides the
        // material and status sections.
        EnhanceCalculate.Instance.Calculate(item);
        if (item != null)
        {
            Detail.text = GameConfig.GetString("LBL_ENHANCERESULT");
            if (EnhanceCalculate.Instance.isAtk)
            {
                // Each stat line shows the current value, an arrow and the value at the next
                // level. The bracketed colour tags are NGUI markup, and [-] closes the last
                // colour.
                Atk_Def.text = "[fff000]" + GameConfig.GetString("TIP_ATK_LABEL") + ": " + EnhanceCalculate.Instance.GetAtkDefValue_B(item).ToString() + " --> " + EnhanceCalculate.Instance.GetAtkDefValue_A(item).ToString();
            }
            else
            {
                Atk_Def.text = "[00ff00]" + GameConfig.GetString("TIP_DEF_LABEL") + ": " + EnhanceCalculate.Instance.GetAtkDefValue_B(item).ToString() + " --> " + EnhanceCalculate.Instance.GetAtkDefValue_A(item).ToString();
            }

            // The HP suck value is the level's base figure times the hero level divided by 10,
            // shown for the current and the next enhance level.
            Atk_Def.text += "\n[00ff00]"+GameConfig.GetString("HP_SUCK_NAME")+": " + (EnhancePercent.GetHpSuck(item.EnhancedLevel) * Hero.MyHero.Level / 10).ToString() + " --> " + (EnhancePercent.GetHpSuck(item.EnhancedLevel + 1) * Hero.MyHero.Level / 10)+"[-]";

            Atk_Def.text += "\n[00ff00]" + GameConfig.GetString("TIP_PVP") + ": " + EnhancePercent.GetPVPDef(item.EnhancedLevel) + " --> " + EnhancePercent.GetPVPDef(item.EnhancedLevel + 1);

             // A discount of 0 means full price; any other value takes that percentage off. A
             // discount of 20 gives factor 0.8, so a price of 1000 shows as 800 after the int cast
             // truncates.
             float DiscountPrice = Hero.MyHero.EnhanceDiscount == 0? 1: (1 - Hero.MyHero.EnhanceDiscount / 100f);
             if (EnhanceCalculate.Instance.isCoins)
             {
                 Coins.enabled = true;
                 Diamond.enabled = false;
                 lbl_price.text = "[00ff00]" + ((int)(EnhanceCalculate.Instance.coins_price * DiscountPrice)) + "[-]";
             }
             else
             {
                 Coins.enabled = false;
                 Diamond.enabled = true;
                 lbl_price.text = "[00ff00]" + ((int)(EnhanceCalculate.Instance.Diamond_price * DiscountPrice)) + "[-]";
 
             }
        }


        // The material slot is hidden when the calculator names no first material.
        if (EnhanceCalculate.Instance.material_1 == null)
        {
            Icon1.enabled = false;
            lbl_icon1.enabled = false;
            Icon1_background.enabled = false;
        }
        else
        {
            Icon1.enabled = true;
            lbl_icon1.enabled = true;
            Icon1_background.enabled = true;
            Icon1.atlas = EnhanceCalculate.Instance.material_1.baseItem.iconAtlas;
            Icon1.spriteName = EnhanceCalculate.Instance.material_1.baseItem.iconName;
            Icon1_background.color = EnhanceCalculate.Instance.material_1 != null ? EnhanceCalculate.Instance.material_1.ItemColor : Color.white;
            Icon1.MakePixelPerfect();
            lbl_icon1.text = EnhanceCalculate.Instance.material_1.baseItem.name +"\n";
            // A count short of the requirement is tinted red, as in 3/5; 5/5 or more keeps the
            // default colour.
            if (EnhanceCalculate.Instance.Cur_matial1_count < EnhanceCalculate.Instance.Need_matial1_count)
            {
                lbl_icon1.text +="[ff0000]"+ EnhanceCalculate.Instance.Cur_matial1_count + "/" + EnhanceCalculate.Instance.Need_matial1_count;
            }
            else
            {
                lbl_icon1.text +=EnhanceCalculate.Instance.Cur_matial1_count + "/" + EnhanceCalculate.Instance.Need_matial1_count;
            }
        }

        // A reason is shown only when enhancement is blocked: having enough material reads as a
        // gold shortage, and anything else gets the general cannot-enhance text.
        if (!EnhanceCalculate.Instance.enhance_IsFullfill)
        {
            if (EnhanceCalculate.Instance.enhance_IsEnoughMaterial)
            {
                lbl_percentagy.text = GameConfig.GetString("LBL_CANNOTENHANCE_NOGOLD");
            }
            else
            {
                lbl_percentagy.text = GameConfig.GetString("LBL_CANNOTENHANCE");
            }
        }

    }

    /// <summary>
    /// Blanks the texts and hides the icon and currency widgets, so nothing from the previous item
    /// remains when refresh skips a section.
    /// </summary>
    private void Initialize()
    {
        Detail.text = string.Empty;
        Icon1.enabled = false;
        Coins.enabled = false;
        Diamond.enabled = false;
        lbl_icon1.text = string.Empty;
        lbl_percentagy.text = string.Empty;
        lbl_price.text = string.Empty;
        Atk_Def.text = string.Empty;
    }
}
