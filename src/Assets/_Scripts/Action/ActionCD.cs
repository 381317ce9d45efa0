/*
 * Tracks one cooldown, identified by ID, in milliseconds against Unity's Time.time. StartCooldown
 * records the start. IsFinished only turns true when Update is called with a later time, while
 * GetLeftMS reads the clock itself.
 */
using UnityEngine;
using System;

public class ActionCD
{
    public ActionCD(int id)
    {
        cdID = id;
    }

    public void StartCooldown(int nCDTime)
    {
        if (nCDTime == 0)
        {
            IsFinished = true;
            CDTime = 0;
            startTime = 0;
        }
        else
        {
            startTime = Time.time;
            CDTime = nCDTime;
            IsFinished = false;
        }
    }
    public int GetLeftMS()
    {
        int pastMS = (int)((Time.time - startTime) * 1000);
        int leftMS = Math.Max(CDTime - pastMS, 0);
        return leftMS;
    }
    
    public void Update(float time)
    {
        if (startTime + CDTime / 1000f < time)
            IsFinished = true;
    }

    public int cdID;

    public float startTime;

    public int CDTime;

    public bool IsFinished;

}
