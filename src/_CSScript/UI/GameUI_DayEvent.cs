/*
 * Publishes the live instance statically from Awake and clears it on destroy.
 */
using UnityEngine;

public class GameUIDayEvent : MonoBehaviour
{
	private static GameUIDayEvent mInstance;

    public static GameUIDayEvent Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        mInstance = null;
    }
}
