/*
 * Maps each button's configured type to a page move or a timed gift request.
 */
using UnityEngine;

public class UILotteryScoreBtn : MonoBehaviour
{
    public enum eButtonType
    {
        Pre,
        Next,
        TimingGift_Get,
    }
    public eButtonType buttonType;

    void OnClick()
    {
        switch(buttonType)
        {
            case eButtonType.Pre:
                // true asks for the previous page, false for the next.
                UILotteryScore.Instance.OnBtnPreOrNext(true);
                break;
            case eButtonType.Next:
                UILotteryScore.Instance.OnBtnPreOrNext(false);
                break;
            case eButtonType.TimingGift_Get:
                LotteryScoreMsgHandler.Instance.RequestTimingGiftTake();
                break;
        }  
    }
}
