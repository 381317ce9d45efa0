/*
 * Fills a guild member detail panel and turns a column-keyed server reply into a
 * GuildMemberDetailInfo. ShowDetail takes the player name and profession icon from the row
 * currently selected in FormBaseInfo_TabB. It takes the level and stats from Hero.MyHero and
 * writes only labels assigned in the Inspector. GetInfo works on its own without touching any UI,
 * and it returns an object whose fields keep their defaults for any column the reply lacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class FormGuildBaseInfo_TabB_Detail : MonoBehaviour
{
    public UISprite iconProfession;
    public UILabel txtRoleName;
    public UILabel txtGrade;
    public UILabel txtProfession;
    public UILabel txtHP;
    public UILabel txtMP;
    public UILabel txtForce;
    public UILabel txtPhysique;
    public UILabel txtIntellect;
    public UILabel txtAgility;
    public UILabel txtAttack;
    public UILabel txtDefense;
    public UILabel txtEvadeValue;
    public UILabel txtCTRate;

    /// <summary>
    /// Singleton slot set in Awake. It is null before then, and the last instance to wake replaces
    /// any earlier one.
    /// </summary>
    private static FormGuildBaseInfo_TabB_Detail _Instance = null;
    public static FormGuildBaseInfo_TabB_Detail Instance { get { return _Instance; } }
    void Awake()
    {
        _Instance = this;
    }
    public void ShowDetail(MessageEventInfo rInfo)
    {
        if (txtRoleName != null)
        {
            // FormBaseInfo_TabB.Instance.currentRow must be set whenever this label or the
            // profession icon is assigned, because both read it directly.
            txtRoleName.text = FormBaseInfo_TabB.Instance.currentRow.txtPlayerName.text;
        }
        if (txtGrade != null)
        {
            // The level comes from the local hero and not from the selected row.
            txtGrade.text = "LV " + Hero.MyHero.Level;
        }
        if (iconProfession != null)
        {
            int profession = FormBaseInfo_TabB.Instance.currentRow.Profession;
            iconProfession.spriteName = FormCommonDatas.Instance.GetProfessionSpriteName(profession);
        }

        if (txtProfession != null)
        {
            // The profession label is cleared, so the profession appears only as the icon.
            txtProfession.text = string.Empty;
        }
        if (txtHP != null)
        {
            // The cast truncates toward zero, so an HP of 153.7 shows as "153".
            txtHP.text = ((int)Hero.MyHero.HP) + string.Empty;
        }
        if (txtMP != null)
        {
            txtMP.text = ((int)Hero.MyHero.MP) + string.Empty;
        }
        if (txtForce != null)
        {
            txtForce.text = string.Empty + Hero.MyHero.HeroSTR;
        }
        if (txtPhysique != null)
        {
            txtPhysique.text = string.Empty + Hero.MyHero.HeroVIT;
        }
        if (txtIntellect != null)
        {
            txtIntellect.text = string.Empty + Hero.MyHero.HeroINT;
        }
        if (txtAgility != null)
        {
            txtAgility.text = string.Empty + Hero.MyHero.HeroAGI;
        }
        if (txtAttack != null)
        {
            txtAttack.text = string.Empty + Hero.MyHero.HeroAttackPower;
        }
        if (txtDefense != null)
        {
            txtDefense.text = string.Empty + Hero.MyHero.HeroDefPower;
        }
        if (txtEvadeValue != null)
        {
            txtEvadeValue.text = string.Empty + Hero.MyHero.HeroDodge;
        }
        if (txtCTRate != null)
        {
            // A percent sign is appended to the critical value, so 12 becomes "12%".
            txtCTRate.text = string.Empty + Hero.MyHero.HeroCritical + "%";
        }
    }

    public GuildMemberDetailInfo GetInfo(MessageEventInfo receiveInfo)
    {
        GuildMemberDetailInfo rInfo = new GuildMemberDetailInfo();
        // An empty dictionary skips the loop and returns a blank info object.
        if (receiveInfo.dict.Count > 0)
        {
            foreach (KeyValuePair<int, object> rKeyValue in receiveInfo.dict)
            {
                // Each entry is matched against one DBColumn, and keys that match none are
                // ignored. Every value is stored as its ToString text, so a null value throws
                // here.
                if (rKeyValue.Key == (int)DBColumn.PlayerName)
                {
                    rInfo.PlayerRoleName = rKeyValue.Value.ToString();
                }
                else if (rKeyValue.Key == (int)DBColumn.Grade)
                {
                    rInfo.Grade = rKeyValue.Value.ToString();
                }
                else if (rKeyValue.Key == (int)DBColumn.Profession)
                {
                    rInfo.Profession = rKeyValue.Value.ToString();
                }
                else if (rKeyValue.Key == (int)DBColumn.HP)
                {
                    rInfo.HP = rKeyValue.Value.ToString();
                }
                else if (rKeyValue.Key == (int)DBColumn.MP)
                {
                    rInfo.MP = rKeyValue.Value.ToString();
                }
                else if (rKeyValue.Key == (int)DBColumn.Force)
                {
                    rInfo.Force = rKeyValue.Value.ToString();
                }
                else if (rKeyValue.Key == (int)DBColumn.Physique)
                {
                    rInfo.Physique = rKeyValue.Value.ToString();
                }
                else if (rKeyValue.Key == (int)DBColumn.Intellect)
                {
                    rInfo.Intellect = rKeyValue.Value.ToString();
                }
                else if (rKeyValue.Key == (int)DBColumn.Agility)
                {
                    rInfo.Agility = rKeyValue.Value.ToString();
                }
                else if (rKeyValue.Key == (int)DBColumn.Attack)
                {
                    rInfo.Attack = rKeyValue.Value.ToString();
                }
                else if (rKeyValue.Key == (int)DBColumn.Defense)
                {
                    rInfo.Defense = rKeyValue.Value.ToString();
                }
                else if (rKeyValue.Key == (int)DBColumn.EvadeValue)
                {
                    rInfo.EvadeValue = rKeyValue.Value.ToString();
                }
                else if (rKeyValue.Key == (int)DBColumn.CTRate)
                {
                    rInfo.CTRate = rKeyValue.Value.ToString();
                }
                else if (rKeyValue.Key == (int)DBColumn.GuildMemberID)
                {
                    rInfo.GuildMemberID = rKeyValue.Value.ToString();
                }
            }
        }
        return rInfo;
    }

}
