/*
 * Fades the tint brightness of several effect objects in step with one animation clip's normalized
 * time, and hides the object once the clip's time passes its length. Start turns inspector keys
 * given in integer frames into fractions of a max frame plus segment widths. Update uses these to
 * map the clip position onto a rise, hold and fall shape for each object. PlayEffect activates the
 * object and starts the clip, Update works only while that flag is set, and StopEffect clears it
 * and deactivates.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Before m_0Frame brightness is 0; it rises until m_01Frame, holds full until m_11Frame, falls
/// until m_10Frame, then stays 0, all counted against m_MaxFrame.
/// </summary>
[System.Serializable]
public class AlphaAniKey
{
	public GameObject EffectObj;
	public int m_MaxFrame;
	public int m_0Frame;
	public int m_01Frame;
	public int m_11Frame;
	public int m_10Frame;
	public float m_fMaxColor = 1.0f;
}

// 주의 => Script 가 붙어있는 이펙트 오브젝트에 AnimationClip 꼭 붙이는거 잊지마시요..
[System.Serializable]
public class AlphaAniKeyFloat
{
	public GameObject EffectObj;
	public float m_f0Frame;
	public float m_f01Frame;
	public float m_f11Frame;
	public float m_f10Frame;
	public float m_fdist0;
	public float m_fdist01;
	public float m_fdist11;
	public float m_fdist10;
	public float m_fdist0e;
	public float m_fMaxColor = 1.0f;
}

public class PingpongAlpha : MonoBehaviour {

	public float m_AniNormalSpeed = 1.0f;
	public AnimationClip m_AniClip;

	// Alpha
	public AlphaAniKey[] m_AlphaAnimationKey;
	List<AlphaAniKeyFloat> m_AlphaKeyFloat = new List<AlphaAniKeyFloat>();

	// material 에서 직접 보간하는 방식보다 너무 복잡하게 느껴진다고 하셔서... 일반 Key Animation 설정 옵션에서 
	// max Frame 을 넣으면 Star 0~ middle-start ~ middle-end ~ Endframe 설정으로 일단 만들어 보았습니다.
	float m_pp = 0.0f;
	Color m_showColor = Color.white;
	float m_tmp = 0.0f;
	
	bool m_bPlaying = false;
	AnimationState _animationState = null;
		
	// Use this for initialization
	void Start () {

		// The clip must be on this object's Animation component; the state cached here supplies
		// normalizedTime in Update.
		_animationState = gameObject.animation[m_AniClip.name];

		// m_AlphaAnimationKey 내용을 m_AlphaKeyFloat 에 옮겨 담는다.
		for (int i = 0; i < m_AlphaAnimationKey.Length; ++i) {
			AlphaAniKeyFloat pAlphakeyfloat = new AlphaAniKeyFloat();
			pAlphakeyfloat.EffectObj = m_AlphaAnimationKey[i].EffectObj;
			// m_MaxFrame must be non-zero. Example: max 30 with keys 3, 9, 21, 27 gives 0.1, 0.3,
			// 0.7, 0.9, widths 0.1, 0.2, 0.4, 0.2 and a tail of 0.1.
			pAlphakeyfloat.m_f0Frame = (float)m_AlphaAnimationKey[i].m_0Frame / (float)m_AlphaAnimationKey[i].m_MaxFrame;
			pAlphakeyfloat.m_f01Frame = (float)m_AlphaAnimationKey[i].m_01Frame / (float)m_AlphaAnimationKey[i].m_MaxFrame;
			pAlphakeyfloat.m_f11Frame = (float)m_AlphaAnimationKey[i].m_11Frame / (float)m_AlphaAnimationKey[i].m_MaxFrame;
			pAlphakeyfloat.m_f10Frame = (float)m_AlphaAnimationKey[i].m_10Frame / (float)m_AlphaAnimationKey[i].m_MaxFrame;
			pAlphakeyfloat.m_fdist0 = pAlphakeyfloat.m_f0Frame;
			pAlphakeyfloat.m_fdist01 = pAlphakeyfloat.m_f01Frame - pAlphakeyfloat.m_f0Frame;
			pAlphakeyfloat.m_fdist11 = pAlphakeyfloat.m_f11Frame - pAlphakeyfloat.m_f01Frame;
			pAlphakeyfloat.m_fdist10 = pAlphakeyfloat.m_f10Frame - pAlphakeyfloat.m_f11Frame;
			pAlphakeyfloat.m_fdist0e = 1.0f - pAlphakeyfloat.m_f10Frame;
			pAlphakeyfloat.m_fMaxColor = m_AlphaAnimationKey[i].m_fMaxColor;
			m_AlphaKeyFloat.Add(pAlphakeyfloat);
		}

		animation[m_AniClip.name].normalizedSpeed = m_AniNormalSpeed;

		// Stopped here so that nothing plays until PlayEffect.
		animation.Stop();
	}
	

	void Update () {
		
		if (!m_bPlaying) return;

		m_pp = _animationState.normalizedTime;
		// Keeps only the fraction when the clip has looped, e.g. 2.25 becomes 0.25.
		if (m_pp > 1.0f) {
			m_pp = m_pp - Mathf.Floor(m_pp);
		}
		
		foreach (AlphaAniKeyFloat pKeyFrame in m_AlphaKeyFloat) {			
			if (pKeyFrame.EffectObj) {
				m_tmp = m_pp;

				bool bFirst = false;

				// A segment is tested only if its width is positive, and the first match sets
				// m_tmp. With the example keys, 0.2 gives (0.2-0.1)/0.2 = 0.5 and 0.8 gives
				// (0.9-0.8)/0.2 = 0.5.
				if (pKeyFrame.m_fdist0 > 0.0f) {
					if (m_tmp < pKeyFrame.m_f0Frame) {
						bFirst = true;
						m_tmp = 0.0f;
					}
				}

				if (!bFirst) {
					if (pKeyFrame.m_fdist01 > 0.0f) {
						if (m_tmp > pKeyFrame.m_f0Frame && m_tmp < pKeyFrame.m_f01Frame) {
							bFirst = true;
							m_tmp = (m_tmp - pKeyFrame.m_f0Frame) / pKeyFrame.m_fdist01;
						}
					}
				}

				if (!bFirst) {
					if (pKeyFrame.m_fdist11 > 0.0f) {
						if (m_tmp > pKeyFrame.m_f01Frame && m_tmp < pKeyFrame.m_f11Frame) {
							bFirst = true;
							m_tmp = 1.0f;
						}
					}
				}

				if (!bFirst) {
					if (pKeyFrame.m_fdist10 > 0.0f) {
						if (m_tmp > pKeyFrame.m_f11Frame && m_tmp < pKeyFrame.m_f10Frame) {
							bFirst = true;
							m_tmp = (pKeyFrame.m_f10Frame - m_tmp) / pKeyFrame.m_fdist10;
						}
					}
				}

				if (!bFirst) {
					if (pKeyFrame.m_fdist0e > 0.0f) {
						if (m_tmp > pKeyFrame.m_f10Frame) {
							bFirst = true;
							m_tmp = 0.0f;
						}
					}
				}

				// Scaled by m_fMaxColor and written to rgb only; alpha keeps white's 1.
				m_tmp = m_tmp * pKeyFrame.m_fMaxColor;
				m_showColor.r = m_tmp;
				m_showColor.g = m_tmp;
				m_showColor.b = m_tmp;

				pKeyFrame.EffectObj.renderer.material.SetColor("_TintColor", m_showColor);
			}
		}

		// 애니메이션 재생시간이 끝나면 이펙트 Off
		if (animation[m_AniClip.name].time > animation[m_AniClip.name].length) {
			// StopEffect also clears m_bPlaying, so later Updates return at once.
			StopEffect();
		}
	}


	public void PlayEffect(bool bRandRot = false)
	{
		gameObject.SetActive(true);		
		
		if (bRandRot) {
			// Turns by a random angle about the object's own up axis, composed onto the current
			// rotation, so repeated plays add up.
			Quaternion q = Quaternion.AngleAxis(Random.Range(0.0f, 360.0f), transform.up);
			q = transform.rotation * q;
			transform.rotation = q; 
		}

		animation.Play();
		m_bPlaying = true;
	}
	
	public void StopEffect()
	{
		animation.Stop();
		m_bPlaying = false;
		
		gameObject.SetActive(false);
	}
}
