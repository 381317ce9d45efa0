/*
 * Data holder for one event: target object id, event type id and an attached hashtable.
 */
using System.Collections;

public class ObjectEvent
{
    public ObjectEvent()
    {
        
    }
    
    // 事件处理对象的ID
    public int ObjectID { get; set; }
  
    // 事件的类型ID
    public int EventTypeID { get; set; }
    
    // 事件的内存附加信息
    public Hashtable ObjectData { get; set; }
}
