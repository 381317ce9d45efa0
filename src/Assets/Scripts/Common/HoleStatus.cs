using UnityEngine;

public enum HoleStatus
{
	//空洞状态
	NO_HOLE=0,
	
	//空孔状态
	BLANK_HOLE=1,	
}
