/*
 * Settings screen. Two sliders feed the sound manager's music and effects volumes as they move,
 * and a dropdown lists the engine's quality level names. The saved quality is applied only at
 * start and when the save button is pressed. Saving copies all three values into the persisted
 * game info and writes it. At start the dropdown is filled before the stored index is selected and
 * applied, because selecting an index needs the options to exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class AjustesHUD : HUD<AjustesHUD>
{
    [SerializeField]
    Slider musicVolumeSlider;

    public Slider MusicVolumeSlider { get => musicVolumeSlider; set => musicVolumeSlider = value; }

    [SerializeField]
    Slider sfxVolumeSlider;

    public Slider SfxVolumeSlider { get => sfxVolumeSlider; set => sfxVolumeSlider = value; }

    [SerializeField]
    Dropdown qualities;

    protected override void Awake()
    {
        base.Awake();
        // The listeners are attached in Awake, so volume changes are heard at once, before
        // anything is saved.
        musicVolumeSlider.onValueChanged.AddListener(delegate{ OnMusicVolumeSliderChanged();  });
        sfxVolumeSlider.onValueChanged.AddListener(delegate{ OnSfxVolumeSliderChanged();  });
    }

    void Start()
    {
        FillQualityDropdown();
        LoadQuality();
        ApplyQuality();
    }

    public void BtnVoltar()
    {
        HUD<MenuInicialHUD>.Instance.EnableHUD();
        DisableHUD();
    }

    public void BtnSalvar()
    {
        Singleton<PersistenceManager>.Instance.CurrentGameInfo.musicAudioVolume = musicVolumeSlider.value;
        Singleton<PersistenceManager>.Instance.CurrentGameInfo.sfxAudioVolume = sfxVolumeSlider.value;
        // The dropdown index is stored as the quality level itself, which works because the
        // options were added in the order of QualitySettings.names.
        Singleton<PersistenceManager>.Instance.CurrentGameInfo.graphicQuality = qualities.value;
        ApplyQuality();
        Singleton<PersistenceManager>.Instance.SaveGameInfo();
    }

    public void OnMusicVolumeSliderChanged()
    {
        Singleton<SoundManager>.Instance.MusicVolume = musicVolumeSlider.value;
    }

    public void OnSfxVolumeSliderChanged()
    {
        Singleton<SoundManager>.Instance.SfxVolume = sfxVolumeSlider.value;
    }

    public void FillQualityDropdown()
    {
        string[] names = QualitySettings.names;
        qualities.options.Clear();
        for (int i = 0; i < names.Length; i++)
        {
            qualities.options.Add(new Dropdown.OptionData() { text = names[i]});
        }
    }

    public void LoadQuality()
    {
        qualities.value = Singleton<PersistenceManager>.Instance.CurrentGameInfo.graphicQuality;
    }

    public void ApplyQuality()
    {
        QualitySettings.SetQualityLevel(qualities.value);
    }
}
