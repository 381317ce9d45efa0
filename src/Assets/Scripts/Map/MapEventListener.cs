/// <summary>
/// Base listener whose DoTrigger does nothing; MapTrigger overrides it to react to map events.
/// </summary>
public class MapEventListener
{
    public MapEventListener()
    {
    }

    public virtual void DoTrigger()
    {
    }
}
