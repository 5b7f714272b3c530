/*
 * Holds the game's audio in one scene component reached through the static Instance. It manages a
 * global mute stored in PlayerPrefs under "Dog_Sounds", one-shot effects on _EffectSource, and
 * scene-dependent background music on two looping sources. The mute works through
 * AudioListener.volume, so it silences every source, not only these. SetBGSounds is called per
 * scene; it reapplies the mute first and then chooses what the background sources play.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Awake claims Instance only when it is empty, and OnDisable clears it, so a disabled manager
    /// leaves Instance null until another enables.
    /// </summary>
    public static SoundManager Instance;

    [Header("Sound Button:")]
    [SerializeField]
    private Image _BtnSound;
    [SerializeField]
    private Sprite _SoundOn;
    [SerializeField]
    private Sprite _SoundOff;
    [SerializeField]
    [Header("Effects :")]
    private AudioSource _EffectSource;
    [SerializeField]
    private AudioSource _LoopSource;
    [SerializeField]
    private AudioClip _btnClick;
    [SerializeField]
    private AudioClip _BoneCollection;
    [SerializeField]
    private AudioClip TrampolineHit;
    [SerializeField]
    private AudioClip HitSound;
    [SerializeField]
    private AudioClip _LcEffect;
    [SerializeField]
    private AudioClip _LfEffect;
    [SerializeField]
    private AudioClip _LoadingPageCat;
    [SerializeField]
    private AudioClip[] _DogSound;
    [SerializeField]
    private AudioClip[] _HitObjects;
    [SerializeField]
    private AudioClip[] _StarSound;
    [SerializeField]

    [Header("BG Sounds: ")]
    private AudioSource _BGSource1;
    [SerializeField]
    private AudioSource _BGSource2;
    [SerializeField]
    private AudioClip _MenuBGSound;
    [SerializeField]
    private AudioClip[] _PlayAreaBGSound;

    bool isBGChanged;
    // Use this for initialization
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // Applying the stored mute in Awake sets the listener volume before any sound is
        // requested.
        SetSoundStatus();
    }

    void OnEnable()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    void OnDisable()
    {
        if (Instance)
        {
            Instance = null;
        }
    }
    public void OnSoundButtonClick()
    {
        // A value of 1 means muted, and any other value, including the 0 returned for a missing
        // key, means sound on, so the first launch plays audio.
        if (PlayerPrefs.GetInt("Dog_Sounds") == 0)
        {
            PlayerPrefs.SetInt("Dog_Sounds", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Dog_Sounds", 0);
        }
        SetSoundStatus();
    }
    public void SetSoundStatus()
    {
        if (PlayerPrefs.GetInt("Dog_Sounds") == 1)
        {
            // The listener volume is set before the button check, so muting still works in scenes
            // that have no sound button assigned.
            AudioListener.volume = 0.0f;
        }
        else
        {
            AudioListener.volume = 1.0f;
        }
        if (_BtnSound == null)
        {
            return;
        }
        if (PlayerPrefs.GetInt("Dog_Sounds") == 1)
        {
            _BtnSound.sprite = _SoundOff;
        }
        else
        {
            _BtnSound.sprite = _SoundOn;
        }
    }

    public void OnClickSound()
    {
        _EffectSource.PlayOneShot(_btnClick);
    }
    public void PlayLoopEffect(e_LEVELSTATE mObj)
    {
    }
    public void DogSound()
    {
        print("calling dog sound");
        // Random.Range with ints excludes the upper bound, giving 0 to Length-1; the array needs
        // at least one clip.
        int temp = Random.Range(0, _DogSound.Length);
        _EffectSource.PlayOneShot(_DogSound[temp]);
    }
    public void OnLevelFailedSound()
    {
        if (_LfEffect)
        {
            _EffectSource.PlayOneShot(_LfEffect);
        }
    }
    public void OnLevelCompleteSound()
    {
        if (_LcEffect)
        {
            _EffectSource.PlayOneShot(_LcEffect);
        }
    }
    public void OnTrampolineJump()
    {
        if (TrampolineHit)
        {
            _EffectSource.PlayOneShot(TrampolineHit);
        }
    }
    public void OnBoneCollection()
    {
        if (_BoneCollection)
        {
            _EffectSource.PlayOneShot(_BoneCollection);
        }
    }
    public void OnStarEnableSound(int starSoundVal)
    {
        // starSoundVal is used directly as the index and must be within _StarSound.
        _EffectSource.PlayOneShot(_StarSound[starSoundVal]);
    }
    public void OnHitSound()
    {
        int temp = Random.Range(0, _HitObjects.Length);
        _EffectSource.PlayOneShot(_HitObjects[temp]);
    }
    public void PlayCatInLoadingPage()
    {
        if (_LoadingPageCat)
        {
            _EffectSource.PlayOneShot(_LoadingPageCat);
        }
    }
    public void StopLoopClip()
    {
        _LoopSource.Stop();
    }
    public void SetBGSounds(int SceneID, bool isRiver = false)
    {
        // Reapplying the mute first means a scene switch always honours the stored setting.
        SetSoundStatus();
        // Scene 1 plays the menu music on source 1 and pauses source 2; scene 2 pauses both; other
        // IDs change nothing.
        if (SceneID == 1)
        {
            _BGSource1.clip = _MenuBGSound;
            _BGSource1.Play();
            _BGSource2.Pause();
        }
        else if (SceneID == 2)
        {
            _BGSource1.Pause();
            _BGSource2.Pause();
        }
        else if (SceneID == 3)
        {
            print("Calling");
            _BGSource2.Pause();
            // The gameplay clip is chosen from the active scene's name by index into
            // _PlayAreaBGSound, which needs three entries; if the name matches none of these,
            // source 1 replays its previous clip.
            string scenename = SceneManager.GetActiveScene().name;
            if (scenename == "TrampolineGameScene" || scenename == "HurdleScene")
            {
                _BGSource1.clip = _PlayAreaBGSound[0];
            }
            if (scenename == "CityLawn" || scenename == "RuralScene_Zenraro")
            {
                _BGSource1.clip = _PlayAreaBGSound[1];
            }
            if (scenename == "RiverSide_FreeRoam" || scenename == "BallCatchGameScene" || scenename == "TileLevelScene")
            {
                _BGSource1.clip = _PlayAreaBGSound[2];
            }

            _BGSource1.Play();
            // The second source is unpaused only for river scenes, layered over the main track
            // with whatever clip it already holds.
            if (isRiver)
            {
                _BGSource2.Play();
            }
        }
    }
}
