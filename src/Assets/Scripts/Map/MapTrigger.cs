/*
 * Ties story trigger data to area events, conditions and actions: Init registers the trigger as a
 * listener, and each event callback runs the actions when the trigger is enabled and its
 * conditions hold.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapTrigger : MapEventListener
{
    public bool enabled;
    public StoryMapTriggerData m_srcData;
    private List<MapCondition> m_conditions;
    private List<MapAction> m_actions;

    public MapTrigger()
	{
	}
	
	public void Init(StoryMapTriggerData data, MapEventWorld evWorld, MapConditionWorld coWorld, MapActionWorld acWorld)
	{
	    m_srcData = data;
	    
	    if(m_srcData.mapEvents != null)
	    for(int i=0;i<m_srcData.mapEvents.Length;i++)
	    {
	        // Passing this lets each matching area box call DoTrigger here.
	        evWorld.RegisterEventListener(this, m_srcData.mapEvents[i]);
	    }
	    
	    if(m_srcData.mapConditions != null)
	    {
	    m_conditions = new List<MapCondition>();
	    for(int i=0;i<m_srcData.mapConditions.Length;i++)
	    {
	    }
	    }
	    
	    if(m_srcData.mapActions != null)
	    {
	    m_actions = new List<MapAction>();
	    for(int i=0;i<m_srcData.mapActions.Length;i++)
	    {
	        m_actions.Add(acWorld.CreateAction( m_srcData.mapActions[i]));
	    }
	    }
	    
	    // Bit 1 of triggerType enables the trigger and bit 2 disables it after it first fires, so
	    // 3 fires once, 1 fires every time, and 2 never fires through DoTrigger unless enabled is
	    // set to true.
	    if( (m_srcData.triggerType & 1) > 0)
	        enabled =true;
	    else
	        enabled = false;
	}
	
	public override void DoTrigger()
	{
	    if(enabled)
	    {
	    DoUpdate();
	    if((m_srcData.triggerType & 2) > 0)
	        enabled = false;
	    }
	}
	
	/// <summary>
	/// Skips the enabled check, so calling it directly runs the actions whenever conditions hold.
	/// </summary>
	public void DoUpdate()
	{
	    if(ConditionIsTrue())
	    {
	        DoActions();
	    }
	}
	
	public bool ConditionIsTrue()
	{
	    // No condition list counts as true; the loop stops at the first false condition.
	    if(m_conditions == null) return true;
	    for(int i=0;i<m_conditions.Count;i++)
	    {
            if (m_conditions[i].IsTrue() == false)
            {
                return false;
            }
	    }
	    return true;
	}
	
	public void DoActions()
	{
	    if(m_actions == null) return;
	    for(int i=0;i<m_actions.Count;i++)
	    {
	        m_actions[i].DoAction();
	    }
	}
}
