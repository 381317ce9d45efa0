/*
 * Byte invite results: 0 is none, 1 is OK, and 2 to 5 are other outcomes.
 */
using UnityEngine;

public enum KaKaoInviteResult : byte
{
	KAKAO_INVITE_NONE = 0x00,
	Kaka_Inivte_OK = 0x01,
	KAKAO_INVITE_SAME = 0x02,
	KAKAO_INVITE_TWENTY = 0x03,
	KAKAO_INVITE_THIRTY = 0x04,
	KAKAO_CODE_NONE = 0x05,
};
