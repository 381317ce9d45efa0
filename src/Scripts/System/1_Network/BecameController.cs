using UnityEngine;

public class BecameController : MonoBehaviour {
	
	// OnBecameVisible is called when the renderer became visible by any camera
    //当渲染界变为任何摄像机可见时，调用OnBecameVisible  
    void OnBecameVisible() {  
        enabled = true;  
    }  
      
    // OnBecameInvisible is called when the renderer is no longer visible by any camera  
    //当渲染界面不可见时，调用OnBecameInvisible  
    void OnBecameInvisible() {  
        enabled = false;  
    }  
}
