using UnityEngine;

public enum MAP_ACTION_STORY_TYPE{
	
	//跳转剧情		storyid 		=		跳转剧情ID	
	jumpToNextScene=1,
	
}
