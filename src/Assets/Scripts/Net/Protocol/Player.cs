/// <summary>
/// 玩家角色信息
/// </summary>
public class Player
{
    /// <summary>
    /// 角色id
    /// </summary>
    public int PlayerID { get; set; }
    /// <summary>
    /// 帐号角色名
    /// </summary>
    public string PlayerName { get; set; }
    /// <summary>
    /// 屏蔽居名-显示用的名字
    /// </summary>
    public string PlayerNameShow { get; set; }
    /// <summary>
    /// 是否创建角色中
    /// </summary>
    public bool InCreate { get; set; }
    /// <summary>
    /// 副将模型编号
    /// </summary>
    public int RoleType
    {
        get { return myRoleData.RoleType; }
        set { myRoleData.RoleType = value; }
    }
    /// <summary>
    /// 进入地图状态
    /// </summary>
    public bool IsEnterMap;
    /// <summary>
    /// 是否主角
    /// </summary>
    private bool mIsMasterPlayer;
    /// <summary>
    /// 是否主角
    /// </summary>
    public bool IsMasterPlayer
    {
        get { return mIsMasterPlayer; }
        set { mIsMasterPlayer = value; }
    }
    /// <summary>
    /// 角色数据
    /// </summary>
    private RoleDataRaw mRoleData = new RoleDataRaw();
    /// <summary>
    /// 角色数据
    /// </summary>
    public RoleDataRaw myRoleData
    {
        set { mRoleData = value; }
        get
        {
            if (IsMasterPlayer)
            {
                return Hero.MyHero.myRoleData;
            }
            else
            {
                return mRoleData;
            }
        }
    }

    /// <summary>
    /// 构建角色
    /// </summary>
    /// <param name="actorNr"></param>
    public Player(int actorNr)
    {
        IsMasterPlayer = false;
        PlayerID = actorNr;
        PlayerName = "UNKNOWN";
        RoleType = 0;//默认路人,展示角色仅根据职业播放战斗动作
        IsEnterMap = false;
        InCreate = false;
    }

    /// <summary>
    /// 根据角色数据生成登录用角色数据
    /// </summary>
    /// <returns></returns>
    public RoleLoginData GenerateLoginData()
    {
        RoleLoginData lData = new RoleLoginData();
        lData.RoleType = RoleType;
        lData.Level = myRoleData.Level;
        lData.Name = PlayerName;
        lData.RoleID = 0;
        lData.Sex = myRoleData.Sex;
        lData.Face = myRoleData.FaceID;

        if (IsMasterPlayer == true)
        {
            lData.ModelIDs = (int[])Hero.MyHero.DressingModels.Clone();
        }
        else
        {
            lData.ModelIDs = (int[])this.myRoleData.DressingModels.Clone();
        }

        return lData;
    }
    /// <summary>
    /// 网络位置
    /// </summary>
    public float PosX { get; set; }
    /// <summary>
    /// 网络位置
    /// </summary>
    public float PosZ { get; set; }
    /// <summary>
    /// 网络血量
    /// </summary>
    public int CurHp { get; set; }
    /// <summary>
    /// 最大血量
    /// </summary>
    public int MaxHp { get; set; }
    /// <summary>
    /// 分配初始坐标位置
    /// </summary>
    public bool AllocPos { get; set; }
    /// <summary>
    /// 1主角 2副将1 3副将2
    /// </summary>
    public int PGroup { get; set; }
    /// <summary>
    /// 是否移动中
    /// </summary>
    public bool IsMove { get; set; }
    /// <summary>
    /// 是否是队长
    /// </summary>
    public int IsLeader { get; set; }
    /// <summary>
    /// 装备GS
    /// </summary>
    public int EquipGS { get; set; }
    /// <summary>
    /// 公会名
    /// </summary>
    public string GuildName { get; set; }
    /// <summary>
    /// 公会职称
    /// </summary>
    public int GuildPost { get; set; }
    /// <summary>
    /// 客户户端的移动速度
    /// </summary>
    public float NetMoveSpeed { get; set; }

    public int nGMLevel { get; set; }

    /// <summary>
    /// 地图精灵相关
    /// </summary>
    public int m_SpriteLevel { get; set; }
    public bool m_SpriteShow { get; set; }

    /// <summary>
    /// 公会标识
    /// </summary>
    public int GuildID { get; set; }
    /// <summary>
    /// 是否处于公会守护状态
    /// </summary>
    public int GuildProtect { get; set; }
    /// <summary>
    /// 攻击速度
    /// </summary>
    public int NetAttackSpeed { get; set; }
}
