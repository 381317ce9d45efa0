/*
 * Holds the label that EnchantTable sets for one property row.
 */
using UnityEngine;

public class EnchantTableData : MonoBehaviour
{
	public	UILabel	m_Label;
}
