/*
 * Holds an integer ID that is set in the Inspector on a game object.
 */
using UnityEngine;

public class GameObjectInfo : MonoBehaviour 
{
    public int ID;
}
