// First argument of GuildMain.ShowCreateNewGuild(isCan, msg): a value above 0 opens the
// guild creation box.
public static class GuildType
{
    public const int CREATEGUILD = 1;
}
