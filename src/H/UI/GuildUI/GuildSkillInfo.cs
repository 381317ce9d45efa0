/*
 * Plain data holder for one guild skill entry. Each property reads and writes its backing field
 * with no checks or side effects, so whatever fills it is responsible for keeping related fields
 * consistent.
 */
using UnityEngine;
using System;


public class GuildSkillInfo 
{
	#region 模型属性
	private int _ID;//技能表里面ID;
	private int _GuildID;
	private int _SkillID;//自定义技能ID
	private int _CurrentCompleted;//当前进度,未完成时给出
	/// <summary>
	/// String fields start empty rather than null, so display code can read Name, Effect and
	/// PreSkillName before they are set.
	/// </summary>
	private string _Name = string.Empty;
	private string _Effect = string.Empty;
	private int _NeedGuildLevel;//研发所需军团等级
	private int _NeedReputationLevel;//研发所需声望等级
	/// <summary>
	/// PreSkill and PreSkillName are set separately, and nothing here keeps them in step.
	/// </summary>
	private int _PreSkill;//前置技能
	private string _PreSkillName = string.Empty;//前置技能名称
	private int _Currency;//研发消耗货币类型
	private int _CurrencyValue;//研发所需货币值
	/// <summary>
	/// Guild level and reputation are held as text, unlike the numeric NeedGuildLevel and
	/// NeedReputationLevel, so comparing them means parsing first.
	/// </summary>
	private string guildCurrentLevel = string.Empty;//军团科技等级
	private string myReputation = string.Empty;//我的军团声望
	private int _CurrentPage;//表格当前页
	/// <summary>
	/// Stored as an int rather than a bool, and nothing here limits it to 0 or 1.
	/// </summary>
	private int _IsCompleted;
	/// <summary>
	/// The only field with a nonzero default: a new instance assumes a single level unless told
	/// otherwise.
	/// </summary>
	private int _SkillLevelMax = 1;
	private int _Type;

	public int ID
	{
		get {
			return this._ID;
		}
		set {
			this._ID = value;
		}
	}

	public int GuildID
	{
		get {
			return this._GuildID;
		}
		set {
			this._GuildID = value;
		}
	}

	public int SkillID
	{
		get {
			return this._SkillID;
		}
		set {
			this._SkillID = value;
		}
	}

	public int CurrentCompleted
	{
		get {
			return this._CurrentCompleted;
		}
		set {
			this._CurrentCompleted = value;
		}
	}

	public string Name
	{
		get {
			return this._Name;
		}
		set {
			this._Name = value;
		}
	}

	public string Effect
	{
		get {
			return this._Effect;
		}
		set {
			this._Effect = value;
		}
	}

	public int NeedGuildLevel
	{
		get {
			return this._NeedGuildLevel;
		}
		set {
			this._NeedGuildLevel = value;
		}
	}

	public int NeedReputationLevel
	{
		get {
			return this._NeedReputationLevel;
		}
		set {
			this._NeedReputationLevel = value;
		}
	}

	public int PreSkill
	{
		get {
			return this._PreSkill;
		}
		set {
			this._PreSkill = value;
		}
	}

	public string PreSkillName
	{
		get {
			return this._PreSkillName;
		}
		set {
			this._PreSkillName = value;
		}
	}

	public int Currency
	{
		get {
			return this._Currency;
		}
		set {
			this._Currency = value;
		}
	}

	public int CurrencyValue {
		get { return this._CurrencyValue; }
		set { this._CurrencyValue = value; }
	}

	public string GuildCurrentLevel {
		get { return this.guildCurrentLevel; }
		set { this.guildCurrentLevel = value; }
	}

	public string MyReputation {
		get { return this.myReputation; }
		set { this.myReputation = value; }
	}

	public int CurrentPage {
		get { return this._CurrentPage; }
		set { this._CurrentPage = value; }
	}

	public int IsCompleted {
		get { return this._IsCompleted; }
		set { this._IsCompleted = value; }
	}

	public int SkillLevelMax {
		get { return this._SkillLevelMax; }
		set { this._SkillLevelMax = value; }
	}

	public int Type {
		get { return this._Type; }
		set { this._Type = value; }
	}
    #endregion
}
