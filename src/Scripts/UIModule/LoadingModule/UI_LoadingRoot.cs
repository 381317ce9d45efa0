/*
 * Loading screen that fades its sprites and tip label in or out. StartShowEffect and
 * StartHideEffect set the starting alpha and start UpdateEffect, which repeats every 0.05 s and
 * moves alpha by 1/60 toward the target. When a fade-out reaches 0 the root is hidden, and at the
 * end of either fade the timer stops and onEffectFinish is raised. OnEnable puts a random sprite
 * from the first sprite's atlas on the first loading sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILoadingRoot : MonoBehaviour
{
	public delegate void OnEffectFinish();
	public OnEffectFinish		onEffectFinish = null;
	public GameObject			m_root;
	public UISprite[]			m_loadingSprites;
	public UILabel				m_tips;
	private float				m_curOffset = 0f;
	private float				m_curAlpha = 0f;
	private float				m_targetAlpha = 0f;

	private UIAtlas atlas = null;
	private BetterList<string> sprites = new BetterList<string>();

	public void SetShow(bool bShow)
	{
		if (m_root.activeSelf != bShow)
		{
			m_root.SetActive(bShow);
		}
	}
	
	public void StartShowEffect()
	{
		m_curAlpha = 0;
		FlushEffect();

		// Cancelling first stops a restarted fade from running two timers at once.
		CancelInvoke("UpdateEffect");
		// One full fade is 60 steps of 0.05 s, about 3 seconds.
		InvokeRepeating("UpdateEffect", 0, 0.05f);

		m_targetAlpha = 1;
		m_curOffset = 1.0f/60.0f;

		SetShow(true);
	}
	
	public void StartHideEffect()
	{
		m_curAlpha = 1;
		FlushEffect();
		
		CancelInvoke("UpdateEffect");
		InvokeRepeating("UpdateEffect", 0, 0.05f);
		
		m_targetAlpha = 0;
		m_curOffset = -1.0f/60.0f;
		
		SetShow(true);
	}
	
	void UpdateEffect()
	{
		bool bFinish = false;
		m_curAlpha += m_curOffset;
		if (m_curOffset > 0)
		{
			if (m_curAlpha >= m_targetAlpha)
			{
				m_curAlpha = m_targetAlpha;
				bFinish = true;
			}
		}
		else
		{
			if (m_curAlpha <= m_targetAlpha)
			{
				m_curAlpha = m_targetAlpha;
				bFinish = true;
			}
		}
		
		FlushEffect();
		
		// An exact comparison works here because a finished fade-out has been clamped to the
		// target of 0.
		if (m_curAlpha == 0 && bFinish)
		{
			SetShow(false);
		}
		
		if (bFinish)
		{
			CancelInvoke("UpdateEffect");
			if (onEffectFinish != null)
				onEffectFinish();
		}
	}
	
	/// <summary>
	/// Callers here use the default, so only alpha is set and MarkAsChanged is not called.
	/// </summary>
	void FlushEffect(bool bNeedDraw = false)
	{
		for (int i = 0; i < m_loadingSprites.Length; ++i)
		{
			m_loadingSprites[i].alpha = m_curAlpha;
			if (bNeedDraw)
			{
				m_loadingSprites[i].MarkAsChanged();
			}
		}

		m_tips.alpha = m_curAlpha;
		if (bNeedDraw)
		{
			m_tips.MarkAsChanged();
		}
	}

	void OnEnable()
	{
		if(atlas == null)
		{
			atlas = m_loadingSprites[0].atlas ;
			// The sprite list is read from the atlas once and cached for later enables.
			sprites = atlas.GetListOfSprites();
			if(sprites.size > 1)
			{
				// loadingTemp is removed from the random pool unless it is the only sprite.
				sprites.Remove("loadingTemp");
			}
		}

		if(atlas != null && sprites.size != 0)
		{
			m_loadingSprites[0].spriteName = sprites[UnityEngine.Random.Range(0, sprites.size)];
		}


	}


}
