// Operation codes that the guild forms send under (numbers as in E_OP_TYPE).
public enum CommandID : byte
{
    CommandID_GuildHandler = 184,   // E_OP_TYPE.GUILD
}
