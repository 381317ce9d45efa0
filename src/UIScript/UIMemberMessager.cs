/*
 * Keeps the client's per-index VIP state in a singleton table, updates it from server responses
 * and sends VIP requests. ProcessOperationResponse reads a sub-code from the OpCode parameter and
 * then rebuilds, patches or inserts entries. It refreshes the VIP panel in the rebuild and update
 * cases. Each request is sent with a sub-code and an index.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Xml;

/// <summary>
/// The end time is stored as an absolute local time computed from the seconds the server sends.
/// </summary>
public class JPVIPInfo
{
	public int m_nIdx;
	public bool m_bOpen;
	public bool m_bAutoBuy;
	public DateTime m_EndTime;
	public bool m_bGift = true;
}

public class JPVIPNetMsg
{
	public static readonly JPVIPNetMsg Instance =new JPVIPNetMsg();
	public Dictionary<int,JPVIPInfo> m_Infos = new Dictionary<int, JPVIPInfo>();
	
	//初始化
	public void ClearData()
	{
		m_Infos.Clear();
		TestData();
	}


	private void TestData()
	{
		for(int i =0;i<4;i++)
		{
			JPVIPInfo info =new JPVIPInfo();
			info.m_nIdx = i;
			info.m_bOpen =true;
			info.m_bGift =false;
			info.m_EndTime =DateTime.Now.AddSeconds(60000*(i+1) );
		}
	}

	//处理网络包
	public void ProcessOperationResponse(ExitGames.Client.Photon.OperationResponse operationResponse)
	{
		// The sub-code is unboxed with a byte cast, so the server must send it as a byte.
		byte code = (byte)operationResponse.Parameters[(byte)ParameterCode.OpCode];

		switch(code)
		{
			case (byte)JPVIP_OP_CODE.INFO:
			m_Infos.Clear();
			Hashtable tablesInfo =(Hashtable) operationResponse.Parameters[(byte)ParameterCode.Info];
			// Keys must be boxed ints. The remaining seconds become an end time counted from now
			// and also decide m_bOpen: 3600 gives an end one hour ahead and an open entry, while 0
			// or less gives a closed one. The gift and auto-buy flags are true only when their
			// byte equals 1.
			foreach( int idx in tablesInfo.Keys)
			{
				Hashtable info =(Hashtable) tablesInfo[idx];
				JPVIPInfo t =new JPVIPInfo();
				t.m_nIdx = idx;
				int sec =(int)info[(byte)Xml.ParameterCode.DialogId];
				t.m_EndTime = DateTime.Now.AddSeconds( sec );
				t.m_bGift = ( (byte)info[(byte)Xml.ParameterCode.Options] == 1);
				t.m_bOpen = !(sec <=0 );
				t.m_bAutoBuy = ( (byte)info[(byte)Xml.ParameterCode.ItemBox] == 1);
				m_Infos[idx] =t;
			}
			UIJPVIPPanel.Instance.RefreshSystemUI();
			break;

			case (byte)JPVIP_OP_CODE.TAKE_GIFT:
			int index00 = (int)operationResponse.Parameters[(byte)ParameterCode.Idx];
			if(operationResponse.ReturnCode ==1)
			{
				// Uses the indexer, so a response for an index that is not in the table throws
				// KeyNotFoundException.
				m_Infos[index00].m_bGift =true;
			}
			break;

			case (byte)JPVIP_OP_CODE.UPDATE://贵族配置更新消息
			Hashtable tablesUpdate =(Hashtable) operationResponse.Parameters[(byte)ParameterCode.Info];
			int updateIdx =(int)tablesUpdate[(byte)ParameterCode.Idx];
			// Both branches set the same fields: open, gift not yet taken, auto-buy on, and an end
			// time from the Endtime seconds. An existing entry is patched in place; otherwise a
			// new one is added.
			if(m_Infos.ContainsKey(updateIdx))
			{
				m_Infos[updateIdx].m_bOpen = true;
				m_Infos[updateIdx].m_bGift = false;
				m_Infos[updateIdx].m_bAutoBuy =true;
				m_Infos[updateIdx].m_EndTime = DateTime.Now.AddSeconds( (int)tablesUpdate[(byte)ParameterCode.Endtime] );
				UIJPVIPPanel.Instance.RefreshSystemUI();
			}
			else
			{
				JPVIPInfo t =new JPVIPInfo();
				t.m_nIdx = updateIdx;
				t.m_bOpen = true;
				t.m_bGift = false;
				t.m_bAutoBuy = true;
				t.m_EndTime = DateTime.Now.AddSeconds( (int)tablesUpdate[(byte)ParameterCode.Endtime] );

				m_Infos[updateIdx] =t;

				UIJPVIPPanel.Instance.RefreshSystemUI();
			}
			break;

			case (byte)JPVIP_OP_CODE.CANCEL_AUTO:
			int index = (int)operationResponse.Parameters[(byte)ParameterCode.Idx];
			if(operationResponse.ReturnCode ==1)
			{
					m_Infos[index].m_bAutoBuy =false;
			}
			
				break;

		}
	}



	/// <summary>
	/// nType defaults to 0 and is sent as the index parameter.
	/// </summary>
	public void RequestJPVIP(JPVIP_OP_CODE opCode,int nType =0 )
	{
		Dictionary<byte, object> parameters = new Dictionary<byte, object>();
		parameters.Add((byte)ParameterCode.OpCode, (byte)opCode);
		parameters.Add((byte)ParameterCode.Idx, nType);
		
		Game.Instance.SendToServer((byte)OperationCode.Family, parameters, true);
	}
	
	//请求领取礼包
	public void RequestTakeGift(int nIdx)
	{
		Dictionary<byte, object> parameters = new Dictionary<byte, object>();
		parameters.Add((byte)ParameterCode.OpCode, (byte)JPVIP_OP_CODE.TAKE_GIFT);
		parameters.Add((byte)ParameterCode.Idx, nIdx);
		
		Game.Instance.SendToServer((byte)OperationCode.Family, parameters, true);
	}
	
	//请求取消自动续费
	public void RequestCancelAutoBuy(int nIdx)
	{
		Dictionary<byte, object> parameters = new Dictionary<byte, object>();
		parameters.Add((byte)ParameterCode.OpCode, (byte)JPVIP_OP_CODE.CANCEL_AUTO);
		parameters.Add((byte)ParameterCode.Idx,nIdx );
		
		Game.Instance.SendToServer((byte)OperationCode.Family, parameters, true);
	}
	
}
