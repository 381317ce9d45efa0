/*
 * Loads the RoleBaseAttr CSV once into an integer grid, with one row per role or monster and one
 * column per RoleAttrIndex value, and looks rows up by the id in column 0. Init must run before
 * GetAttrGroupData can find anything; until then m_nLine is 0 and every lookup returns false.
 */
using System.Collections.Generic;
using CSVHelper;

public class RoleAttrDatabase
{
    // 数据列表，一行对应一个职业（4个）＋怪物（n个）
    int[,] m_DataHandler;   
    // 行数
    int m_nLine;  
    public RoleAttrDatabase()
    {
        m_DataHandler = null;
    }
    
    public static readonly RoleAttrDatabase Instance = new RoleAttrDatabase();
    
    // 载入数据文件
    public void Init()
    {
        // 已经载入过了，不再载入
        if (m_DataHandler != null)
        {
            return;
        }

        List<CsvRow> rows = CsvHelper.ParseCSV("RoleBaseAttr");
        if (null == rows)
        {
            return;
        }

        m_nLine = rows.Count;
        // Leaves room for one row whose first cell is not a number, such as a header; such rows
        // are skipped below without taking a slot.
        --m_nLine;
        int nLineIndex = 0;
        if (m_nLine <= 0)
        {
            return;
        }

        m_DataHandler = new int[m_nLine, (int)RoleAttrIndex.Role_Num_Index];
        int nColumn = (int)RoleAttrIndex.Role_Num_Index;
        foreach (var row in rows) {
            var item = row.ToArray();  // 把一行csv转换成数组
            if (item.Length == 0) {  // 空行就略过不处理
                continue;
            }

            if (nLineIndex >= m_nLine) {  // 无故增加了行或者末尾有空行引起数组越界。
				return;
			}

			int l = 0;
			if (!int.TryParse(item[0], out l)) // 第一个为id
			{
				continue;
			}
			// Cells beyond the row's length stay 0, and a cell that fails to parse is written as
			// 0.
			for (int i = 0; i < nColumn && i < item.Length; i++)
			{
				int.TryParse(item[i], out m_DataHandler[nLineIndex, i]);
			}   
			++nLineIndex;
        }
    }
    
    // 获取职业或怪物本身的基础属性
    // 返回： true: 获取属性成功   false：失败  
    public bool GetAttrGroupData(int nID, ref int[] datagroup)
    {
        int col = (int)RoleAttrIndex.Role_Num_Index; //数组中列的个数
        for(int i = 0 ; i < m_nLine ; i++)  // m_nLine行数数
        {
            // Linear search where the first row with a matching id wins; datagroup must hold at
            // least Role_Num_Index entries.
            if (m_DataHandler[i, 0] == nID)
            {
                for (int j = 0; j < col; j++) {
                    datagroup[j] = m_DataHandler[i, j];
                }
                return true;
            }
        }        
        return false;
    }    
}
