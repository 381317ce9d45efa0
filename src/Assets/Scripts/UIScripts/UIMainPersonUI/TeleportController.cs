using UnityEngine;

// A teleporter placed in a town scene; uid is its row in teleporterconfig (TeleporterDatabase).
// PublicZoneController finds it by uid and the hero's auto-path walks to its position.
public class TeleportController : MonoBehaviour
{
    public int uid;
}
