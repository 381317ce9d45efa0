/*
 * Holds a player's experience and level and registers its GameObject with the MainUI found by the
 * tag UICode. Start builds the threshold table as (level+1)*1000.
 */
using UnityEngine;


public class PlayerProperty : MonoBehaviour 
{
	public int  m_nExp;
	
	public int  m_nLvl;
	
	public int  m_nMaxLvl;
		
	private int[]	m_nNextExp = new int[30];
			
	void Start () 
	{
		for( int i=0; i<30; i++ )
		{
			m_nNextExp[i] = ((i+1) * 1000);
		}
		
		GameObject goUI = GameObject.FindWithTag("UICode");
		if( goUI )
		{
			MainUI mUI = goUI.GetComponent<MainUI>();
			if( mUI )
			{
				mUI.SetLocalPlayer(this.gameObject);
			}
		}

		m_nExp = 0;
		m_nLvl = 0;
		m_nMaxLvl = 30;
	}

	public int NextLvlExp( int nCurLvl )
	{
		// Level 0 returns 1000 and level 29 returns 30000; any level outside 0 to 29 returns 0.
		if( nCurLvl >= 0 && nCurLvl < 30 )
			return m_nNextExp[nCurLvl];
		else
			return 0;
	}
	
	public void SetExpLvl( int nExp, int nCurLvl )
	{
		this.m_nExp = nExp;
		this.m_nLvl = nCurLvl;
	}
	
	void OnLvlUp()
	{
		print("levle up! now " + m_nLvl);
	}
}
