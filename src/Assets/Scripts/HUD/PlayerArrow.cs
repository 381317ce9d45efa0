/*
 * Hides its own GameObject when a collider tagged Player enters its trigger.
 */
using UnityEngine;

public class PlayerArrow : MonoBehaviour {

	public void OnTriggerEnter(Collider other)
	{
        if (!other.CompareTag("Player")) return;
		gameObject.SetActive (false);
        
	}
}
