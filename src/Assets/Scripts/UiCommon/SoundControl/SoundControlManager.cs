/*
 * Sound effect player with a static instance set in Awake. Awake finds an AudioListener, or adds
 * one to the main camera or any camera, and puts three AudioSources on its object as channels.
 * PlaySound takes the first idle channel and starts a coroutine that loads the clip through
 * AssetHolder. If all three channels are busy, the sound is dropped.
 */
using UnityEngine;
using System.Collections;


public class SoundControlManager : MonoBehaviour {
	
	//播放音乐管理器
	//播放音乐里要有音乐的类，3个频道的播放器
	
	const int MAX_CHANNEL = 3;				//最大频道数目
	AudioSource[] m_AudioSource;			//所有频道数组
	static AudioListener mListener = null;	// 当前场景的监听者
	
	//单例
	private static SoundControlManager mInstance = null;
	
	public static SoundControlManager Instance
	{
		get
		{
			return mInstance;
		}
	}
	// Use this for initialization
	void Awake () 
	{
		mInstance = this;
		
		// 初始化
		m_AudioSource = new AudioSource[MAX_CHANNEL];
		mListener = FindObjectOfType( typeof(AudioListener) ) as AudioListener;
		
		// 先不做其他的想法 找不到就运行时挂摄像机上
		if( mListener == null ) 
		{
			Camera cam = Camera.main;
			
			if( cam == null )
				cam = FindObjectOfType( typeof(Camera) ) as Camera;
			
			if( cam != null )
				mListener = cam.gameObject.AddComponent<AudioListener>();
		}
		
		// 没有 listener 退出去算了
		if( mListener == null )
			return;
		
		//每个通道都加一个组件
		for( int i = 0; i <MAX_CHANNEL; i++ )
		{
			m_AudioSource[i] = mListener.gameObject.AddComponent<AudioSource>( );
		}
		
	}
	
	//播放声音列表，传递进入一个编号，
	public void PlaySound( int nID, float vol )
	{
		// If Awake found no listener, the channels were never created, so this guard keeps the
		// loop from touching null sources.
		if( mListener == null)
			return;
		
		for( int i = 0; i < MAX_CHANNEL; i++ )
		{
			if( !m_AudioSource[i].isPlaying )
			{
                StartCoroutine(PlaySoundWithASEX(m_AudioSource[i], nID,vol));
				break;
			}
		}
	}
	
	private string GenerateSoundName(int nID)
	{
		return "SU" + (3000 + nID).ToString();
	}
	
	// 播放某个音源
	IEnumerator PlaySoundWithASEX(AudioSource audioSource, int nID,float vol)
	{
		AssetHolder.Instance.PrepareSoundAsset(nID);
		Object suObj = AssetHolder.Instance.GetSoundPre(nID);
        short nCount = 0;
		// Polls every 0.02 s; nCount is checked before it is incremented, so 181 waits, about 3.6
		// s, pass before it gives up.
		while( suObj == null )
		{
            if (nCount > 180)
                yield break;
            nCount++;
			yield return new WaitForSeconds(0.02f);
			suObj = AssetHolder.Instance.GetSoundPre(nID);
		}
		if(suObj != null && audioSource != null)
		{
			audioSource.clip = (AudioClip)suObj;
			audioSource.volume = vol * SoundManager.ms_volumeSound;
			audioSource.Play();
            
		}
	}
}
