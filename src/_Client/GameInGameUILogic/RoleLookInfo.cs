/*
 * Role data of another player being viewed. SetEquipment fills Equipment from a part-to-item table
 * and then derives DressingModels from it, so DressingModels is only current after that call.
 */
using System.Collections;
using UnityEngine;

// 查看其他玩家 (ROLE_LOOK / ROLE_LADDER_INFO) 时得到的角色信息
public class RoleLookInfo
{
    public int RoleID;
    public string RoleName = string.Empty;
    public int RoleType;
    public int RoleSex;
    public int Level;
    public string GuildName = string.Empty;
    public int GuildPost;

    // 各部位装备的物品ID, 以 EQUIP_PART 为下标
    public int[] Equipment = new int[(int)EQUIP_PART.EPART_END];
    // 装扮模型, 以 Equipment 枚举为下标
    public int[] DressingModels = new int[8];

    // EquipData: 部位 -> 物品ID
    public void SetEquipment(Hashtable EquipData)
    {
        // Parts missing from EquipData become 0, and keys outside the array are ignored. A key or
        // value that is not a boxed int makes its cast throw.
        for (int i = 0; i < Equipment.Length; i++)
        {
            Equipment[i] = 0;
        }
        foreach (DictionaryEntry entry in EquipData)
        {
            int part = (int)entry.Key;
            if (part >= 0 && part < Equipment.Length)
            {
                Equipment[part] = (int)entry.Value;
            }
        }
        for (int i = 0; i < DressingModels.Length; i++)
        {
            // Dressing slot i is read as an EquipPart, converted to its EQUIP_PART index, and
            // copies that part's item id.
            int index = (int)ItemBase.ConvertFromEPart((EquipPart)i);
            DressingModels[i] = Equipment[index];
        }
    }
}
