using UnityEngine;

// sample script to achieve this functionality: the link works only when clicked on the word, on the characters
// Can be exended and adjusted to adapt to different uses.

public class LabelClick : MonoBehaviour {

	public UILabel targetLabel ;
	
	void OnPress (bool b)
	{
		if (b && targetLabel != null) {
			targetLabel.ClickOnPos(UICamera.lastHit.point);
		}
	}
}
