/*
 * Touch handlers that forward skill input to the local player's PlayerController. TouchSkill,
 * TouchSkill2 and TouchSkill3 trigger skill indexes 0, 1 and 3, and TouchSkillUp sends the
 * release. Each handler looks up the controller through RoleTransformDict's local player transform
 * and caches it. Until that transform exists, the handlers do nothing.
 */
using UnityEngine;

public class LoginCode : MonoBehaviour {
	//控制技能
	private PlayerController m_pcl;
	void Start () 
	{
		m_pcl = null;
	}
	
	public void TouchSkill()
	{
		// Unity's null check also treats a destroyed controller as null, so it is fetched again
		// after the body is replaced.
		if(m_pcl == null && RoleTransformDict.Instance.m_LocalPlayerTrans)
			m_pcl = RoleTransformDict.Instance.m_LocalPlayerTrans.gameObject.GetComponent<PlayerController>();
		if(m_pcl)
		{
			m_pcl.CmdSkillsByIdx(0);
		}
	}
	
	public void TouchSkill2()
	{
		if(m_pcl == null && RoleTransformDict.Instance.m_LocalPlayerTrans)
			m_pcl = RoleTransformDict.Instance.m_LocalPlayerTrans.gameObject.GetComponent<PlayerController>();
		if(m_pcl)
		{
			m_pcl.CmdSkillsByIdx(1);
		}
	}
	
	public void TouchSkill3()
	{
		if(m_pcl == null && RoleTransformDict.Instance.m_LocalPlayerTrans)
			m_pcl = RoleTransformDict.Instance.m_LocalPlayerTrans.gameObject.GetComponent<PlayerController>();
		if(m_pcl)
		{
			m_pcl.CmdSkillsByIdx(3);
		}
	}
	
		
	
	public void TouchSkillUp()
	{
		if(m_pcl == null && RoleTransformDict.Instance.m_LocalPlayerTrans)
			m_pcl = RoleTransformDict.Instance.m_LocalPlayerTrans.gameObject.GetComponent<PlayerController>();
		if(m_pcl)
		{
			m_pcl.OnSkillsMouseUp();
		}
	}
	
}
