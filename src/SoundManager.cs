using UnityEngine;

/// <summary>
/// Music and effects volumes, applied to their audio sources; they start from the saved GameInfo.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    [SerializeField]
    private AudioSource musicSource;

    [SerializeField]
    private AudioSource sfxSource;

    public float MusicVolume
    {
        get { return musicSource.volume; }
        set { musicSource.volume = value; }
    }

    public float SfxVolume
    {
        get { return sfxSource.volume; }
        set { sfxSource.volume = value; }
    }

    private void Start()
    {
        GameInfo gameInfo = Singleton<PersistenceManager>.Instance.CurrentGameInfo;
        MusicVolume = gameInfo.musicAudioVolume;
        SfxVolume = gameInfo.sfxAudioVolume;
    }
}
