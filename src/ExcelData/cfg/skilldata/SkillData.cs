using UnityEngine;
using CSVHelper;

public class CSummonInfo
{
    public int m_MaxActiveCount;
    public int m_PreCount;
    public int[] m_IdList;

    public void SetInfo(string[] sInfo)
    {
        if ( sInfo.Length <= 2 )
            return;

        int.TryParse(sInfo[0], out m_MaxActiveCount);
        int.TryParse(sInfo[1], out m_PreCount);
        int nNum = sInfo.Length - 2;
        m_IdList = new int[nNum];
        for ( int i = 0; i < nNum; ++i)
        {
            int.TryParse(sInfo[i+2], out m_IdList[i]);
        }
    }
}

//Ω«…´ººƒ‹***************
public class SkillData
{	
	//////////////////////////////////////////////////////////////////////
	//ºº ı
	//≈‰÷√≥ı º¥˙¬Î ID
	public int		m_Id;
	//√˚◊÷
	public string	m_Name;
	//√Ë ˆ
	public string   m_Desc;

    //Õ∑∂•◊¢ ”
    public int      m_nSelectPos;
    public int      m_SelectRadius;

    public int      m_nShoot;

    //◊‘∑¿◊¢ ”
    public bool        m_bAutoFace;

	//“™«Û¿‡–Õ
	public int      m_CostType;
	//“™«Û ˝÷µ
    public int      m_CostValue;

	/////////////////////////////////////////////////////////////
	//…À∫¶∑∂Œßº∞∑Ω Ω

	//…À∫¶∑∂Œß¿‡–Õ
	public int		m_DmgRangeType;
	public float	m_FanCos;
	//…À∫¶∑∂Œß¥Û–°
	public int		m_DmgRange;
	//…À∫¶÷µ
	public int		m_DmgValue;

	//Ãÿ ‚¥¶¿Ìºº ı(ÕÀ∫Û…À∫¶……“ªÖ)
	public int		m_RndDmgValue;		//ÀÊª˙…À∫¶£¨≤ª–ﬁ “

	//Õ£÷π ±º‰(ms)
	public int		m_ColdDown;
	
	/////////////////////////////////////////////////////////////
	//≥÷–¯ ÕÕœ˚œ‡πÿ
	//—”◊≥ ±º‰ 
    public bool		m_bHold;
	public float	m_HoldTime;
	//¡¨–¯ ±º‰∏Ù∏Ù ˝◊È
	public float	m_HoldInterval;
	//÷ß≥÷œÚ”“ƒ—µÙ÷’÷Ø≤¢Œ¥÷ˆΩ‚∫˝£¨œ˚–ﬁ∏¢”–”◊➤◊≤≤÷°Õ°≤
	//µ±√ªÕÍ≥…◊‘∂Øπ•ª˜÷∞÷Ø ±£¨ºÃ–¯ ÕÕœ˚
	public int      m_HoldOperate;
	//÷ß≥÷÷ÿ≤ºƒ‹¡¶£¨µ±≥÷–¯ ±º‰ ˝—≠ª∑ µ˜”√µƒ∫Ø 
	//µ±√ªÕÍ≥…◊‘∂Øπ•ª˜÷∞÷Ø ±£¨ºÃ–¯ ÕÕœ˚
	public int		m_CancleType;
	//÷ß≥÷◊Ø ¿‘Ÿ ÕÕœ˚
	public bool		m_bWatchDmg;
	public float	m_HoldEnoughTime;
	
	
	/////////////////////////////////////////////////////////////
	//—— ÷∏¥¶¿Ìºº ı(ÕÀ∫Û…À∫¶)

	//Õ∑∂•◊¢ ”¿‡–Õ£®◊‘…Ì£¨µ– ∑Ω…œ∑Ω£ª◊‘…Ì£¨µ– ∑Ω£ª◊‘…Ì£¬∫∑Ω£©
	public int		m_TargetType;
	
	
	//buff id
	//Ω«…´º»π•ª˜µ√ buff £¨¬“¬Ì œ˚ªØœ˚ªØ
	public int		m_BuffId;
	public float	m_BuffTime;

    public int m_AttackType;                //π•ª˜¿‡–Õ
    public bool m_UnActive;                 //“ª¬…≤ª”√—°÷–  ±»’Ωÿ“ÚŒ™√ª”–ﬁ儃ÌŒ¢
    public int m_CastRate;                  //·°ó÷∑˙ ÕÕœ˚ ˝◊È
    public int m_HitFlyForce;               //ª˜∑…¡¶
    public int m_JumpDist;                  //÷∑Õ ”≥∫·ƒø±Í£ª-1 Œ™≥È¬º
	public int         m_2DmgValue;
	public int         m_2RndDmgValue;
    public bool      m_BuffOnAttack;
    public int        m_SpecialType;
    public int        m_ScatterDegree;              //…¢…‰∫¨∂»£®0--360£©
    public int         m_AudioID;                   // πÕÏº“√≈π•ª˜“Ù–ß
    public int         m_CastCondition;             //¿Ô√Êº‚—« xxx–ÕµƒÀ§‰Ø±“Ù“≤≤ª ‚≈Ô~·1
    public bool m_CastRetarget;             //’‚∏ˆÀ¸Ã´∏œøÚ¡À£¨xxxxxx
    public int m_CastRangeMax;              //–°”⁄µ˝”⁄µ⁄∂˛÷µ        ”Î ÕÕœ˚‘Ÿ ÷≤Ó“ÏŒ™”–¿˚µ“πÂ°£°
    public int m_CastRangeMin;
    public bool         m_CastRehate;                //”Îxxxxxx–Ÿ¡¡xxxxxxxxxxx
    public int         m_AudioHittedID;             //±ª∂‘∑Ω÷–¡À“Ù–ß

	//’Ÿ ÈœÊœ¢
	public CSummonInfo    m_SummonInfo;

	//◊‘∂Ø◊Ø ÷
	public bool      m_BulletAuto;                //‘Ú")…‰ ÷£ø
	//ÂŒº‰≤ª÷–∂œ
	public int			m_ScatterNum;    			//∆‘…‰µ˝ ˝¡ø£»

    public int m_PlayerManAudioID;             //…¡πÕÏº“√≈π•ª˜“Ù–ß
    public int m_PlayerWomanAudioID;             //…¡πÕÏº“≈Æπ•ª˜“Ù–ß
}
