/*
 * Steps a material's main texture through UV frames with a small state machine run from Update.
 * State 0 applies frame 0 and waits in 1. State 2 applies frame 1, arms a timer and waits in 3
 * until m_LastTime has passed, then moves to 4 and deactivates the object. Play starts at 0, Play2
 * jumps to 2 and Stop ends at 4.
 */
using UnityEngine;

[System.Serializable]
public class FrameUV
{
	public float m_OffsetX;
	public float m_OffsetY;
	public float m_TilingX;
	public float m_TilingY;
}



public class RangeUVAnimation : MonoBehaviour {

	public FrameUV[] m_FrameInfo;
	public float m_LastTime = 1.0f;
	float m_StopTime = 0;

	Vector2 m_UVPix = Vector2.zero;
	Vector2 m_UVTiling = Vector2.one;
	Material m_material = null;

	// 0 : 시작, 1 : 0, 1 대기, 2 : 1(있다면), 3 : 2대기, 4 : 완료
	int m_state = 2;

	void Start () {		
		m_material = gameObject.renderer.material;
	}
	

	void Update () {
		if (m_state == 4)
			return;

		if (m_state == 0) {
			// m_FrameInfo needs at least two entries for states 0 and 2.
			m_UVPix.x = m_FrameInfo[0].m_OffsetX;
			m_UVPix.y = m_FrameInfo[0].m_OffsetY;
			m_UVTiling.x = m_FrameInfo[0].m_TilingX;
			m_UVTiling.y = m_FrameInfo[0].m_TilingY;
			m_material.SetTextureOffset("_MainTex", m_UVPix);
			m_material.SetTextureScale("_MainTex", m_UVTiling);
			m_state = 1;
		}
		else if (m_state == 2) {
			m_UVPix.x = m_FrameInfo[1].m_OffsetX;
			m_UVPix.y = m_FrameInfo[1].m_OffsetY;
			m_UVTiling.x = m_FrameInfo[1].m_TilingX;
			m_UVTiling.y = m_FrameInfo[1].m_TilingY;
			m_material.SetTextureOffset("_MainTex", m_UVPix);
			m_material.SetTextureScale("_MainTex", m_UVTiling);
			m_StopTime = Time.time + m_LastTime;
			m_state = 3;
		}
		else if (m_state == 3) {
			if (Time.time >= m_StopTime) {
				m_state = 4;
				gameObject.SetActive(false);  // Setactive
			}
			return;
		}
	}

	public void Play()
	{
		gameObject.SetActive(true);  // Setactive
			
		m_state = 0;
	}

	public void Play2()
	{
		m_state = 2;
	}

	public void Stop()
	{
		m_state = 4;
		gameObject.SetActive(false); // Setactive
	}
}
