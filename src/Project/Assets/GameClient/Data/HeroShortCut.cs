/// <summary>
/// Stores the hero's shortcut bar as one int array of eight slots, the first six for skills and the
/// last two for items, where 0 means an empty slot; every set marks the bar as changed.
/// </summary>
public class HeroShortCut
{
    //快捷栏
    public const int COUNTFORSKILL = 6;
    public const int COUNTFORITEM = 2;

    private const int MAXCOUNT = COUNTFORSKILL + COUNTFORITEM;
    private int[] m_shortCutSet;
    /// <summary>
    /// Set by every SetShortCutValue call; nothing in this class clears it.
    /// </summary>
    public bool m_bChanged = false;

    public HeroShortCut()
    {
        m_shortCutSet = new int[MAXCOUNT];
        for (int i = 0; i < MAXCOUNT; i++)
        {
            m_shortCutSet[i] = 0;
        }
    }

    /// <summary>
    /// Returns the live array, so writes through it do not set m_bChanged.
    /// </summary>
    public int[] shortCutSet
    {
        get { return m_shortCutSet; }
    }
    //清零
    public void CleanDatas()
    {
        for (int i = 0; i < MAXCOUNT; i++)
        {
            m_shortCutSet[i] = 0;
        }
    }

    public void SetShortCutValue(bool bIsSkill, int nIndex, int nValue)
    {
        if (bIsSkill)
        {
            m_shortCutSet[nIndex] = nValue;
        }
        else
        {
            // Item slots follow the skill slots: item index 1 lands in slot 7.
            m_shortCutSet[nIndex + COUNTFORSKILL] = nValue;
        }

        m_bChanged = true;
    }

    public int GetShortCutValue(bool bIsSkill, int nIndex)
    {
        if (bIsSkill)
        {
            return m_shortCutSet[nIndex];
        }

        return m_shortCutSet[nIndex + COUNTFORSKILL];
    }

    public void CleanShortCut(bool bIsSkill, int nIndex)
    {
        SetShortCutValue(bIsSkill, nIndex, 0);
    }

    public bool HasShortCutSkill()
    {
        for (int i = 0; i < COUNTFORSKILL; i++)
        {
            if (m_shortCutSet[i] != 0)
            {
                return true;
            }
        }

        return false;
    }
}
