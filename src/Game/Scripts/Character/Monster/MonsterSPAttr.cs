/*
 * Gives a monster a serialized list of integer attribute and value pairs, and answers lookups on
 * it by a linear scan that stops at the first entry whose attribute matches.
 */
using UnityEngine;



[System.Serializable]
public class SPAttr_DATA
{
    public int attribute;
    public int value;
}




/// <summary>
/// 该脚本会给每一个怪物上添加的附加属性，属性的定义可以直接看下面的类，以后会逐渐添加一些附加属性.
/// 比如，怪物的，呵，关于转身呵，关于视线，呵等等.
/// </summary>
public class MonsterSPAttr : MonoBehaviour
{
    /// <summary>
    /// Codes to compare against SPAttr_DATA.attribute; lookups test plain equality, not bits.
    /// </summary>
    public enum EATTR
    {
        E_DISABLE_HATEBYMATE = 0x01,      //无仇恨
        E_DISABLE_BEHITFLY = 0x02, //站立怪物浮空的时候，不要切换到受伤，受伤的有定身效果，怪物就飘不起来了
    };

	[SerializeField]
	public SPAttr_DATA[] m_datas;

    public bool IsExistedAttrInt(int eAttr)
    {
        if (m_datas == null)
            return false;
        for (int i=0; i<m_datas.Length; ++i)
        {
            if (m_datas[i].attribute == eAttr)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// On a miss or a null list oValue stays 0, so use the return value to tell a stored 0 from an
    /// absent entry.
    /// </summary>
    public bool GetAttrInt(int eAttr, out int oValue)
    {
        oValue = 0;
        if (m_datas == null)
            return false;
		for (int i = 0; i < m_datas.Length; ++i)
        {
            if (m_datas[i].attribute == eAttr)
            {
                oValue = m_datas[i].value;
                return true;
            }
        }
        return false;
    }

}
