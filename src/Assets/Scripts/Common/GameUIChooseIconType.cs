/*
 * Eight named icon choices, numbered one after another from 0 through 7.
 */
using UnityEngine;

public enum GameUIChooseIconType
{
	BackPack = 0,
	Character = 1,
	Friend = 2,
	Task = 3,
	Skill = 4,
	Talent = 5,
	Soul = 6,
	Sprite = 7,
}
