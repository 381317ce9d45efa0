/*
 * Empty MonoBehaviour with no behaviour of its own.
 */
using UnityEngine;

public class HUDButtonQuit : MonoBehaviour {
}
