using UnityEngine;

public enum KaKaoInviteCodeGift : byte
{
	KAKAO_GIFT_SUCCESS = (byte)0x00,
	KAKAO_GIFT_BAG_FULL = (byte)0x01,
	KAKAO_GIFT_INVALID_CODE = (byte)0x02,
	KAKAO_GIFT_RE_GET = (byte)0x03,
};
