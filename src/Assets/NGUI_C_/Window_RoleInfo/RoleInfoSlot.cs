/*
 * Shows one row of the role-info window, either a section title or a name/value pair read from
 * Hero.MyHero. The inspector-set slot index picks the row kind, and updateItem(E_SLOT_TYPE) turns
 * it into text through GameConfig.GetString keys. The row is rebuilt when the component starts,
 * each time it is enabled, and whenever the hero raises an EQUIPMENT attribute change while the
 * object is active. setTitle and setAttribute switch between the two label layouts by toggling
 * which child objects are visible.
 */
using UnityEngine;

public class RoleInfoSlot : MonoBehaviour
{
	/// <summary>
	/// Row index set in the inspector; values 0 to 17 map to a row kind, and any other value leaves
	/// the labels as they were authored.
	/// </summary>
	public int slot;
	public UILabel LeftLabel;
	public UILabel RightLabel;
	public GameObject GroudImg;
	public UILabel TitleLabel;
	public GameObject TitleImg;

	private void Start()
	{
		// Subscribing here pairs with the removal in OnDestroy, so the hero's event never calls
		// into a destroyed row.
		Hero.MyHero.onAttrDataChanged += HandleHeroMyHeroonAttrDataChanged;
		updateItem();
	}
	private void OnDestroy()
	{
		Hero.MyHero.onAttrDataChanged -= HandleHeroMyHeroonAttrDataChanged;
	}
	/// <summary>
	/// Only EQUIPMENT changes refresh the row, so other attribute-change types do not update a row
	/// that is already shown.
	/// </summary>
	void HandleHeroMyHeroonAttrDataChanged(Hero.E_ATTR_DATA type)
	{
		if(type != Hero.E_ATTR_DATA.EQUIPMENT)
			return;
		
		if(this.gameObject.activeSelf == false)
			return;
		
		//是角色信息开着的时候才刷新
		
		updateItem();
	}

	/// <summary>
	/// Maps the numeric slot to a row kind and renders it, so the row order of the window is fixed
	/// by these case numbers.
	/// </summary>
	private void updateItem()
	{
		switch(slot)
		{
			case 0:
				updateItem(E_SLOT_TYPE.EST_HUD_SITUATION);
				break;
			case 1:
				updateItem(E_SLOT_TYPE.EST_TIP_HP);
				break;
			case 2:
				updateItem(E_SLOT_TYPE.EST_TIP_SP);
				break;
			case 3:
				updateItem(E_SLOT_TYPE.EST_TIP_NEXTLEV);
				break;
			case 4:
				updateItem(E_SLOT_TYPE.EST_TIP_GS);
				break;
			case 5:
				updateItem(E_SLOT_TYPE.EST_HUD_BASEATT);
				break;
			case 6:
				updateItem(E_SLOT_TYPE.EST_TIP_STR);
				break;
			case 7:
				updateItem(E_SLOT_TYPE.EST_TIP_VIT);
				break;
			case 8:
				updateItem(E_SLOT_TYPE.EST_TIP_INT);
				break;
			case 9:
				updateItem(E_SLOT_TYPE.EST_TIP_AGI);
				break;
			case 10:
				updateItem(E_SLOT_TYPE.EST_TIP_PVP);
				break;
			case 11:
				updateItem(E_SLOT_TYPE.EST_HP_SUCK);
				break;
			case 12:
				updateItem(E_SLOT_TYPE.EST_HUD_FIGHT);
				break;
			case 13:
				updateItem(E_SLOT_TYPE.EST_TIP_ATK);
				break;
			case 14:
				updateItem(E_SLOT_TYPE.EST_TIP_DEF);
				break;
			case 15:
				updateItem(E_SLOT_TYPE.EST_TIP_DODGE);
				break;
			case 16:
				updateItem(E_SLOT_TYPE.EST_TIP_CRT);
				break;
			case 17:
				updateItem(E_SLOT_TYPE.EST_TIP_MF);
				break;
		}
	}

	/// <summary>
	/// Every case ends in exactly one call to setTitle or setAttribute, and that call also sets
	/// which layout objects are visible.
	/// </summary>
	private void updateItem(E_SLOT_TYPE est)
	{
		switch(est)
		{
		case E_SLOT_TYPE.EST_HUD_SITUATION:
			{
				setTitle(GameConfig.GetString("HUD_SITUATION"));
				break;
			}
		case E_SLOT_TYPE.EST_TIP_HP:
			{
				// HP is truncated to an int before joining, so with HP 123.7 and MaxHP 500 the
				// value reads "123/500".
				setAttribute(GameConfig.GetString("TIP_HP"), (int)Hero.MyHero.HP + "/" +Hero.MyHero.MaxHP);
				//TIP_HP                       = 气血
				break;
			}
		case E_SLOT_TYPE.EST_TIP_SP:
			{
				setAttribute(GameConfig.GetString("TIP_SP"), (int)Hero.MyHero.MP + "/" + Hero.MyHero.MaxMP);
				//TIP_SP                       = 法术
				break;
			}
		case E_SLOT_TYPE.EST_TIP_NEXTLEV:
			{
				// Starts empty and receives exactly one append, either "MAX" or the remaining
				// experience.
				string  NextLevelNeed = string.Empty;
				if (Hero.MyHero.Level == 70)          //70级上限
				{
					NextLevelNeed += "MAX";
				}
				else
				{
					// Experience still needed is the level-up requirement minus current Exp; for
					// example, 1000 - 640 shows "360".
					NextLevelNeed += (Hero.MyHero.GetUpLevelExp()-Hero.MyHero.Exp).ToString();
				}
				setAttribute(GameConfig.GetString("TIP_NEXTLEV"), NextLevelNeed);
				//TIP_NEXTLEV                  = 升级所需 
				break;
			}
		case E_SLOT_TYPE.EST_TIP_GS:
			{
				setAttribute(GameConfig.GetString("TIP_GS"),Hero.MyHero.GetRoleGS().ToString());
				//TIP_GS                       = 战力
				break;
			}
		case E_SLOT_TYPE.EST_HUD_BASEATT:
			{
				setTitle(GameConfig.GetString("HUD_BASEATT"));
				//HUD_BASEATT                  = 基本属性
				break;
			}
		case E_SLOT_TYPE.EST_TIP_STR:
			{
				// A guild bonus of zero or less shows the bare stat. A positive bonus is prefixed
				// in parentheses, so a bonus of 5 on a stat of 40 reads "(GUILDADD text+5)40". The
				// rows that follow use the same pattern.
				if (Hero.MyHero.GuildAdd_HeroSTR <= 0)
				{
					setAttribute(GameConfig.GetString("TIP_STR"), Hero.MyHero.HeroSTR+string.Empty);
				}
				else
				{
					setAttribute(GameConfig.GetString("TIP_STR"),"("+GameConfig.GetString("GUILDADD")+"+"+Hero.MyHero.GuildAdd_HeroSTR+")"+Hero.MyHero.HeroSTR+string.Empty);
				}
				//TIP_STR                      = 力量
				break;
			}
		case E_SLOT_TYPE.EST_TIP_VIT:
			{
				if (Hero.MyHero.GuildAdd_HeroVIT <= 0)
				{
					setAttribute(GameConfig.GetString("TIP_VIT"),  Hero.MyHero.HeroVIT+string.Empty);
				}
				else
				{
					setAttribute(GameConfig.GetString("TIP_VIT"),"("+GameConfig.GetString("GUILDADD")+"+"+Hero.MyHero.GuildAdd_HeroVIT+")"+Hero.MyHero.HeroVIT+string.Empty);
				}
				//TIP_VIT                      = 体力
				break;
			}
		case E_SLOT_TYPE.EST_TIP_INT:
			{
				if (Hero.MyHero.GuildAdd_HeroINT <= 0)
				{
					setAttribute(GameConfig.GetString("TIP_INT"), Hero.MyHero.HeroINT+string.Empty);
				}
				else
				{
					setAttribute(GameConfig.GetString("TIP_INT"),"("+GameConfig.GetString("GUILDADD")+"+"+Hero.MyHero.GuildAdd_HeroINT+")"+Hero.MyHero.HeroINT+string.Empty );
				}
				//TIP_INT                      = 智力
				break;
			}
		case E_SLOT_TYPE.EST_TIP_AGI:
			{
				if (Hero.MyHero.GuildAdd_HeroAGI <= 0)
				{
					setAttribute(GameConfig.GetString("TIP_AGI"), Hero.MyHero.HeroAGI+string.Empty);
				}
				else
				{
					setAttribute(GameConfig.GetString("TIP_AGI"),"("+GameConfig.GetString("GUILDADD")+"+"+Hero.MyHero.GuildAdd_HeroAGI+")"+Hero.MyHero.HeroAGI+string.Empty );
				}
				//TIP_AGI                      = 敏捷
				break;
			}
		case E_SLOT_TYPE.EST_TIP_PVP:
			{
				if (Hero.MyHero.GuildAdd_PVP <= 0)
				{
					setAttribute(GameConfig.GetString("TIP_PVP"), Hero.MyHero.Attr_PVP+string.Empty);
				}
				else
				{
					setAttribute(GameConfig.GetString("TIP_PVP"),"("+GameConfig.GetString("GUILDADD")+"+"+Hero.MyHero.GuildAdd_PVP+")"+Hero.MyHero.Attr_PVP+string.Empty );
				}
				//TIP_PVP                      = PVP能力
				break;
			}
		case E_SLOT_TYPE.EST_HP_SUCK:
			{
				int hp_suck = 0;
				// Zero or negative HP_Suck is shown as 0, so the row never displays a negative
				// number.
				if (Hero.MyHero.HP_Suck > 0)
				{
					hp_suck = Hero.MyHero.HP_Suck;
				}
				setAttribute(GameConfig.GetString("HP_SUCK_NAME"), hp_suck.ToString());
				//HP_SUCK_NAME                 = 生命吸取
				break;
			}
		case E_SLOT_TYPE.EST_HUD_FIGHT:
			{
				setTitle(GameConfig.GetString("HUD_FIGHT"));
				//HUD_FIGHT                    = 战斗属性
				break;
			}
		case E_SLOT_TYPE.EST_TIP_ATK:
			{
				if (Hero.MyHero.GuildAdd_AtkPower <= 0)
				{
					setAttribute(GameConfig.GetString("TIP_ATK"), Hero.MyHero.HeroAttackPower+string.Empty);
				}
				else
				{
					setAttribute(GameConfig.GetString("TIP_ATK"),"("+GameConfig.GetString("GUILDADD")+"+"+Hero.MyHero.GuildAdd_AtkPower+")"+Hero.MyHero.HeroAttackPower+string.Empty );
				}
				//TIP_ATK                      = 攻击强度
				break;
			}
		case E_SLOT_TYPE.EST_TIP_DEF:
			{
				if (Hero.MyHero.GuildAdd_DefPower <= 0)
				{
					setAttribute(GameConfig.GetString("TIP_DEF"), Hero.MyHero.HeroDefPower+string.Empty);
				}
				else
				{
					setAttribute(GameConfig.GetString("TIP_DEF"),"("+GameConfig.GetString("GUILDADD")+"+"+Hero.MyHero.GuildAdd_DefPower+")"+Hero.MyHero.HeroDefPower+string.Empty );
				}
				//TIP_DEF                      = 防御强度
				break;
			}
		case E_SLOT_TYPE.EST_TIP_DODGE:
			{
				// For the percentage rows the bonus also carries a percent sign, so a bonus of 2
				// on 15 dodge reads "(GUILDADD text+2%)15%".
				if (Hero.MyHero.GuildAdd_HeroDodge <= 0)
				{
					setAttribute(GameConfig.GetString("TIP_DODGE"), Hero.MyHero.HeroDodge + "%");
				}
				else
				{
					setAttribute(GameConfig.GetString("TIP_DODGE"),"("+GameConfig.GetString("GUILDADD")+"+"+Hero.MyHero.GuildAdd_HeroDodge+"%)"+(Hero.MyHero.HeroDodge)+"%" );
				}
				//TIP_DODGE                    = 闪躲
				break;
			}
		case E_SLOT_TYPE.EST_TIP_CRT:
			{
				if (Hero.MyHero.GuildAdd_HeroCritical <= 0)
				{
					setAttribute(GameConfig.GetString("TIP_CRT"), Hero.MyHero.HeroCritical + "%");
				}
				else
				{
					setAttribute(GameConfig.GetString("TIP_CRT"),"("+GameConfig.GetString("GUILDADD")+"+"+Hero.MyHero.GuildAdd_HeroCritical+"%)"+(Hero.MyHero.HeroCritical)+"%" );
				}
				//TIP_CRT                      = 暴击
				break;
			}
		case E_SLOT_TYPE.EST_TIP_MF:
			{
				if (Hero.MyHero.GuildAdd_MF <= 0)
				{
					setAttribute(GameConfig.GetString("TIP_MF"), Hero.MyHero.MF + "%");
				}
				else
				{
					setAttribute(GameConfig.GetString("TIP_MF"),"("+GameConfig.GetString("GUILDADD")+"+"+Hero.MyHero.GuildAdd_MF+"%)"+(Hero.MyHero.MF)+"%" );
				}
				break;
			}
		}
	}

	/// <summary>
	/// Refreshes the row each time the window is reopened, because equipment events are ignored
	/// while the object is inactive.
	/// </summary>
	private void OnEnable()
	{
		if(this.gameObject.activeSelf == false)
			return;

		updateItem();
	}

	/// <summary>
	/// Hides the attribute labels and their background and shows only the title label and image.
	/// This lets one prefab serve as either a header or a data row.
	/// </summary>
	private void setTitle(string title)
	{
		LeftLabel.gameObject.SetActive(false);
		RightLabel.gameObject.SetActive(false);
		GroudImg.SetActive(false);
		TitleLabel.gameObject.SetActive(true);
		TitleImg.SetActive(true);
		TitleLabel.text = title;
	}
	/// <summary>
	/// Is the opposite of setTitle. Both methods set all five objects, so switching the kind of a
	/// slot never leaves parts of the previous layout visible.
	/// </summary>
	private void setAttribute(string leftWord,string rightWord )
	{
		LeftLabel.gameObject.SetActive(true);
		RightLabel.gameObject.SetActive(true);
		GroudImg.SetActive(true);
		TitleLabel.gameObject.SetActive(false);
		TitleImg.SetActive(false);
		LeftLabel.text = leftWord;
		RightLabel.text = rightWord;

	}
}
