/*
 * On each enable, or when PlayAnimationAgain is called, this object's Animation plays a one-shot
 * show pose, then a looping stand, while the particle system plays. Disabling the object or
 * calling PlayAnimationDisable stops the animation and stops and clears the particles.
 */
using UnityEngine;

public class LockerAnimation : MonoBehaviour 
{
    public AnimationClip m_ShowPose;
    public AnimationClip m_Stand;

	public ParticleSystem m_particleSystem;
	
	void Start ()
	{
        // The show pose plays once on layer 2 and the stand loops on layer 1; SyncLayer(1) keeps
        // the clips on layer 1 in step.
        animation[m_ShowPose.name].wrapMode = WrapMode.Once;
        animation[m_Stand.name].wrapMode = WrapMode.Loop;

        animation[m_ShowPose.name].layer = 2;
        animation[m_Stand.name].layer = 1;

        animation.SyncLayer(1);
    }

    void OnEnable()
    {
        animation.CrossFade(m_ShowPose.name);
        // CompleteOthers starts the stand only after the playing animations, including the show
        // pose, finish.
        animation.PlayQueued(m_Stand.name, QueueMode.CompleteOthers);

		// Passing true also affects child particle systems.
		m_particleSystem.Play(true);
	}
	
	public void PlayAnimationAgain()
    {
        animation.CrossFade(m_ShowPose.name);
        animation.PlayQueued(m_Stand.name, QueueMode.CompleteOthers);	
		
		m_particleSystem.Play(true);
	}

    public void PlayAnimationDisable()
    {
        animation.Stop();
		m_particleSystem.Stop(true);
		// Clearing removes live particles so the next Play starts without old ones.
		m_particleSystem.Clear(true);
    }
    void OnDisable()
    {
        animation.Stop();
		m_particleSystem.Stop(true);
		m_particleSystem.Clear(true);
    }
}
