/// <summary>
/// Four status enums for gift and reward results. Each is numbered from 0 in declaration order.
/// </summary>
public enum FirstConsumptionType
{
    packFull,
    success,
    rewardList,
}

public enum EveryDayReward_TYPE
{
    reward_get,
    reward_today,
    reward_compensation,    //days compensation
    reward_noget,
}

public enum EveryDayReward_OVERTYPE
{
    ok,
    full,
    buy,
    seven,
    fail,
    noVipGold,
}

public enum E_FLASH_TYPE
{
    EFT_ONLINE = 0,
    EFT_LOGIN,
    EFT_DAYACTIVE,
    EFT_OFFLINEEXP,
    /// <summary>
    /// EFT_ALL is 4, one past the last single flash kind.
    /// </summary>
    EFT_ALL,
}
