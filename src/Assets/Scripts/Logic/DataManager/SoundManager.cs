/*
 * Plays UI sound effects and looping background music by loading audio clips from asset bundles
 * named from a numeric sound id. A single live instance is registered in Awake and exposed through
 * static helpers that do nothing when no instance exists. Start restores saved volumes from
 * PlayerPrefs and attaches a one-shot source and a looping music source to the scene's
 * AudioListener. Effect clips are cached in DontDeotroyInstance's shared store keyed by asset
 * name, while the music clip is cached in one static slot. PlaySoundWithAS instead waits for
 * AssetHolder to supply the clip and plays it on a caller-given AudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; the last instance to wake wins.
    /// </summary>
    static SoundManager mInstance;
    public static SoundManager Instance
    {
        get { return mInstance; }
    }


    /// <summary>
    /// Persisted under "SAV_SOUND" and "SAV_MUSIC"; both default to 1 until Start reads any saved
    /// values.
    /// </summary>
    public static float ms_volumeSound = 1.0f;
    public static float ms_volumeMusic = 1.0f;

    static AudioListener mListener = null;
    /// <summary>
    /// Both sources are static and created once in Start; a later instance reuses them instead of
    /// adding more.
    /// </summary>
    static AudioSource ms_asUISound = null;
    static AudioSource ms_asMusic = null;


    /// <summary>
    /// A single cached music clip; it is not keyed by id.
    /// </summary>
    static Object m_bgMusic = null;

    //
    // Interfaces
    //
    public static void PlayUISound(int nSoundID)
    {
        if (mInstance != null)
        {
            mInstance.PlaySound(nSoundID, false);
        }
    }

    public static void LoadResAudio(int nSoundID)
    {
        if (mInstance != null)
        {
            mInstance.LoadAudio(nSoundID);
        }
    }

    public static void DestroyBgMusic()
    {
        if (mInstance != null && m_bgMusic != null)
        {
            // The true argument allows destroying assets as well as scene objects; nulling the
            // slot makes the next PlayMusicSound load its clip again.
            DestroyImmediate(m_bgMusic, true);
            m_bgMusic = null;
        }
    }

    public static void PlayMusicSound(int nMusicID)
    {
        if (mInstance != null)
        {
            mInstance.PlaySound(nMusicID, true);
        }
    }

    //
    // MonoBehaviour Functions
    //
    void Start()
    {
        if (PlayerPrefs.HasKey("SAV_SOUND"))
        {
            ms_volumeSound = PlayerPrefs.GetFloat("SAV_SOUND");
        }

        if (PlayerPrefs.HasKey("SAV_MUSIC"))
        {
            ms_volumeMusic = PlayerPrefs.GetFloat("SAV_MUSIC");
        }

        // The listener is taken from the scene if one exists, otherwise added to the main camera,
        // or failing that to any camera.
        mListener = FindObjectOfType(typeof(AudioListener)) as AudioListener;

        if (mListener == null)
        {
            Camera currCam = Camera.main;
            if (currCam == null)
                currCam = FindObjectOfType(typeof(Camera)) as Camera;

            if (currCam != null)
                mListener = currCam.gameObject.AddComponent<AudioListener>();
        }


        // Both sources sit on the listener's GameObject, so the clips play where the listener is.
        if (ms_asUISound == null)
        {
            ms_asUISound = mListener.gameObject.AddComponent<AudioSource>();
            ms_asUISound.volume = ms_volumeSound;
        }

        if (ms_asMusic == null)
        {
            ms_asMusic = mListener.gameObject.AddComponent<AudioSource>();
            ms_asMusic.loop = true;
            ms_asMusic.volume = ms_volumeMusic;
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


    //
    // Custom Functions
    //

    public void SetSoundVolume(float newVolume)
    {
        ms_volumeSound = newVolume;

        PlayerPrefs.SetFloat("SAV_SOUND", ms_volumeSound);

        // Relies on Start having already created ms_asUISound.
        ms_asUISound.volume = ms_volumeSound;
    }

    public void SetMusicVolume(float newVolume)
    {
        ms_volumeMusic = newVolume;

        PlayerPrefs.SetFloat("SAV_MUSIC", ms_volumeMusic);

        ms_asMusic.volume = ms_volumeMusic;

        // A volume of exactly 0 stops the music; any other value restarts it if it has stopped.
        if (newVolume != 0)
        {
            if (!ms_asMusic.isPlaying)
                ms_asMusic.Play();
        }
        else
            ms_asMusic.Stop();
    }

    public void PlaySound(int nID, bool bMusic)
    {
        // The volume is captured when the call is made, so a volume change while the bundle loads
        // does not affect this playback.
        StartCoroutine(PlaySoundEX(nID, bMusic ? ms_volumeMusic : ms_volumeSound, bMusic));
    }

    public void LoadAudio(int nID)
    {
        StartCoroutine(LoadAudioEX(nID));
    }


    // Private Functions
    string GenerateSoundName(int nID)
    {
        // Id 5 maps to "SU3005", which is both the bundle file name and the asset name inside it.
        return "SU" + (nID + 3000).ToString();
    }

    public IEnumerator LoadAudioEX(int nID)
    {
        string assetName = GenerateSoundName(nID);

        // Preloads an effect into the shared store without playing it; it does nothing if the clip
        // is already cached.
        Object suObj = DontDeotroyInstance.m_Instance.GetDontDestroyObject(assetName);

        if (suObj == null)
        {
            string url = DontDeotroyInstance.m_Instance.GetSoundPath + assetName + ".assetBundle";

            WWW tmp_www = new WWW(url);
            yield return tmp_www;
            // A failed download ends the coroutine silently, so no clip is cached.
            if (tmp_www.error != null)
            {
                tmp_www.Dispose();
                tmp_www = null;
                yield break;
            }


            AssetBundle tmp_assetBundle = tmp_www.assetBundle;

            tmp_www.Dispose();
            tmp_www = null;

            Object assetObj = tmp_assetBundle.Load(assetName, typeof(Object));
            // Unload(false) frees the bundle but keeps the loaded asset alive, which is why the
            // bundle can be released right after loading.
            tmp_assetBundle.Unload(false);

            DontDeotroyInstance.m_Instance.AddDontDestroyObject(assetName, assetObj);
        }


        yield return null;
    }


    IEnumerator PlaySoundEX(int nID, float volume, bool bMusic)
    {
        string assetName = GenerateSoundName(nID);

        Object suObj = null;

        if (bMusic)
        {
            // For music, nID is ignored whenever m_bgMusic is already set, so switching tracks
            // requires calling DestroyBgMusic first.
            suObj = m_bgMusic;
        }
        else
        {
            suObj = DontDeotroyInstance.m_Instance.GetDontDestroyObject(assetName);
        }

        if (suObj == null)
        {
            string url = DontDeotroyInstance.m_Instance.GetSoundPath + assetName + ".assetBundle";

            WWW tmp_www = new WWW(url);
            yield return tmp_www;
            if (tmp_www.error != null)
            {
                tmp_www.Dispose();
                tmp_www = null;
                yield break;
            }


            AssetBundle tmp_assetBundle = tmp_www.assetBundle;

            tmp_www.Dispose();
            tmp_www = null;

            suObj = tmp_assetBundle.Load(assetName, typeof(Object));
            tmp_assetBundle.Unload(false);

            if (!bMusic)
            {
                DontDeotroyInstance.m_Instance.AddDontDestroyObject(assetName, suObj);
            }
            else
            {
                m_bgMusic = suObj;
            }
        }

        if (suObj != null && mListener != null)
        {
            if (bMusic)
            {
                if (ms_asMusic != null)
                {
                    ms_asMusic.clip = (AudioClip)suObj;
                    // At volume 0 the clip is still assigned, so a later SetMusicVolume with a
                    // nonzero value can start it.
                    if (volume != 0)
                    {
                        ms_asMusic.Play();
                    }
                }
            }
            else
            {
                if (ms_asUISound != null && volume != 0)
                {
                    ms_asUISound.PlayOneShot((AudioClip)suObj, volume);
                }
            }
        }

        yield return null;
    }


    public void PlaySoundWithAS(AudioSource audioSource, int nID)
    {
        AssetHolder.Instance.PrepareSoundAsset(nID);
        StartCoroutine(PlaySoundWithASEX(audioSource, nID));
    }

    IEnumerator PlaySoundWithASEX(AudioSource audioSource, int nID)
    {
        Object suObj = AssetHolder.Instance.GetSoundPre(nID);

        // Polls AssetHolder once per fixed update and gives up after about 181 attempts without
        // playing anything.
        short nCount = 0;
        while (suObj == null)
        {
            if(nCount > 180)
                yield break;
            nCount++;

            suObj = AssetHolder.Instance.GetSoundPre(nID);
            yield return new WaitForFixedUpdate();
        }

        if (suObj != null && mListener != null && audioSource != null)
        {
            // Uses the effects volume at the moment the clip becomes available, not when
            // PlaySoundWithAS was called.
            audioSource.PlayOneShot((AudioClip)suObj, ms_volumeSound);
        }
    }
}
