/*
 * Holds the zone screen and its reward-choice buttons. GetRewardBtn clears every check mask
 * through the reward panel before marking its own, so only one choice shows as checked, and stores
 * its index and explanation there. GameUIZone publishes itself as Instance and skips the
 * daily-reward teaching stage on Awake. It also pulses the mail icon when new mail exists and
 * shows or hides the chat box together with its root.
 */
using UnityEngine;

public class GetRewardBtn : MonoBehaviour
{
	public int nIndex;
	public UILabel m_showText;
	public UISprite checkMask;
	
	void OnClick()
	{
		GameGetRewardPanel.Instance.DisableCheckMask();

			checkMask.enabled = true;
			GameGetRewardPanel.Instance.Btn_Status = nIndex;			
			// The text key ends in the index, so nIndex 2 reads LBL_GETREWARDBX_2.
			GameGetRewardPanel.Instance.RewardExplain.text = GameConfig.GetString("LBL_GETREWARDBX_" + nIndex.ToString());			
		
	}
}

public class GameUIZone : MonoBehaviour
{
	// VARS
	public GameObject m_uiRoot;
	public GameObject freshMail;
	public GameObject functionpopup1;
	public GameObject functionpopup2;
	public UISprite popup_sprite;
	#region function_popup
	public Vector3 functionpopup_pos{get;set;}
    #endregion
		
	// SINGLETON
	private static GameUIZone mInstance = null;

	public static GameUIZone Instance
	{
		get { return mInstance; }
	}
	
	// MONOBEHAVIOUR
	void Awake()
	{
		mInstance = this;
		
		//跳过可领取奖品
		if (UITeachingData.instance.TeachingStageFlag != null)
		{
			UITeachingData.instance.TeachingStageFlag[0] = true; 
			if(UITeachingData.instance.curTeachingStage == TeachingStage.TeachingStage_DailyReward)
			{
				UITeachingData.instance.curTeachingStage = TeachingStage.TeachingStage_Max;
			}
		}
	}
	
	void Start()
	{
		freshMail.GetComponent<TweenScale>().enabled = false;
		functionpopup_pos = Vector3.zero;
		if(Hero.MyHero.m_MailBox.GetNewMailCount() > 0)
		{
			freshMail.GetComponent<TweenScale>().enabled = true;
		}
		else
		{
			freshMail.GetComponent<TweenScale>().enabled = false;
		}
		
	
	}
	
	void OnDestroy()
	{
		mInstance = null;
	}
	
	// METHOD
	public void SetShow(bool bValue)
	{
		if (m_uiRoot.activeSelf != bValue)
		{
			m_uiRoot.SetActive(bValue);
			// The chat box may not exist yet, so it is only toggled when present, and only when
			// the root actually changed.
			if (GameUIHUDChatBox.Instance != null)
			{
				GameUIHUDChatBox.Instance.SetShow(bValue);
			}
		}
	}
}
