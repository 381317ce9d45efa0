/*
 * Adds a public integer ID to a game object, which can be set in the inspector.
 */
using UnityEngine;

public class GOInfo : MonoBehaviour
{
	public int ID;
}
