/*
 * Scrolls the renderer's main texture offset over time; each axis is Time.time times scrollSpeed
 * times its factor, so 4 s at speed 0.5 and factor 1 gives 2.
 */
using UnityEngine;

public class test : MonoBehaviour {
    public float scrollSpeed = 0.5f;
    public float X_offset = 1;
    public float Y_offset = 1;


    // Update is called once per frame
    void Update()
    {
        if (renderer.material != null)
        {
            float offsetx = Time.time * scrollSpeed * X_offset;
            float offsety = Time.time * scrollSpeed * Y_offset;

            renderer.material.mainTextureOffset = new Vector2(offsetx, offsety);
        }

        
    }
}
