/// <summary>
/// Allows a name unless SensitiveCreateRoleWorlds.filter returns null for it.
/// </summary>
class class_sensitiveWords
{
    public static bool CanCreate(string str)
    {
        string replaceWorld = SensitiveCreateRoleWorlds.filter(str,true);


        if(replaceWorld == null)
        {
        return false;        
        }
        return true;
    }

}
