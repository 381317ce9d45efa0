using UnityEngine;

[System.Serializable]
public class SkillInfo {
	
	public int m_nSkId;			// 动画技能ID
	
	public int m_Ani0Id;	//动画编号
	public int m_Ani1Id;
	public int m_Ani2Id;

	public int m_HitEId1;	//技能施放特效编号
	public int m_HitEId2;
	public int m_HitEId3;
	
	public bool m_BulletIsObj; 					//这些都是子弹
	public GameObject m_preBullet; 	//远程攻击不同技能子弹的表现形式可能不一样
	
	public Transform m_BulletPos; 					//身上产生子弹的位置

	public GameObject m_ObjSelectShadow;//锁定目标脚下的施法光圈

	public int m_ShoujiEffectID;		//蓄集时特效ID
	public int m_BulletId;				//子弹编号
}

[System.Serializable]
public class KeyParticleInfo {
	public int m_nId;        //关键帧ID
	public bool m_IsObj;     //是玩家预设的
	public int m_wpEfid;//显示武器上的特效ID
	public Transform m_ShowPos;//特效显示的位置
	public int m_ESId;//显示特效的编号
}
