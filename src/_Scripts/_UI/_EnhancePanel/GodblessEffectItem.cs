/*
 * One effect row: Clear hides and empties the icon and both labels, and SetContent fills the
 * labels and shows all three.
 */
using UnityEngine;
public class GodblessEffectItem : MonoBehaviour {
	
	public UILabel lblEffect;
	public UILabel lblValue;
	public UISprite img;
	
	public void Clear()
	{
		img.enabled = lblValue.enabled = lblEffect.enabled = false;
		lblValue.text = lblEffect.text = string.Empty;
	}
	
	public void SetContent(string effectName,string effectValue)
	{
		lblEffect.text = effectName;
		lblValue.text = effectValue;
		img.enabled = lblValue.enabled = lblEffect.enabled = true;
	}
}
