/*
 * Lazily creates one shared sound player whose clips are loaded from Resources the first time each
 * id is played. Each effect or music id gets its own AudioSource on a single host object kept
 * across scene loads, cached in one of two dictionaries. Music is exclusive: starting a track
 * stops the current one. The last requested track is remembered, so PlayBgm() with no argument can
 * restart it after StopBgm().
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager
{
    private static AudioManager mInstance;

    private GameObject mAudioManager;
    private Dictionary<SoundId.ID, AudioSource> mSeDictionary = new Dictionary<SoundId.ID, AudioSource>();
    private Dictionary<SoundId.ID, AudioSource> mBgmDictionary = new Dictionary<SoundId.ID, AudioSource>();
    private float mSeVolume = 0.5f;
    private float mBgmVolume = 0.5f;
    private SoundId.ID mCurrentBGM = SoundId.ID.NUM;
    private SoundId.ID mPrevBGM = SoundId.ID.NUM;


    /// <summary>
    /// Creates the persistent host object only when none named AudioManager is found in the loaded
    /// scenes.
    /// </summary>
    public AudioManager()
    {
        if (!GameObject.Find("AudioManager"))
        {
            mAudioManager = new GameObject();
            mAudioManager.name = "AudioManager";
            GameObject.DontDestroyOnLoad(mAudioManager);
        }
    }

    public static AudioManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new AudioManager();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// ディクショナリにSEを入れる (普通はいらない)
    /// </summary>
    public void AddSe(SoundId.ID id)
    {
        // Adding is idempotent: a second call for the same id keeps the first source, and each new
        // source takes the volume stored at that moment.
        if (!mSeDictionary.ContainsKey(id))
        {
            AudioSource source = mAudioManager.AddComponent<AudioSource>();
            AudioClip clip = Resources.Load(SoundId.GetResourcePath(id)) as AudioClip;
            source.clip = clip;
            source.volume = mSeVolume;
            mSeDictionary.Add(id, source);
        }
    }

    /// <summary>
    /// ディクショナリにBGMを入れる (普通はいらない)
    /// </summary>
    public void AddBgm(SoundId.ID id)
    {
        if (!mBgmDictionary.ContainsKey(id))
        {
            AudioSource source = mAudioManager.AddComponent<AudioSource>();
            AudioClip clip = Resources.Load(SoundId.GetResourcePath(id)) as AudioClip;
            source.clip = clip;
            source.volume = mBgmVolume;
            mBgmDictionary.Add(id, source);
        }
    }




	public void PlayOneShotSe(SoundId.ID id)
    {
		if(id == SoundId.ID.SE_ZERO)
		{
			return;
		}

        // A volume of zero or below returns before the dictionary lookup, so effects played while
        // muted are never loaded.
        if (mSeVolume <= 0)
        {
            return;
        }

		if(mSeDictionary.ContainsKey(id))
		{
            AudioSource source = mSeDictionary[id];
            // PlayOneShot lets repeated triggers of the same effect overlap instead of restarting
            // it.
            source.PlayOneShot(source.clip);
        }
        else
        {
            AddSe(id);
            AudioSource source = mSeDictionary[id];
            source.PlayOneShot(source.clip);
        }
    }

    public void PlayBgm()
    {
        // NUM here means no track has been requested yet, so nothing is played.
        if (mPrevBGM != SoundId.ID.NUM)
        {
            PlayBgm(mPrevBGM);
        }
    }

    public void PlayBgm(SoundId.ID id, bool loopFlg = true)
    {
        // Asking for the track already marked current does nothing, even if loopFlg differs from
        // the running source.
        if (mCurrentBGM == id)
        {
            return;
        }

        mPrevBGM = id;

        //BGM止めてから
        StopBgm(mCurrentBGM);

        if (mBgmDictionary.ContainsKey(id))
        {
            AudioSource source = mBgmDictionary[id];
            source.loop = loopFlg;
            source.Play();
        }
        else
        {
            AddBgm(id);
            AudioSource source = mBgmDictionary[id];
            source.loop = loopFlg;
            source.Play();
        }

        //再生中のBGMをこれにする
        mCurrentBGM = id;
    }

    public void StopSe(SoundId.ID id)
    {
        if (mSeDictionary.ContainsKey(id))
        {
            AudioSource source = mSeDictionary[id];
            source.Stop();
        }
    }

    public void StopBgm()
    {
        // Resetting the current id to NUM lets a later PlayBgm call for the same track pass the
        // equality check and start it again from the beginning.
        StopBgm(mCurrentBGM);
        mCurrentBGM = SoundId.ID.NUM;
    }

    public void StopBgm(SoundId.ID id)
    {
        if (mBgmDictionary.ContainsKey(id))
        {
            AudioSource source = mBgmDictionary[id];
            source.Stop();
        }
    }
    
    public void SetSeVolume(float volume)
    {
        mSeVolume = volume;
        // Existing sources are updated here; sources created later pick up the stored value in
        // AddSe.
        foreach (KeyValuePair<SoundId.ID, AudioSource> se in mSeDictionary)
        {
            se.Value.volume = volume;
        }
    }

    public void SetBgmVolume(float volume)
    {
        mBgmVolume = volume;
        foreach(KeyValuePair<SoundId.ID, AudioSource> bgm in mBgmDictionary)
        {
            bgm.Value.volume = volume;
        }
    }
}
