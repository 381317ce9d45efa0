public enum E_YearPanel
{
    E_ActionPanel,
    E_ExchangePanel,
}

public enum E_TabPanal
{
    ETP_None,
    ETP_Actions,                //ui in containedUI
    ETP_CumulativeRecharge,
    ETP_ExchagePanel,           // 音乐节兑换礼物
    ETP_FirstConsumption,       //日本新亲密付  前两天
    ETP_WarmPrompt,             //日本新温馨提示  后五天
    ETP_TimingGift,             //日本新限时礼物包  温馨提示里面
    ETP_LotteryScore,			//博饼
}
