/*
 * A click calls the hero controller's AutoWay with the fixed point (40, 20) and 0.
 */
using UnityEngine;

public class WayButton : MonoBehaviour {
	
	void OnClick()
	{
		Hero.MyHero.heroController.AutoWay(new Vector2(40,20),0);
	}
}
