/*
 * Byte error results for Kakao sends and receives; 0 means no error, and the other six values name
 * specific send or receive failures.
 */
using UnityEngine;

public enum KAKAO_ERROR_RLT : byte 
{
	KAKAO_KER_NONE					= (byte)0x00,
	KAKAO_KER_SEND_MAX_20			= (byte)0x01,
	KAKAO_KER_SEND_IN_2HOUR			= (byte)0x02,
	KAKAO_KER_SEND_TARGET_FULL30	= (byte)0x03,
	KAKAO_KER_RECV_ERROR_INDEX		= (byte)0x04,
	KAKAO_KER_RECV_ERROR_NAME		= (byte)0x05,
	KAKAO_KER_RECV_CSP_MAX			= (byte)0x06,
};
