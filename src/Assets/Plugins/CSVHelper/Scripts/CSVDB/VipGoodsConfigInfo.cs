// One row of the "VipConfig" table as VipConfigDB reads it.
public class VipGoodsConfigInfo
{
    public int ID;
    public string Effect1_Text;
    public string Effect2_Text;
}
