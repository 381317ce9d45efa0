/*
 * Int-backed mail head icon kinds, from 0 for none through 3.
 */
using UnityEngine;

public enum MAIL_HEAD_ICON
{
	MHI_NONE = 0x00,
	MHI_PLAYERITEM = 0x01,
	MHI_SYSTEM = 0x02,
	MHI_SYSTEMITEM = 0x03
}
