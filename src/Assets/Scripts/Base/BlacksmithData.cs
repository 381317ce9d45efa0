/*
 * Holds forging rules read from the blacksmith CSV. Init parses each row into a BlacksmithBase and
 * appends it to a list, and FindRuleByID scans that list by uid. Init appends without clearing the
 * list first.
 */
using UnityEngine;
using System.Collections.Generic;
using CSVHelper;



public class BlacksmithBase
{
  public int uid;
  public int level;      //装备等级
  public int itemtype;  //装备类型 0装备前 1装备后 2浑装
  public int[] needItem;			//合成额外需要的装备
  public int[] needCount;			//合成需要的装备数量
}
  

public class BlacksmithDatabase{

  private List<BlacksmithBase> mBlacksmithList = new List<BlacksmithBase>();

  public List<BlacksmithBase> AllRules
  {
    get
    {
      return mBlacksmithList;
    }
  }

  public void Init()
  {
    List<CsvRow> rows = CsvHelper.ParseCSV("blacksmith");
    if (rows == null)
      return;
    foreach (CsvRow row in rows)
    {
      string[] array = row.ToArray();
      if (array.Length > 0)
      {
        BlacksmithBase blacksmithRule = new BlacksmithBase();
        // A row whose first cell is not an integer is skipped; level and itemtype fall back to 0
        // when they do not parse.
        if (!int.TryParse(array[0], out blacksmithRule.uid))
        {
          continue;
        }
        int.TryParse(array[1], out blacksmithRule.level);
        int.TryParse(array[2], out blacksmithRule.itemtype);

        // Column 3 holds id*count pairs joined by ';'. For example, "1001*2;1002*1" gives needItem
        // {1001,1002} and needCount {2,1}, and int.Parse throws on a part that is not a number.
        string[] tmp = array[3].ToString().Split(';');
        blacksmithRule.needItem = new int[tmp.Length];
        blacksmithRule.needCount = new int[tmp.Length];
        for (int i = 0; i < tmp.Length; i++)
        {
          string[] tmpStr = tmp[i].Split('*');
          blacksmithRule.needItem[i] = int.Parse(tmpStr[0]);
          blacksmithRule.needCount[i] = int.Parse(tmpStr[1]);
        }       
       
        mBlacksmithList.Add(blacksmithRule);
      }
    }
  }

  // 寻找锻造配置
  public BlacksmithBase FindRuleByID(int uid)
  {
    // uid 0 returns null. Any other uid is found by a linear scan that returns the first rule with
    // that uid.
    if (uid == 0)
    {
      return null;
    }
    foreach (BlacksmithBase rule in mBlacksmithList)
    {
      if (rule.uid == uid)
      {
        return rule;
      }
    }
    return null;
  }  
 
}
