/*
 * Empty class with only a default constructor and no state.
 */
using UnityEngine;

public class GameRoomsParam
{
    public GameRoomsParam()
    {
    }
}
