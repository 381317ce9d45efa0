/*
 * Stores an X and a Y float offset as component fields.
 */
using UnityEngine;

public class HelpArrowOffset : MonoBehaviour
{
    public float X = 0;

    public float Y = 0;

}
