/*
 * Works out, for one equipment item, the figures an enhance panel shows: the attack or defence
 * value before and after the next level, the coin cost, the first material and its counts, whether
 * the hero can afford it, and a success label. Calculate first resets every result through
 * Initialize and then fills them in. The results live in public properties on the shared static
 * Instance, so each call overwrites the previous item's figures. The other public methods format
 * base, final and downgrade rates from the EnhancePercent table, and Calcul_R_ItemAmount rebuilds
 * ItemListTemp.
 */
using UnityEngine;

public class EnhanceCalculate {
 	
	// Stone UID store to determine different Stone's role;
	private const int smallstoneUID = 440001;
	private const int middlestoneUID = 440011;
	private const int bigstoneUID = 440021;
	private const int allstoneUID = 440031;
	
	public EnhanceCalculate() {}
	
	public static EnhanceCalculate Instance = new EnhanceCalculate();
	
	/// <summary>
	/// Indexed by the target level EnhancedLevel+1 when pricing, so its entries cover target levels
	/// up to 12.
	/// </summary>
	private static readonly float[] COST_ENHANCE_MODULUS = new float [] {
		0.0f, 0.5f, 1.0f, 1.5f, 2.0f, 3.0f, 4.0f, 5.0f, 6.0f, 8.0f, 10.0f, 12.0f, 15.0f,
	};
	
	// initialize the basic Data;
	private void Initialize()
	{
		// Every result is zeroed first, so figures that do not apply to this item (defence values
		// on an attack item, for example) read 0 instead of the last item's numbers.
		Atk_ehvalue_After = 0;
		Def_ehvalue_After = 0;
		
		Atk_ehvalue_Before = 0;
		Def_ehvalue_Before = 0;
		
		Diamond_price = 0;
		
		coins_price = 0;
		
		Cur_matial1_count  = 0;
		Need_matial1_count = 0;
		
		Cur_matial2_count  = 0;
		Need_matial2_count = 0;
		
		isCoins = true;
		
		isAtk = true;
		
		material_1 = null;
		
		enhance_IsFullfill = false; 
		
		enhance_IsEnoughMaterial = false;
		
		SuccessPercentage_B = string.Empty;
		
		ItemAmount = 0;
	}
	
	// calculate Item's data;
	public void Calculate(InvGameItem item)
	{
		
		// A null item returns before Initialize, so the previous item's results stay in place.
		if(item == null)
			return ;
		
		Initialize();
		
		// atk;
		if(item.Atkvalue > 0)
		{
			isAtk = true;
			
			Atk_ehvalue_After = GetAtkDefValue_A(item);
			Atk_ehvalue_Before = GetAtkDefValue_B(item);
		}
		
		// def;
		if(item.DefValue > 0)
		{
		    // When both Atkvalue and DefValue are positive, this branch runs last, so isAtk ends
		    // false.
		    isAtk = false;
			
			Def_ehvalue_After = GetAtkDefValue_A(item);
			Def_ehvalue_Before = GetAtkDefValue_B(item);
		}
		
		// enhance ONE price;
		if(item.EnhancedLevel+1 < 7)
		{
			isCoins = true;
			
			// Target levels below 7 use base 3000 and factor 15. Example: internal level 20, part
			// and quality moduli 1, level 2 going to 3 (modulus 1.5) gives 3000 + 15*20*1.5 =
			// 3450.
			coins_price = (int) (3000 + 15 * (float)(item.ItemInternalLevel) * Tools.COST_EPART_MODULUS[(int)item.baseItem.slot] * Tools.COST_QUALITY_MODULUS[item.ItemQuality] * COST_ENHANCE_MODULUS[item.EnhancedLevel + 1]);
		}
		else
		{
			isCoins = true;
			
			// Target levels 7 and up use base 50000 and factor 25. Example: internal level 20,
			// moduli 1, level 6 going to 7 (modulus 5.0) gives 50000 + 25*20*5 = 52500.
			coins_price = (int) (50000 + 25 * (float)(item.ItemInternalLevel) * Tools.COST_EPART_MODULUS[(int)item.baseItem.slot] * Tools.COST_QUALITY_MODULUS[item.ItemQuality] * COST_ENHANCE_MODULUS[item.EnhancedLevel + 1]);
		}
		
		// determin material1 matrix
		// material;
		if(GetMaterial1ID(item.ItemQuality, item.EnhancedLevel) != 0)
		{
			// An id of 0 means no config row matched quality and target level, so no material item
			// is shown.
			material_1 = InvGameItem.createNewItem(GetMaterial1ID(item.ItemQuality, item.EnhancedLevel), 0, false);
		}
		else
		{
			material_1 = null;
		}
		
		Cur_matial1_count = Hero.MyHero.HeroBackpack.GetItemAmount(GetMaterial1ID(item.ItemQuality, item.EnhancedLevel));
		Need_matial1_count = GetNeedNum1ID(item.ItemQuality, item.EnhancedLevel);
		
		// If no config row matched, Need is 0 and any owned count passes. Both price branches
		// below apply the same gold check.
		if(Cur_matial1_count >= Need_matial1_count)
		{
			enhance_IsEnoughMaterial = true;
			if(item.EnhancedLevel+1 < 7)
			{
				if(Hero.MyHero.Gold >= coins_price)
				{
					enhance_IsFullfill = true;
				}
				else
				{
					enhance_IsFullfill = false;
				}
			}
			else
			{
				if(Hero.MyHero.Gold >= coins_price)
				{
					enhance_IsFullfill = true;
				}
				else
				{
					enhance_IsFullfill = false;
				}
			}
		}
		
		else
		{
			enhance_IsFullfill = false;
			enhance_IsEnoughMaterial = false;
		}
		
		
		// 计算成功率
		SuccessPercentage_B = Calcul_R_Percentage(item,0);
	}
	
	// 强化属性计算器
	public int GetAtkDefValue_A(InvGameItem item)
	{
		
		// Uses the EnhancePercent row for the next level, EnhancedLevel+1, to give the
		// after-enhance value. Without such a row it returns the raw value.
		int index = 0;
		
		// 强化物品的属性根据物品的强化等级计算
		
		// 攻击类型的装备和强化石;
		if(item.Atkvalue > 0)
		{
			// 非直接增益型的基础计算方式
			if(EnhancePercent.m_Enhance_P.ContainsKey(item.EnhancedLevel+1))
			{
				index = Hero.WaterRule(item.Atkvalue,EnhancePercent.m_Enhance_P[item.EnhancedLevel+1].m_AtkWaterRule);
			}
			else
			{
				index = item.Atkvalue;
			}
		}
		
		// 防御类型的装备和强化石
		if(item.DefValue > 0)
		{
			// 非直接增益型的基础计算方式
			if(EnhancePercent.m_Enhance_P.ContainsKey(item.EnhancedLevel+1))
			{
				// If the item has both values, the defence result replaces the attack one.
				index = Hero.WaterRule(item.DefValue,EnhancePercent.m_Enhance_P[item.EnhancedLevel+1].m_DefWaterRule);
			}
			else
			{
				index = item.DefValue;
			}
		}
		
		return index;
	}
	
	/// <summary>
	/// Same as GetAtkDefValue_A, but it reads the row for the current level, giving the value
	/// before enhancing.
	/// </summary>
	public int GetAtkDefValue_B(InvGameItem item)
	{
		int index = 0;
		
		// 攻击类型的装备和强化石
		if(item.Atkvalue > 0)
		{
			// 计算方式不同，这里应该包含是否是直接增益型的
			if(EnhancePercent.m_Enhance_P.ContainsKey(item.EnhancedLevel))
			{
				index = Hero.WaterRule(item.Atkvalue,EnhancePercent.m_Enhance_P[item.EnhancedLevel].m_AtkWaterRule);
			}
			else
			{
				index = item.Atkvalue;
			}
		}
		
		// 防御类型的装备和强化石
		if(item.DefValue > 0)
		{
			// 计算方式不同，这里应该包含是否是直接增益型的
			if(EnhancePercent.m_Enhance_P.ContainsKey(item.EnhancedLevel))
			{
				index = Hero.WaterRule(item.DefValue,EnhancePercent.m_Enhance_P[item.EnhancedLevel].m_DefWaterRule);
			}
			else
			{
				index = item.DefValue;
			}
		}
		
		return index;
	}
	
	// 成功率计算器
	private string Calcul_R_Percentage(InvGameItem item,int stone)
	{
		string index = string.Empty;
		
		// The stone argument lowers the level used to pick the label, and Calculate passes 0.
		int number = item.EnhancedLevel - stone;
		
		// 计算VIP附加值部分
		int value3 = 0;
		
		if(GameConfig.Instance.VipConfiger.GetVipPow(Hero.MyHero.VipLevel, EVipPowType.EVPT_ENHANCE_RATE, out value3))
		{
			// VIP power is added in whole tens by integer division. Example: level 4 with value 25
			// gives 4 + 2 = 6, which selects LBL_FULLSUCCESS4. A higher number picks a lower label
			// suffix. Anything at or below 0 maps to suffix 10, and 9 or more maps to suffix 1.
			number = number + value3/10;
		}

		if( number <= 0)
		{
			index = GameConfig.GetString("LBL_FULLSUCCESS10");
		}
		if( number == 1)
		{
			index = GameConfig.GetString("LBL_FULLSUCCESS9");
		}
		if( number == 2)
		{
			index = GameConfig.GetString("LBL_FULLSUCCESS8");
		}
		if( number == 3)
		{
			index = GameConfig.GetString("LBL_FULLSUCCESS7");
		}
		if( number == 4)
		{
			index = GameConfig.GetString("LBL_FULLSUCCESS6");
		}
		if( number == 5)
		{
			index = GameConfig.GetString("LBL_FULLSUCCESS5");
		}
		if( number == 6)
		{
			index = GameConfig.GetString("LBL_FULLSUCCESS4");
		}
		if( number == 7)
		{
			index = GameConfig.GetString("LBL_FULLSUCCESS3");
		}
		if( number == 8)
		{
			index = GameConfig.GetString("LBL_FULLSUCCESS2");
		}
		if( number >= 9)
		{
			index = GameConfig.GetString("LBL_FULLSUCCESS1");
		}
		
		return index;
	}
	
	// 计算装备栏中有多少可以强化的物品
	public int Calcul_R_ItemAmount()
	{
		// Returns the count only and does not write the ItemAmount property.
		int number = 0;
		
		// 清除表中的数据
		ItemListTemp.Instance.ClearData();
		
		// 添加物品清单
		// 背包中的物品
		for(int i =0; i< Hero.MyHero.HeroBackpack.MaxCountOfBackpack; i ++)
		{
			InvGameItem item = Hero.MyHero.HeroBackpack.GetItemByIndex(i);
			
			// Items at level 12 or higher are left out. The attack/defence check reads baseItem
			// values, not the item's own values.
			if(item != null && item.EnhancedLevel < 12)
			{
				if(item.baseItem.atkValue > 0 || item.baseItem.defValue > 0)
				{
					// 判断字典中有没有包含这个物品 没有包含才增添物品，否则什么都不做
					if(ItemListTemp.Instance.ItemList.ContainsKey(item.ItemUID) == false)
					{
						ItemListTemp.Instance.ItemList.Add(item.ItemUID,item);
						
						number ++;
					}
				}
			}
		}
		
		// 装备栏中的物品
		for(int i = 0; i < Hero.MyHero.myRoleData.Equipments.Length;i++)
		{
			InvGameItem item = Hero.MyHero.myRoleData.Equipments[i];
			
			if(item != null && item.EnhancedLevel < 12)
			{
				if(item.baseItem.atkValue > 0 || item.baseItem.defValue > 0)
				{
					// 判断字典中有没有包含这个物品 没有包含才增添物品，否则什么都不做
					if(ItemListTemp.Instance.ItemList.ContainsKey(item.ItemUID) == false)
					{
						ItemListTemp.Instance.ItemList.Add(item.ItemUID,item);
						
						number ++;
					}
				}
			}
		}
		
		return number;
	}
	
	
	// 材料计算器
	// material1计算器
	private int GetMaterial1ID(int Quality,int time)
	{
		// Rows are matched against the target level, one above the current level.
		time = time + 1;
		
		int index = 0;
		
		// Walks keys 0 to Count-1, returns the material of the first row that matches both quality
		// and target level, and returns 0 when none matches.
		for(int i = 0; i < EnhanceConfig_Q.m_Enhance_Q.Count; i++)
		{
			EnhanceData_Q value = null;
			
			EnhanceConfig_Q.m_Enhance_Q.TryGetValue(i,out value);
			
			if(value.m_Quality == Quality && value.m_time == time)
			{
				index = value.m_material1;
				
				return index;
			}
		}
		
		return index;
	}
	
	/// <summary>
	/// Runs the same search as GetMaterial1ID but returns the needed amount, or 0 when no row
	/// matches.
	/// </summary>
	private int GetNeedNum1ID(int Quality,int time)
	{
		time = time + 1;
		
		int index = 0;
		
		for(int i = 0; i < EnhanceConfig_Q.m_Enhance_Q.Count; i++)
		{
			EnhanceData_Q value = null;
			
			EnhanceConfig_Q.m_Enhance_Q.TryGetValue(i,out value);
			
			if(value.m_Quality == Quality && value.m_time == time)
			{
				index = value.m_NeedAmount1;
				
				return index;
			}
		}
		
		return index;
	}
	
	// material2计算器
	private int GetMaterial2ID(int Level,int time)
	{
		time = time + 1;
		
		int index = 0;
		
		int maxLv = 0;
		
		// Finds the highest m_LV in the table so larger level brackets can be clamped to it.
		foreach(EnhanceData_L item in EnhanceConfig_L.m_Enhance_L.Values)
		{
			if(item.m_LV >maxLv)
				maxLv = item.m_LV;
		}
		
		for(int i = 0; i < EnhanceConfig_L.m_Enhance_L.Count; i++)
		{
			EnhanceData_L value = null;
			
			EnhanceConfig_L.m_Enhance_L.TryGetValue(i,out value);
			
			// Levels under 10 (bracket 0) take the first row whose time matches, whatever its
			// m_LV.
			if(Level / 10 == 0 && value.m_time == time)
			{
				index = value.m_material2;
				
				return index;
			}
			
			int levelNum = 0;
			// The bracket is Level/10, capped at the table maximum. Example: level 57 gives 5, and
			// level 200 with maxLv 8 gives 8.
			if (Level / 10 >= maxLv)
				levelNum = maxLv;
			else
				levelNum = Level / 10;
				
			if(value.m_LV == levelNum && value.m_time == time)
			{
				index = value.m_material2;
				
				return index;
			}
		}
		
		return index;
	}
	
	/// <summary>
	/// Uses the same bracket search as GetMaterial2ID but returns the needed amount, or 0 when
	/// nothing matches.
	/// </summary>
	private int GetNeedNum2ID(int Level,int time)
	{
		time = time + 1;
		
		int index = 0;
		
		int maxLv = 0;
		foreach(EnhanceData_L item in EnhanceConfig_L.m_Enhance_L.Values)
		{
			if(item.m_LV >maxLv)
				maxLv = item.m_LV;
		}
		
		for(int i = 0; i < EnhanceConfig_L.m_Enhance_L.Count; i++)
		{
			EnhanceData_L value = null;
			
			EnhanceConfig_L.m_Enhance_L.TryGetValue(i,out value);
			
			if(Level / 10 == 0 && value.m_time == time)
			{
				index = value.m_NeedAmount2;
				
				return index;
			}
			
			int levelNum = 0;
			if (Level / 10 >= maxLv)
				levelNum = maxLv;
			else
				levelNum = Level / 10;
			if(value.m_LV == levelNum && value.m_time == time)
			{
				index = value.m_NeedAmount2;
				
				return index;
			}
		}
		
		return index;
	}
	
	public string GetBaseSuccess(InvGameItem item)
	{
		string index = string.Empty;
		
		float value = 0;
		
		if(EnhancePercent.m_Enhance_P.ContainsKey(item.EnhancedLevel+1))
		{
			// The table stores a percentage, so 80 becomes 0.8. Without a row for the next level
			// the value stays 0.
			value = EnhancePercent.m_Enhance_P[item.EnhancedLevel+1].m_SuccessPercent / 100f;
		}
		
		index = InsetStoneCalCulate.ReturnWrittingProperty(value);
		
		return index;
	}
	
	public string GetFinalSuccess(InvGameItem item)
	{
		string index = string.Empty;
		
		float value = 0;
		
		// 强化概率内容
		if(EnhancePercent.m_Enhance_P.ContainsKey(item.EnhancedLevel+1))
		{
			value = EnhancePercent.m_Enhance_P[item.EnhancedLevel+1].m_SuccessPercent / 100f;
		}
		
		// 使用成功符文增加成功率
		if(Hero.MyHero.HeroBackpack.GetItemAmount(440001) >= 1 && StonePercentTip_Detail.Instance.UseIcon1)
		{
			// Adds a full 1.0 (100 points) when item 440001 is owned and UseIcon1 is set. Example:
			// 0.8 becomes 1.8 before formatting.
			value = value + 1;
		}
		
		// 包含vip带来的强化成功率的提升
		if(Hero.MyHero.VipLevel == 7)
		{
			// Only VIP levels 7 and 10 add a bonus. Every other level, including 8 and 9, adds
			// nothing here.
			value = value + 0.1f;
		}
		else if(Hero.MyHero.VipLevel == 10)
		{
			value = value + 0.2f;
		}
		
		
		index = InsetStoneCalCulate.ReturnWrittingProperty(value);
		
		return index;
	}
	
	
	public string GetDownSuccess(InvGameItem item)
	{
		string index = string.Empty;
		
		float value = 0;
		
		// 强化概率内容
		if(EnhancePercent.m_Enhance_P.ContainsKey(item.EnhancedLevel+1))
		{
			value = EnhancePercent.m_Enhance_P[item.EnhancedLevel+1].m_DownPercent / 100f;
		}
		
		// 使用符文降低降级率
		if(Hero.MyHero.HeroBackpack.GetItemAmount(470001) >= 1 && StonePercentTip_Detail.Instance.UseIcon2)
		{
			// Subtracts 1.0 when item 470001 is owned and UseIcon2 is set, with no clamp. Example:
			// 0.3 becomes -0.7.
			value = value - 1;
		}
		
		index = InsetStoneCalCulate.ReturnWrittingProperty(value);
		
		return index;
	}
	#region Enhance Calculate Virable
	/// <summary>
	/// Set by Calculate from the next-level row.
	/// </summary>
	public int Atk_ehvalue_After {get; set;} //强化后属性
	public int Def_ehvalue_After {get; set;} //强化后属性
	
	/// <summary>
	/// Set by Calculate from the current-level row.
	/// </summary>
	public int Atk_ehvalue_Before {get; set;} //强化前属性
	public int Def_ehvalue_Before {get; set;} //强化前属性
	
	/// <summary>
	/// Only ever reset to 0 here.
	/// </summary>
	public int Diamond_price {get; set;} //强化钻石价格
	public int coins_price {get; set;} //强化银两价格
	
	public int Cur_matial1_count {get; set;} // 强化材料数量1
	public int Need_matial1_count{get; set;}
	
	/// <summary>
	/// The material-2 counts are only reset here and are never filled by Calculate.
	/// </summary>
	public int Cur_matial2_count {get; set;} // 强化材料数量2
	public int Need_matial2_count {get; set;}
	public bool isCoins{get; set;}// 分辨强化耗费种类
	public bool isAtk{get; set;}// 分辨显示强化效果
	
	/// <summary>
	/// Null when no material-1 row matches the item's quality and target level.
	/// </summary>
	public InvGameItem material_1{get;set;}
	/// <summary>
	/// True only when enhance_IsEnoughMaterial holds and gold is at least coins_price.
	/// </summary>
	public bool enhance_IsFullfill{get;set;} // enhance if fit the requirement
	
	public string SuccessPercentage_B{get;set;} // success percentage old version
	
	/// <summary>
	/// Initialize resets this to 0.
	/// </summary>
	public int ItemAmount{get;set;}
	
	/// <summary>
	/// True when the owned material-1 count is at least the needed count.
	/// </summary>
	public bool enhance_IsEnoughMaterial{get;set;}
	#endregion
}
