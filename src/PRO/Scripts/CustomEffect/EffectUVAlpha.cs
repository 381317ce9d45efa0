/*
 * Scrolls the renderer's main texture offset along one axis and pulses its tint brightness. Each
 * effect has its own flag and is recomputed every frame from Time.time, so no progress is stored
 * between frames. Start clamps the alpha bounds once, and UpdateGradeAlpha uses the span it
 * caches.
 */
using UnityEngine;

public enum eUVMoveDir
{
	MoveRight = 0,
	MoveLeft = 1,
	MoveUp = 2,
	MoveDown = 3,
}

public class EffectUVAlpha : MonoBehaviour {

	// UV
	public bool m_GradeUV;
	public eUVMoveDir m_MoveDir;
	public float m_UVSpeed = 0.1f;
	Vector2 m_UVPix = Vector2.zero;

	// Alpha
	public bool m_GradeAlpha;
	public float m_MinAlpha;
	public float m_MaxAlpha = 1.0f;
	float m_DistAlpha = 1.0f;
	public float m_AlphaSpeed = 1.0f;
	Color m_ShowColor = Color.white;
	
	void Start () {
		m_MinAlpha = Mathf.Clamp(m_MinAlpha, 0.0f, 1.0f);
		m_MaxAlpha = Mathf.Clamp(m_MaxAlpha, 0.0f, 1.0f);
		m_DistAlpha = m_MaxAlpha - m_MinAlpha;
	}
	

	void Update () {
	
		if (m_GradeUV) {
			UpdateGradeUV();	
		}

		if (m_GradeAlpha) {
			UpdateGradeAlpha();
		}

	}


	void UpdateGradeUV()
	{
		// Wraps the offset to 0..1, e.g. time 25 at speed 0.1 gives 2.5 % 1 = 0.5; left and up
		// negate it.
		float val = (Time.time * m_UVSpeed) % 1.0f;
		if (m_MoveDir == eUVMoveDir.MoveRight) {
			m_UVPix.x = val;
			m_UVPix.y = 0;
		}
		else if (m_MoveDir == eUVMoveDir.MoveLeft) {
			m_UVPix.x = -val;
			m_UVPix.y = 0;

		}
		else if (m_MoveDir == eUVMoveDir.MoveUp) {
			m_UVPix.x = 0;
			m_UVPix.y = -val;
		}
		else if (m_MoveDir == eUVMoveDir.MoveDown) {
			m_UVPix.x = 0;
			m_UVPix.y = val;
		}
		else {
			m_UVPix.x = val;
			m_UVPix.y = 0;
		}
		gameObject.renderer.material.SetTextureOffset ("_MainTex", m_UVPix);
	}

	void UpdateGradeAlpha()
	{
		// PingPong swings between 0 and the span, then the minimum is added, so min 0.2 and max
		// 0.8 sweep rgb over 0.2..0.8 while alpha stays at white's 1.
		float val = Mathf.PingPong(m_AlphaSpeed * Time.time, m_DistAlpha);
		val = val + m_MinAlpha;
		m_ShowColor.r = val;
		m_ShowColor.g = val;
		m_ShowColor.b = val;
		gameObject.renderer.material.SetColor("_TintColor", m_ShowColor);
	}
}
