/*
 * Gives one property row a reference to the label it displays.
 */
using UnityEngine;

public class Enchanting_propertySlot : MonoBehaviour {

	public UILabel m_property_slot;
}
