/*
 * Plays background music and sound effects through Unity AudioSource components, honouring the BGM
 * and FX switches in UserInfo.CUserInfoOption. CSoundInfo wraps the single music source and its
 * clip. CSoundMgr is a singleton that keeps effect clips in a dictionary keyed by sound index,
 * filled by LoadFX from paths in the sound table. Init has to run before the music methods,
 * because it creates the CSoundInfo and a shared SOUNDPLAY object. Effects play either on a
 * caller's GameObject or at a position through that shared object.
 */
using System.Collections.Generic;

using UnityEngine;

internal class CSoundInfo
{
    public AudioSource m_pSound;
    public AudioClip m_pClip;
    public bool m_bLoop;
    public float m_fVolume;

    public CSoundInfo()
    {
    }

    /// <summary>
    /// Drops the references only; ObjClear below also destroys the clip and the source.
    /// </summary>
    public void Clear()
    {
        m_pSound = null;
        m_pClip = null;
    }

    public void ObjClear()
    {
        // DestroyImmediate removes the objects at once rather than at the end of the frame as
        // Destroy does.
        GameObject.DestroyImmediate(m_pClip);
        GameObject.DestroyImmediate(m_pSound);

        m_pSound = null;
        m_pClip = null;
    }

    public void Stop()
    {
        if (m_pSound != null)
        {
            m_pSound.Stop();
        }
    }

    /// <summary>
    /// Both loop and m_bLoop are updated only when a source exists.
    /// </summary>
    public void Play(bool bLoop)
    {
        if (m_pSound != null)
        {
            m_pSound.loop = bLoop;
            m_pSound.Play();
            m_bLoop = bLoop;
        }
    }

    public void Play()
    {
        if (m_pSound != null)
        {
            m_pSound.Play();
        }
    }

    /// <summary>
    /// Returns the current playback position in seconds. It is 0 with no source.
    /// </summary>
    public float GetTime()
    {
        if (m_pSound != null)
        {
            return m_pSound.time;
        }

        return 0.0f;
    }

    public bool IsPlay()
    {
        if (m_pSound != null)
        {
            return m_pSound.isPlaying;
        }

        return false;
    }

    public void SetVolume(float fVol)
    {
        if (m_pSound != null)
        {
            m_pSound.volume = fVol;
            m_fVolume = fVol;
        }
    }
}

internal class CSoundMgr : Singleton<CSoundMgr>
{
    private CSoundInfo m_pSoundBGM;
    private GameObject m_pSoundPlay;

    private Dictionary<int, AudioClip> m_mapSoundFX = new Dictionary<int, AudioClip>();



    public CSoundMgr()
    {
    }

    /// <summary>
    /// Clears the loaded effect clips and destroys the shared SOUNDPLAY object, but leaves the
    /// music source alone.
    /// </summary>
    public void Allclear()
    {
        m_mapSoundFX.Clear();

        if (m_pSoundPlay != null)
            GameObject.Destroy(m_pSoundPlay);
    }

    public void Init()
    {
        Allclear();

        m_pSoundPlay = new GameObject("SOUNDPLAY");

        // Each AddComponent call adds a separate AudioSource, so the object ends up with three.
        // The playOnAwake and pitch settings land on the second and third of them.
        m_pSoundPlay.AddComponent<AudioSource>();
        m_pSoundPlay.AddComponent<AudioSource>().playOnAwake = false;
        m_pSoundPlay.AddComponent<AudioSource>().pitch = 1.0f;

        // On the first Init m_pSoundBGM is still null and StopBGM returns at once; on a later Init
        // the old music stops before its wrapper is replaced.
        StopBGM();
        m_pSoundBGM = new CSoundInfo();
    }

    public void ResetSoundObject()
    {
        // Unlike Init, this neither destroys an existing SOUNDPLAY object nor clears the loaded
        // clips.
        m_pSoundPlay = new GameObject("SOUNDPLAY");

        m_pSoundPlay.AddComponent<AudioSource>();
        m_pSoundPlay.AddComponent<AudioSource>().playOnAwake = false;
        m_pSoundPlay.AddComponent<AudioSource>().pitch = 1.0f;
    }


    public void LoadSoundBgm(int IIndex, GameObject pObj)
    {
        // This makes sure pObj has a source, but the music still gets a separate, newly added
        // AudioSource a few lines down.
        if (pObj.GetComponent<AudioSource>() == null)
        {
            pObj.AddComponent<AudioSource>();
        }

        StopBGM();
        // m_pSoundBGM is dereferenced here, so Init must have run. The previous music source is
        // destroyed so that loading a new track does not pile up sources.
        if (m_pSoundBGM.m_pSound != null)
            GameObject.Destroy(m_pSoundBGM.m_pSound);
        m_pSoundBGM.m_pSound = pObj.AddComponent<AudioSource>();
        m_pSoundBGM.m_pSound.playOnAwake = false;
        m_pSoundBGM.m_pSound.pitch = 1.0f;

        SoundTbl pTable = Singleton<GlobalTableMgr>.Instance.GetSoundInfoTableMgr().GetSoundBGM(IIndex);

        m_pSoundBGM.m_pClip = (AudioClip)Resources.Load(pTable.m_szCurDir, typeof(AudioClip));
        m_pSoundBGM.m_pSound.clip = m_pSoundBGM.m_pClip;

        m_pSoundBGM.SetVolume(pTable.m_fVolume);
        // A table m_iLoop of 1 means looping; any other value means play once.
        m_pSoundBGM.m_bLoop = pTable.m_iLoop == 1 ? true : false;
        m_pSoundBGM.m_pSound.loop = m_pSoundBGM.m_bLoop;
    }

    public void PlayBGM()
    {
        // With music switched off, or before Init, nothing plays.
        if (!UserInfo.CUserInfoOption.m_bBGM)
            return;


		if (m_pSoundBGM == null)
			return;

            m_pSoundBGM.Play();
    }

    public void StopBGM()
    {
        if (m_pSoundBGM == null)
            return;

            m_pSoundBGM.Stop();
    }

    public void LoadFX(int iIndex)
    {
        SoundTbl pTable = Singleton<GlobalTableMgr>.Instance.GetSoundInfoTableMgr().GetSoundFX(iIndex);
        AudioClip pClip = (AudioClip)Resources.Load(pTable.m_szCurDir, typeof(AudioClip));

        // Add throws ArgumentException if the same index is loaded twice without an Allclear in
        // between. The PlayFX overloads index this map directly, so an effect never loaded here
        // makes them throw KeyNotFoundException.
        m_mapSoundFX.Add(iIndex, pClip);
    }

    public void PlayFX(int iIndex, bool bLoop, float fVolume, GameObject pObj)
    {
        if (!UserInfo.CUserInfoOption.m_bFX)
            return;

        if (pObj.GetComponent<AudioSource>() == null)
        {
            pObj.AddComponent<AudioSource>();
        }

        AudioSource pAudioSource = pObj.GetComponent<AudioSource>();
        pAudioSource.volume = fVolume;
        pAudioSource.loop = bLoop;
        PlayClip(pAudioSource, m_mapSoundFX[iIndex]);
    }

    public void PlayFX(int iIndex, bool bLoop, float fVolume, Vector3 vPos)
    {
        if (!UserInfo.CUserInfoOption.m_bFX)
            return;

        // Moving the shared SOUNDPLAY object means effects played through it share one source and
        // one position.
        m_pSoundPlay.transform.position = vPos;

        AudioSource pAudioSource = m_pSoundPlay.GetComponent<AudioSource>();
        pAudioSource.volume = fVolume;
        pAudioSource.loop = bLoop;
        PlayClip(pAudioSource, m_mapSoundFX[iIndex]);
    }


    public void PlayFX(int iIndex, GameObject pObj)
    {
        if (!UserInfo.CUserInfoOption.m_bFX)
            return;

        if (pObj.GetComponent<AudioSource>() == null)
        {
            pObj.AddComponent<AudioSource>();
        }

        AudioSource pAudioSource = pObj.GetComponent<AudioSource>();

        SoundTbl pTable = Singleton<GlobalTableMgr>.Instance.GetSoundInfoTableMgr().GetSoundFX(iIndex);

        // Volume, loop and the 3D min and max distances come from the sound table. The clip is
        // assigned directly and played, so a call restarts whatever the source was playing, unlike
        // PlayClip's one-shot path.
        pAudioSource.playOnAwake = false;
        pAudioSource.clip = m_mapSoundFX[iIndex];
        pAudioSource.volume = pTable.m_fVolume;
        pAudioSource.loop = pTable.m_iLoop == 1 ? true : false;

        pAudioSource.minDistance = pTable.m_fMin;
        pAudioSource.maxDistance = pTable.m_fMax;

        pAudioSource.Play();
    }

    public void FXStop(GameObject pObj)
    {
        // With effects switched off this returns without stopping, so an effect started earlier
        // keeps playing.
        if (!UserInfo.CUserInfoOption.m_bFX)
            return;

        if (pObj.GetComponent<AudioSource>() == null)
        {
            return;
        }

        pObj.GetComponent<AudioSource>().Stop();

    }


    public void PlayFX(int iIndex, Vector3 vPos)
    {
        if (!UserInfo.CUserInfoOption.m_bFX)
            return;

        m_pSoundPlay.transform.position = vPos;

        AudioSource pAudioSource = m_pSoundPlay.GetComponent<AudioSource>();

        SoundTbl pTable = Singleton<GlobalTableMgr>.Instance.GetSoundInfoTableMgr().GetSoundFX(iIndex);

        pAudioSource.volume = pTable.m_fVolume;
        pAudioSource.loop = pTable.m_iLoop == 1 ? true : false;
        PlayClip(pAudioSource, m_mapSoundFX[iIndex]);
    }

    /// <summary>
    /// PlayOneShot ignores the source's loop flag, so a looping effect is played as the source's
    /// clip instead.
    /// </summary>
    private void PlayClip(AudioSource pAudioSource, AudioClip pClip)
    {
        if (pAudioSource.loop)
        {
            pAudioSource.clip = pClip;
            pAudioSource.Play();
        }
        else
            pAudioSource.PlayOneShot(pClip);
    }

    public bool IsFxPlay()
    {
        if (!UserInfo.CUserInfoOption.m_bFX)
            return false;

        // Reports only the shared SOUNDPLAY source, not sources on other objects.
        return m_pSoundPlay.GetComponent<AudioSource>().isPlaying;
    }

    public void StopFX()
    {
        if (!UserInfo.CUserInfoOption.m_bFX)
            return;

        m_pSoundPlay.GetComponent<AudioSource>().Stop();
    }

};
