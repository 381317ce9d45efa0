/*
 * Holds one item's networked data: identifiers, position, base item, amount and durability, as
 * public fields.
 */
using UnityEngine;

public class NetItemInfo 
{
    private enum E_ITEM_POSITION
    {
        E_EQUIPMENT = 0,
        E_BACKPACK,
    }
    
    public int UID;
    public int ItemPosition;
    public int PositionIndex;
    public int BaseItemID; 
    public int Amount;
    public int Durability;
}
