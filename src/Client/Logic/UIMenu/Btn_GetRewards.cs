/*
 * Reward-panel buttons. Quit returns the main menu to the game-start state, and GetReward passes
 * the panel's own Btn_Status to GetComfirm.
 */
using UnityEngine;

public class Btn_GetRewards : MonoBehaviour {
	public enum GetRewards
	{
		Quit,
		GetReward
	}
		
#region Member Variables
	public GetRewards CurStatus;	
#endregion
	void OnClick()//处理按钮dui
	{
		SetStatus(CurStatus);
	}
	
	void SetStatus(GetRewards hehe)//获取当前按下的按钮
				{
			switch(hehe)
			{
			case GetRewards.Quit:
				GameUIMainMenu.Instance.SetCurStatue(GameUIMainMenu.E_UISTATUS.E_GAMESTART);
				break;
			case GetRewards.GetReward:
				GameGetRewardPanel.Instance.GetComfirm(GameGetRewardPanel.Instance.Btn_Status);
				break;
			default:
				break;
			}
}
}
