/*
 * Builds a UIAtlas at runtime with one sprite covering the whole main texture of mat, in pixel
 * coordinates. It then points m_img at that sprite by the texture's name.
 */
using UnityEngine;

public class UISoulContainer : MonoBehaviour {
	
	public UISprite m_img;
	UIAtlas m_uiAtlas;
	
	public Material mat;
	
	void Start () {
		
		ImageLoad();
	}
	
	public void ImageLoad ()
	{	
		// The atlas component is added only once, so later calls reuse it.
		if (m_uiAtlas == null) {
			m_uiAtlas = this.gameObject.AddComponent<UIAtlas>();
			m_uiAtlas.spriteMaterial = mat;
		}
		
		m_uiAtlas.coordinates = UIAtlas.Coordinates.Pixels;
		
		UIAtlas.Sprite sp = new UIAtlas.Sprite();
		
		sp.name = m_uiAtlas.spriteMaterial.mainTexture.name;

        sp.outer = sp.inner = new Rect (0,0,m_uiAtlas.spriteMaterial.mainTexture.width,m_uiAtlas.spriteMaterial.mainTexture.height);
		
		// Clearing first leaves exactly one sprite, the current texture.
		m_uiAtlas.spriteList.Clear();
		
		m_uiAtlas.spriteList.Add(sp);
		
		m_img.atlas = m_uiAtlas;
		
		m_img.spriteName = m_uiAtlas.spriteMaterial.mainTexture.name;
		

		
	}

}
