/*
 * Turns the rows of the "skillsconfig" CSV into SkillData records and keeps them in a static table
 * keyed by skill id, which GetSkillByID reads. LoadFromCSV walks each row's cells in a fixed
 * column order, from the id in column 0 to column 44. Each field is parsed as an int, a float, a
 * "1" flag or a comma-split pair. A row is added only if every numeric column parses. Because the
 * table is static, every SkillDatabase instance sees the same skills, and the latest load replaces
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CSVHelper;
using UnityEngine;

public class SkillDatabase : CsvLoader
{
    /// <summary>
    /// Static, so the table is shared by all instances and outlives any one of them; keyed by m_Id.
    /// </summary>
    private static Dictionary<int, SkillData> m_Skills = new Dictionary<int, SkillData>();

    public override string GetCsvFileName()
    {
        return "skillsconfig";
    }

    public override void LoadFromCSV(List<CsvRow> rows)
    {
        // A null list returns before Clear, so the previously loaded skills stay in place.
        if (rows == null)
            return;

        // Reloading discards every earlier skill rather than merging with it.
        m_Skills.Clear();
        foreach (CsvRow row in rows)
        {
            // index is the current column; each "++index" steps to the next cell, so the order of
            // the blocks below fixes the CSV column layout.
            int index = 0;
            int lValue;
            string[] str_value = row.ToArray();

            if (str_value.Length == 0)
                continue;

            // Rows whose first cell is not an integer, such as a header row, are skipped without a
            // log.
            if (!int.TryParse(str_value[index], out lValue))
                continue;

            // With duplicate ids the first row wins and later rows with that id are silently
            // ignored.
            if (m_Skills.ContainsKey(lValue))
                continue;

            // skillData is only added to m_Skills at the end, so any "continue" below drops the
            // whole row and leaves no partial entry.
            SkillData skillData = new SkillData();
            skillData.m_Id = lValue;

            // Name and description are taken verbatim, with no trimming or validation.
            ++index; skillData.m_Name = str_value[index];
            ++index; skillData.m_Desc = str_value[index];

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_nSelectPos))
            {
                // The bracketed number in each log message is the column index being parsed at
                // that point; here index is 3.
                Debug.Log("skills config error values[3]" + str_value[index]);
                continue;
            }

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_SelectRadius))
            {
                Debug.Log("skills config error values[4]" + str_value[index]);
                continue;
            }

            ++index;
            // Column 5 is either "shots" or "shots,flag": "3,1" gives m_nShoot 3 and m_BulletAuto
            // true, "3" gives 3 and false, and "3," gives 3 and false because the empty second
            // part is not "1".
            string[] bulletInfo = str_value[index].Split(',');

            if (bulletInfo.Length > 1)
            {
                if (!int.TryParse(bulletInfo[0], out skillData.m_nShoot))
                {
                    Debug.Log("skills config error values[5]" + str_value[index]);
                    continue;
                }

                skillData.m_BulletAuto = bulletInfo[1] == "1";
            }
            else
            {
                if (!int.TryParse(str_value[index], out skillData.m_nShoot))
                {
                    Debug.Log("skills config error values[5]" + str_value[index]);
                    continue;
                }

                skillData.m_BulletAuto = false;
            }

            // Flag columns are true only for the exact text "1"; "true", " 1" or an empty cell all
            // give false.
            ++index; skillData.m_bAutoFace = str_value[index] == "1";


            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_CostType))
            {
                Debug.Log("skills config error values[7]" + str_value[index]);
                continue;
            }

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_CostValue))
            {
                Debug.Log("skills config error values[8]" + str_value[index]);
                continue;
            }

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_DmgRangeType))
            {
                Debug.Log("skills config error values[9]" + str_value[index]);
                continue;
            }

            ++index;
            // The invariant culture means "0.5" parses the same whatever the device locale is,
            // which the int columns do not need.
            if (!float.TryParse(str_value[index], NumberStyles.Float, CultureInfo.InvariantCulture, out skillData.m_FanCos))
            {
                Debug.Log("skills config error values[10]" + str_value[index]);
                continue;
            }

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_DmgRange))
            {
                Debug.Log("skills config error values[11]" + str_value[index]);
                continue;
            }

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_DmgValue))
            {
                Debug.Log("skills config error values[12]" + str_value[index]);
                continue;
            }

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_RndDmgValue))
            {
                Debug.Log("skills config error values[13]" + str_value[index]);
                continue;
            }

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_ColdDown))
            {
                Debug.Log("skills config error values[14]" + str_value[index]);
                continue;
            }

            ++index; skillData.m_bHold = str_value[index] == "1";

            // lValue is reused as scratch space here; m_Id was already copied out of it, so
            // overwriting it is harmless.
            ++index;
            if (!int.TryParse(str_value[index], out lValue))
            {
                Debug.Log("skills config error values[16]" + str_value[index]);
                continue;
            }
            // Stored in thousandths: a cell of 1500 becomes 1.5f, and 250 becomes 0.25f; the same
            // scaling applies to m_HoldInterval, m_HoldEnoughTime and m_BuffTime.
            skillData.m_HoldTime = lValue / 1000.0f;

            ++index;
            if (!int.TryParse(str_value[index], out lValue))
            {
                Debug.Log("skills config error values[17]" + str_value[index]);
                continue;
            }
            skillData.m_HoldInterval = lValue / 1000.0f;

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_HoldOperate))
            {
                Debug.Log("skills config error values[18]" + str_value[index]);
                continue;
            }

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_CancleType))
            {
                Debug.Log("skills config error values[19]" + str_value[index]);
                continue;
            }

            ++index; skillData.m_bWatchDmg = str_value[index] == "1";

            ++index;
            if (!int.TryParse(str_value[index], out lValue))
            {
                Debug.Log("skills config error values[21]" + str_value[index]);
                continue;
            }
            skillData.m_HoldEnoughTime = lValue / 1000.0f;

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_TargetType))
            {
                Debug.Log("skills config error values[22]" + str_value[index]);
                continue;
            }

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_BuffId))
            {
                Debug.Log("skills config error values[23]" + str_value[index]);
                continue;
            }

            ++index;
            if (!int.TryParse(str_value[index], out lValue))
            {
                Debug.Log("skills config error values[24]" + str_value[index]);
                continue;
            }
            skillData.m_BuffTime = lValue / 1000.0f;

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_AttackType))
            {
                Debug.Log("skills config error values[25]" + str_value[index]);
                continue;
            }

            ++index; skillData.m_UnActive = str_value[index] == "1";

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_CastRate))
            {
                Debug.Log("skills config error values[27]" + str_value[index]);
                continue;
            }

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_HitFlyForce))
            {
                Debug.Log("skills config error values[28]" + str_value[index]);
                continue;
            }


            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_JumpDist))
            {
                Debug.Log("skills config error values[29]" + str_value[index]);
                continue;
            }

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_2DmgValue))
            {
                Debug.Log("skills config error values[30]" + str_value[index]);
                continue;
            }

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_2RndDmgValue))
            {
                Debug.Log("skills config error values[31]" + str_value[index]);
                continue;
            }

            ++index;
            skillData.m_BuffOnAttack = str_value[index] == "1";

            ++index;
            if (!int.TryParse(str_value[index], out lValue))
            {
                Debug.Log("skills config error values[33]" + str_value[index]);
                continue;
            }
            // Parsed through lValue and then copied, with the same effect as parsing straight into
            // m_SpecialType.
            skillData.m_SpecialType = lValue;

            ++index;
            // Column 34 is "degree,count" or just "degree": "30,5" gives m_ScatterDegree 30 and
            // m_ScatterNum 5, while "30" gives degree 30 and count 1.
            string[] scatterInfo = str_value[index].Split(',');

            if (scatterInfo.Length >= 2)
            {
                if (!int.TryParse(scatterInfo[0], out skillData.m_ScatterDegree))
                {
                    Debug.Log("skills config error values[34]" + str_value[index]);
                    continue;
                }

                if (!int.TryParse(scatterInfo[1], out skillData.m_ScatterNum))
                {
                    Debug.Log("skills config error values[34]" + str_value[index]);
                    continue;
                }
            }
            else
            {
                if (!int.TryParse(str_value[index], out skillData.m_ScatterDegree))
                {
                    Debug.Log("skills config error values[34]" + str_value[index]);
                    continue;
                }

                skillData.m_ScatterNum = 1;
            }
            

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_AudioID))
            {
                Debug.Log("skills config error values[35]" + str_value[index]);
                continue;
            }

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_CastCondition))
            {
                Debug.Log("skills config error values[36]" + str_value[index]);
                continue;
            }

            ++index; 
            skillData.m_CastRetarget = str_value[index] == "1";

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_CastRangeMax))
            {
                Debug.Log("skills config error values[38]" + str_value[index]);
                continue;
            }

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_CastRangeMin))
            {
                Debug.Log("skills config error values[39]" + str_value[index]);
                continue;
            }


            ++index; skillData.m_CastRehate = str_value[index] == "1";

            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_AudioHittedID))
            {
                Debug.Log("skills config error values[41]" + str_value[index]);
                continue;
            }

            ++index;
            // The summon cell is optional. It is only parsed when it is longer than three
            // characters and splits into at least three comma parts. Otherwise m_SummonInfo is
            // left as SkillData's default, and the row is never rejected for this column.
            if (str_value[index].Length > 3)
            {
                string[] summonInfo = str_value[index].Split(',');
                if (summonInfo.Length >= 3)
                {
                    skillData.m_SummonInfo = new CSummonInfo();
                    skillData.m_SummonInfo.SetInfo(summonInfo);
                }
            }


            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_PlayerManAudioID))
            {
                Debug.Log("skills config error values[43]" + str_value[index]);
                continue;
            }


            ++index;
            if (!int.TryParse(str_value[index], out skillData.m_PlayerWomanAudioID))
            {
                Debug.Log("skills config error values[44]" + str_value[index]);
                continue;
            }


            // Reached only when every numeric column parsed; the ContainsKey check above keeps Add
            // from seeing a duplicate key.
            m_Skills.Add(skillData.m_Id, skillData);

        }
    }

    public SkillData GetSkillByID(int id)
    {
        // Returns null for an unknown id, so callers must null-check.
        return m_Skills.ContainsKey(id) ? m_Skills[id] : null;
    }
}
