// Key of the request for the page count of a guild's member list (op 184, value: guild ID).
public enum GuildInfoPageCode : byte
{
    GuildInfoPage = 0,
}
