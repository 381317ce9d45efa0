/*
 * Three guild ranks numbered from 1, so the default value 0 matches no member.
 */
using UnityEngine;

public enum GUILD_PURVIEW
{
	President = 1,
	Admin = 2,
	GeneralMember = 3,
}
