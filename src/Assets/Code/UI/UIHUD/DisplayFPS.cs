/*
 * Counts frames in windows of about one second. While the static display flag is on, it shows the
 * count on a label; otherwise it clears the label.
 */
using UnityEngine;

public class DisplayFPS : MonoBehaviour
{
	// 聊天框输入 "FPS" 切换
	public static bool display = false;

	public UILabel m_label;

	private float m_timeLeft = 1.0f;
	private int m_frames = 0;

	void Update()
	{
		m_frames++;
		m_timeLeft -= Time.deltaTime;
		if (m_timeLeft <= 0.0f)
		{
			if (m_label != null)
			{
				m_label.text = display ? ("FPS " + m_frames.ToString()) : string.Empty;
			}
			m_frames = 0;
			m_timeLeft = 1.0f;
		}
	}
}
