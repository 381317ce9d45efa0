/*
 * Dialog for contributing an amount toward the guild holy. SetValue stores the holy info and shows
 * its name, progress and currency icon; OK checks the typed amount against the backpack, then
 * sends the contribution request and closes. SetValue must run before OK, since nothing is sent
 * while currentInfo is null.
 */
using UnityEngine;

public class Form_HolyContribution : MonoBehaviour
{
    [HideInInspector]
    public int ID;
    [HideInInspector]
    public int GuildID;
    public UILabel Name;
    public UILabel CurrentCompleted;
    public UIInput CurrencyValue;
    public UISprite spriteCurrency;
    int mCurrencyValue;
    GuildHolyInfo currentInfo=null;//一定不能为空

    private void On_OK_Click(GameObject go)
    {
        // Unparseable or non-positive input shows one error and an amount above the backpack count
        // of item 530001 shows another; e.g. typing 5 while holding 3 is refused.
        int.TryParse(CurrencyValue.text.Trim(), out mCurrencyValue);
        if (mCurrencyValue > 0)
        {
            int num = Hero.MyHero.HeroBackpack.GetItemAmount(530001);
           
            if (mCurrencyValue > num)
            {
                string txt = GameConfig.GetString("ID_Guild_Message_Holy_3");
                GameUIMessageBox.DoMessageOKBox(txt, null);
                return;
            }
            else if (currentInfo != null)
            {
                SendCmd();
                Hide_Form();
            }
        }
        else
        {
            string txt = "ID_Guild_Message_Skill_3";
            txt = GameConfig.GetString(txt);
            GameUIMessageBox.DoMessageOKBox(txt, null);
            return;
        }

    }

    void SendCmd()
    {
        if (mCurrencyValue > 0)
        {
            GuildlMsgHandler.Instance.RequestGuild_Contribute_Holy(mCurrencyValue);
        }
    }

    void On_Cancel_Click(GameObject go)
    {
        Hide_Form();
    }

    void Hide_Form()
    {
        this.gameObject.SetActive(false);
    }

    public void SetValue(GuildHolyInfo info)
    {
        ID = info.ID;
        GuildID = info.GuildID;
        this.currentInfo = info;
        if (this.Name != null)
        {
            this.Name.text = info.Name;
        }
        if (this.CurrentCompleted != null)
        {
            // Shown as completed over required, e.g. 40/100.
            this.CurrentCompleted.text = string.Empty + info.CurrentCompleted + "/" + info.CurrencyValue;
        }
        if (spriteCurrency != null)
        {
            spriteCurrency.spriteName = FormCommonDatas.Instance.GetCurrencySpriteName(info.Currency);
        }
    }

}
