/*
 * Keeps the most recent chat strings in order, dropping the oldest once m_MaxSize is reached, so
 * with 50 the 51st entry evicts the first.
 */
using System.Collections.Generic;

public class ChatHistory
{
	public int m_MaxSize = 50;
	private List<string> m_History = new List<string>();
	public List<string> Historys
	{
		get { return m_History; }
	}
	public void AddHistory(string sText)
	{
		if (m_History.Count >= m_MaxSize)
			m_History.RemoveAt(0);

		m_History.Add(sText);
	}
	public void ClearData()
	{
		m_History.Clear();
	}
}
