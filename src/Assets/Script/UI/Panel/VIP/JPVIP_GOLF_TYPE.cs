// The four JP VIP (noble) plans, by the index the server gives them (JPVIPNetMsg.m_Infos 1-4).
public enum JPVIP_GOLF_TYPE
{
    JPVIP_CONVEN = 1,
    JPVIP_MONEY = 2,
    JPVIP_GOOD = 3,
    JPVIP_UP = 4,
}
