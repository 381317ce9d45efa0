/*
 * Holds skill effect settings and emits the shakeEffect particles when PerformShake is called.
 */
using UnityEngine;

public class PlayerSkills : MonoBehaviour {
	public ParticleEmitter shakeEffect;
	
	public Transform EffectPos;


	public Transform perfarmTr;
	public float FaintTime = 3f;

	void Start () {
	
	}
	
	public void PerformShake()
	{
		shakeEffect.Emit();
	}
}
