/*
 * Data holder pairing a target GameObject with two float timing values.
 */
using UnityEngine;

public class OnWatchTarget
{
	public float OnWatchTime;
	public float DoHurtTime;
	public GameObject TargetObj;
}
