/*
 * Applies mTextColor to the TextMesh material once at Start, then removes this component.
 */
using UnityEngine;

public class Text3DStyle : MonoBehaviour {

	public Color mTextColor = Color.white;

	// Use this for initialization
	void Start () {
	
		TextMesh mesh = gameObject.GetComponent(typeof(TextMesh)) as TextMesh;
		
		if(mesh != null)
		{
			mesh.renderer.material.color = mTextColor;
		}
		
		Destroy(this);
	}
}
