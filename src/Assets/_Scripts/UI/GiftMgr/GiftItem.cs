/*
 * Click handler for a gift button. When the linked GiftItem has isExtraAdd set, it shows a
 * confirmation for a paid re-claim costing takeGem. Otherwise it requests the normal reward for
 * the item's task id.
 */
using UnityEngine;

public class ButtonGiftEvent : MonoBehaviour
{
    public GiftItem giftItem;      //物品的类型 对应的是服务器的任务ID
    public const int takeGem = 100;//是vip的等级三再次领取取得的元宝
    private void OnClick()
    {
        if (giftItem.isExtraAdd)//激活度可以返还的边框
        {
            GameUIMessageBox.MsgBoxResultHandler handle = new GameUIMessageBox.MsgBoxResultHandler(RoleActiveRerecivier);
            // takeGem (100) is inserted into the configured message text.
            string  s=string.Format( GameConfig.GetString("DayRewardNeedMoney"),takeGem);
            GameUIMessageBox.DoMessageBox(s, handle,false);
        }
        else
        {
            UIGiftNetMsg.Instance.RequestReceive(giftItem.activeTaskInfo.taskId);//普通发放奖励
        }
    }
    bool RoleActiveRerecivier(bool isBy)
    {
        if (isBy)
        {
            // After the player confirms, the re-claim is requested only when VipGold is at least
            // 100. Otherwise the not-enough-gold box is shown.
            if (Hero.MyHero.VipGold >= takeGem)
            {
                UIGiftNetMsg.Instance.RequestRereceive(giftItem.activeTaskInfo.taskId);//在领一次
            }
            else
            {
                GameUIMessageBox.Instance.DoNotEnoughVipGold();
            }
        }
        // Returns true whatever the answer was.
        return true;
    }
}
