/*
 * Holds stateless helpers for the guild forms, reached through the static readonly Instance. They
 * map numeric IDs to sprite names and localized texts, build the guild-and-title name tag, clear
 * row highlights, turn a server error code into a message box and compute the row IDs of a page.
 * BackPublicZone closes the guild forms in one step.
 */
using System.Collections.Generic;
using UnityEngine;

    public class FormCommonDatas
    {
        /// <summary>
        /// 构造函数;
        /// </summary>
        public FormCommonDatas()
        {

        }

        /// <summary>
        /// #C#的单例;
        /// </summary>
        public static readonly FormCommonDatas Instance = new FormCommonDatas();




        /// <summary>
        /// 根据Id获取指定的货币类型的图片名称;
        /// </summary>
        public string GetCurrencySpriteName(int currencyValue)
        {
            // Any code other than 1 and 3, including 2, falls back to the guild item sprite.
            string sprite = "tipGuildItem";
            if (currencyValue == 1)
            {
                sprite = "tipGold";
            }
            else if (currencyValue == 3)
            {
                sprite = "tipVipGold";
            }
            else if (currencyValue == 2)
            {
                sprite = "tipGuildItem";
            }
            return sprite;
        }

        /// <summary>
        /// 获取圣兽图片名称;
        /// </summary>
        public string GetHolyIconSpriteName(int holyType)
        {
            // Types outside 1 to 7 fall back to the type 1 sprite.
            string holySpriteName = "Holy_Qinglong";
            if (holyType == 1)
            {
                holySpriteName = "Holy_Qinglong";
            }
            else if (holyType == 2)
            {
                holySpriteName = "Holy_Suzaku";
            }
            else if (holyType == 3)
            {
                holySpriteName = "Holy_WhiteTiger";
            }
            else if (holyType == 4)
            {
                holySpriteName = "Holy_TurtleSnake";
            }
            else if (holyType == 5)
            {
                holySpriteName = "Holy_GoldenLion";
            }
            else if (holyType == 6)
            {
                holySpriteName = "Holy_Griffin";
            }
            else if (holyType == 7)
            {
                holySpriteName = "Holy_Peacock";
            }
            return holySpriteName;
        }

        /// <summary>
        /// 根据职业类型ID获取对应的图片名称;
        /// </summary>
        public string GetProfessionSpriteName(int id)
        {
            // An unknown profession ID gets the RoleClass1 icon, while GetProfession returns an
            // empty string for it.
            string spriteName = "IconSoldier";
            if (id == EnumProfession.RoleClass1)
            {
                spriteName = "IconSoldier";
            }
            else if (id == EnumProfession.RoleClass2)
            {
                spriteName = "IconMagician";
            }
            else if (id == EnumProfession.RoleClass3)
            {
                spriteName = "IconRanger";
            }
            else if (id == EnumProfession.RoleClass4)
            {
                spriteName = "IconMonks";
            }
            return spriteName;
        }

        /// <summary>
        /// 根据职业类型ID获取对应的文本;
        /// </summary>
        public string GetProfession(int id)
        {
            string profession = string.Empty;
            if (id == EnumProfession.RoleClass1)
            {
                profession = GameConfig.GetString("ROLECLASS1");
            }
            else if (id == EnumProfession.RoleClass2)
            {
                profession = GameConfig.GetString("ROLECLASS2");
            }
            else if (id == EnumProfession.RoleClass3)
            {
                profession = GameConfig.GetString("ROLECLASS3");
            }
            else if (id == EnumProfession.RoleClass4)
            {
                profession = GameConfig.GetString("ROLECLASS4");
            }
            return profession;
        }

        /// <summary>
        /// 清除指定行集的选中行样式;
        /// </summary>
        public void CleanSelectedStyle(List<Transform> rowLst)
        {
            // Only rows holding a child named selectedRowStyle are changed; other rows are
            // skipped.
            if (rowLst.Count > 0)
            {
                foreach (Transform go in rowLst)
                {
                    Transform selectedRow = go.Find("selectedRowStyle");
                    if (selectedRow != null)
                    {
                        selectedRow.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// 返回到工会界面;
        /// </summary>
        public void BackPublicZone()
        {
            // Closes the guild list, base info, holy form and base-info tabs in turn, then calls
            // showitem with a null item.
            FormGuild.Instance.SetShow(false);
            FormBaseInfo.Instance.SetShow(false);
            FormHoly.Instance.Hide();
            FormBaseInfo.Instance.HideAllTab();
            GameUIEquipProperty.Instance.showitem(null, true, false, GameUIEquipProperty.E_WHERE.E_NONE);
        }

        /// <summary>
        /// 根据服务器端传来的字符获取对应的职务信息;
        /// </summary>
        public string GetDisplayText_Post(string post)
        {
            string str = string.Empty;
            int num = 0;
            // Non-numeric input yields an empty string. 1 maps to chairman, 2 to administrator and
            // any other number to general member.
            if (int.TryParse(post, out num))
            {
                if (num == 1)
                {
                    str = GameConfig.GetString("ID_Guild_Post_Chairman");
                }
                else if (num == 2)
                {
                    str = GameConfig.GetString("ID_Guild_Post_Administrator");
                }
                else
                {
                    str = GameConfig.GetString("ID_Guild_Post_General");
                }
            }
            return str;
        }

        /// <summary>
        /// 尊称显示;
        /// </summary>
        public string GetPlayerNameShow(string guildName, int nPost, string playerName, int nGMLevel)
        {
            string nameShow = playerName;
            // With a guild, the tag has two lines. The first holds the guild name in green and the
            // post in yellow, using NGUI colour tags. The second starts with a space, because
            // nameGuild stays empty, followed by the player name. E.g. guild "Wolf" and post 2
            // give "[41b10a]Wolf[-] [FFFF33]<administrator text>[-]\n <player>".
            if (guildName != string.Empty)
            {
                string postStr = GetDisplayText_Post(nPost.ToString());
                string nameGuild = string.Empty;
                nameShow = "[41b10a]" + guildName + "[-] [FFFF33]" + postStr + "[-]\n" + nameGuild + " " + playerName;
            }

            // GM levels 1 and 2 add a yellow title line above everything else; other levels add
            // nothing.
            if (nGMLevel == 1)
            {
                string nameGM = string.Format(GameConfig.GetString("TITLE_GM_LEVEL1"));
                nameShow = "[FFFF33]" + nameGM + "[-]\n" + nameShow;
            }
            else if (nGMLevel == 2)
            {
                string nameGM = string.Format(GameConfig.GetString("TITLE_GM_LEVEL2"));
                nameShow = "[FFFF33]" + nameGM + "[-]\n" + nameShow;
            }

            return nameShow;
        }

        /// <summary>
        /// 显示Server发送过来的异常信息;
        /// </summary>
        public void ShowExceptionMessage(MessageEventInfo info)
        {
            int num = 0;
            // num ends up as the last value enumerated from the dictionary, and a value that fails
            // to parse sets it to 0.
            if (info.dict.Count > 0)
            {
                foreach (KeyValuePair<int, object> kvp in info.dict)
                {
                    int.TryParse(kvp.Value.ToString(), out num);
                }
            }

            // Only codes 2 and 3 map to a message key; any other code gives an empty key.
            string key = GetExceptionValue(num);
            string msg = GameConfig.GetString(key);
            GameUIMessageBox.DoMessageOKBox(msg, null);
        }

        /// <summary>
        /// 根据客户端定义值获取服务器端发来的异常值;
        /// 异常值key在这里定义;
        /// </summary>
        public string GetExceptionValue(int key)
        {
            string value = string.Empty;

            if (key == 2)
            {
                value = "ID_Guild_Message_Create_8";//工会已经存在;
            }
            else if (key == 3)
            {
                value = "ID_Guild_Message_ApplyMiss";// 你已经失去申请公会的资格;
            }

            return value;
        }

        /// <summary>
        /// 获取当前界面ID集合;
        /// </summary>
        public List<int> GetCurrentPageIDList(int currentPage, int pageRowsCount)
        {
            List<int> array = new List<int>();

            int startPos = 0;
            int endPos = 0;

            // IDs are 1-based and cover the whole page. E.g. page 2 with 10 rows: startPos 10,
            // endPos 20, and the loop adds 11 to 20. Page 1 gives 1 to pageRowsCount, and a row
            // count of 0 gives an empty list.
            startPos = (currentPage - 1) * pageRowsCount;
            endPos = pageRowsCount * currentPage;
            for (int i = startPos + 1; i < endPos + 1; i++)
            {
                int id = i;
                array.Add(id);
            }

            return array;
        }
    }
