/*
 * Buffers Photon operation responses first-in, first-out behind one shared static instance;
 * EnterData appends a response and each OutData call removes and returns the oldest.
 */
using UnityEngine;
using System.Collections;
using ExitGames.Client.Photon;

public class MsgReceiveQueue
{
	private System.Collections.Generic.Queue<OperationResponse> m_DataQueue = new System.Collections.Generic.Queue<OperationResponse>();
	
	public static readonly MsgReceiveQueue Instance = new MsgReceiveQueue();	
	
	public void EnterData(OperationResponse eData)
	{
		this.m_DataQueue.Enqueue(eData);
	}
	
	public void OutData(out OperationResponse outdata)
	{
		OperationResponse Res = null;
		// An empty queue yields null rather than throwing, so callers must check for null.
		if( this.m_DataQueue.Count > 0 )
		{
			Res = this.m_DataQueue.Dequeue();
		}
		
		outdata = Res;
	}
	
	public void ClearData()
	{
		this.m_DataQueue.Clear();
	}
}
