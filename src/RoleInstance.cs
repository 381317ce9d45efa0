using UnityEngine;

public class RoleInstance : MonoBehaviour
{
    public RoleInstance()
    {
    }
    
    void Start()
    {
    }
    
    // Update is called once per frame
    void Update()
    {
    }
}
