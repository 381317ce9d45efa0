// One stat of an item (ItemBase.stats); no stat fields are read by the game.
public class InvStat
{
}
