/*
 * Byte parameter keys, with NONE at 0 followed by eight named fields that end with Amount at 8.
 */
using UnityEngine;

public enum OperationParameterCode : byte
{
	NONE				= (byte)0x00,
	Index				= (byte)0x01,
	OP_CSP_SEND_DATA	= (byte)0x02,
	RecentRankInfo		= (byte)0x03,
	AccountID		= (byte)0x04,
	ListIdx			= (byte)0x05,
	RoleName		= (byte)0x06,
	KakaoInvite	= (byte)0x07,
	Amount		= (byte)0x08,
};
