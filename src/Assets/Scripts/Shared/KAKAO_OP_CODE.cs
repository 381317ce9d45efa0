/*
 * Byte operation codes for Kakao features: 0 is none, and 1 to 9 cover send and receive data, CSP
 * sending and receiving, player info, logging and invites.
 */
using UnityEngine;

public enum KakaoOpType : byte
{
	NONE						= (byte)0x00,
	KAKAO_REQUEST_SEND_DATA		= (byte)0x01,
	KAKAO_SEND_CSP				= (byte)0x02,
	KAKAO_REQUEST_RECV_DATA		= (byte)0x03,
	KAKAO_RECV_CSP				= (byte)0x04,
	KAKAO_REQUEST_PLAYER_INFO	= (byte)0x05,
	KAKAO_LOG			= (byte)0x06,
	KAKAO_REQUEST_INVITE_LIST	= (byte)0x07,
	KAKAO_INVITE_KAKAOFRIEND			= (byte)0x08,
	KAKAO_INVITE_CODE			= (byte)0x09,
}
