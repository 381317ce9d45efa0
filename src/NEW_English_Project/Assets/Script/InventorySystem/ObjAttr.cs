// Keys of one auction item's Hashtable (InvAuctionItem.LoadActionItem/LoadDealItem).
// Key 5 of the same table is the player's last bid (NetMsgHandler.LoadMyBidItem) and
// 22-24 the deal type, time and money (LoadMyDealInfo).
public enum ObjAttr : byte
{
    P_ITEMID = 0,
    P_COUNT = 1,
    P_REMAIN_TIME = 2,
    P_BID_PRICE = 3,
    P_FIX_PRICE = 4,
    P_AUCTION_ID = 6,
}
