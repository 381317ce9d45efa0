/*
 * Exposes one inspector flag, SleepAtBegin, false by default, with no logic.
 */
using UnityEngine;

public class StandMonster : MonoBehaviour {

    public bool SleepAtBegin = false;

}
