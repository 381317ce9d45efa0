/*
 * Flashes a character's materials by driving the alpha of a shader colour along a timed envelope.
 * Active finds the child renderer by name, picks the tint and speed, and raises a flag.
 * FixedUpdate consumes the flag, restarts the timer and writes the alpha to every material each
 * step. The static ms_bWork switch halts all instances.
 */
using UnityEngine;


public class HitFlash : MonoBehaviour {
	private Renderer m_render;
	
	private bool m_bActive;
	
	private float m_fAlpha;
	private float m_fElapseTime;
	
	private Color m_color;
	private float m_fAniSpeed;
	
	public static bool ms_bWork = true;
	
	// Use this for initialization
	void Start () {
		m_render = null;
		
		m_bActive = false;
		
		// -1 marks idle, and FixedUpdate returns early for anything below -0.5.
		m_fElapseTime = -1f;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (!ms_bWork)
			return;
		
		if (m_bActive) {
			m_fAlpha = 1f;
			m_fElapseTime = 0f;
						
			m_bActive = false;
		}
		
		if (m_fElapseTime < -0.5f)
			return;
				
		if (m_fElapseTime < 0f) {
			m_fElapseTime += Time.deltaTime * m_fAniSpeed;
			m_fAlpha = 0f;
		}
		else {
			m_fElapseTime += Time.deltaTime * m_fAniSpeed;
			
			// In scaled time the alpha ramps from 0 to 0.8 by 0.1, holds until 0.3, fades to 0 by
			// 0.5, then goes idle; at speed 3 the flash lasts about 0.17 s.
			if (m_fElapseTime < 0.1f)
				m_fAlpha = m_fElapseTime * 8;
			else
			if (m_fElapseTime < 0.3f)
				m_fAlpha = 0.8f;
			else
			if (m_fElapseTime < 0.5f)
				m_fAlpha = (1f - (m_fElapseTime - 0.3f) / 0.2f) * 0.8f;				
			else {
				m_fElapseTime = -1f;
				
				m_fAlpha = 0f;
			}
		}
			
		Material[] mats = m_render.materials;
		if (mats != null)
		{
			int size = mats.Length;
			m_color.a = m_fAlpha;
			for (int i = 0; i < size; i++) {
				mats[i].SetColor("_HitColor", m_color);
			}
		}
	}
	
	public void Active(int isPlayer, int color)
	{
		Transform trans = null;
		// Player names need at least 7 characters, and the character at index 5 picks the ch000
		// child; other objects look up CH plus their name twice, nested.
		if (isPlayer == 1) {
				if (transform.name.Length >= 7) { 				
				string str = "ch000" + transform.name.Substring(5, 1);								
				trans = transform.FindChild(str);
				if (trans == null)
					return;
			} else
				return;
				
			m_fAniSpeed = 2;
		}
		else {
			string str = "CH" + transform.name;
			trans = transform.FindChild(str);
			if (trans == null)
				return;
				
			trans = trans.FindChild(str);
			if (trans == null)
				return;
			
			m_fAniSpeed = 3f;
		}
		
		m_render = trans.renderer;
		if (m_render != null) {
			if (m_bActive)
				m_fElapseTime = -0.08f;
			
			m_bActive = true;
			
			// Colour codes other than 0 and 1 keep the previous tint.
			switch (color) {
				case 0: // 하얀색
				m_color = Color.white;
				break;
				case 1: // 붉은색
				m_color = new Color ( 1.0f, 0.2f, 0.0f, 1f );
				break;
			}
		}
	}	
}
