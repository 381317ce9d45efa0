/// <summary>
/// Byte keys 1 to 13 (0x0D) for monster fields; because numbering starts at 1, no member has value
/// 0.
/// </summary>
public enum MONSTER_INFO : byte
{
	OBJECTID		=	0x01,
	ASSETID			=	0x02,
	ISENDBOSS		=	0x03,
	LEVEL			=	0x04,
	MONSTERTYPE		=	0x05,
	DROPID			=	0x06,
    POSX            =   0x07,
    POSZ            =   0x08,
    MONSTER_CURHP   =   0x09,
    MONSTER_MAXHP   =   0x0A,
    MONSTER_MASTER  =   0x0B,
    SKILLIDX        =   0x0C,
    SUMMON_OWNER    =   0x0D
}
