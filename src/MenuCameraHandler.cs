/*
 * Eases this object toward the _pos transform every frame and, one second after Awake, fades the
 * _BlurImg overlay in. The fade is an iTween value tween from 0 to 0.6 over two seconds that
 * passes each step's value to UpdateBlur.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using Prime31;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;


public class MenuCameraHandler : MonoBehaviour
{
    public static MenuCameraHandler Instance;
    public Transform _pos;
    bool isUpdateBlur;
    float _fBlurVal;
    public Image _BlurImg;

    public float _fSpeed = 1.0f;
    public float _fBlurSpeeed = 1.0f;

    void Awake()
    {
        Instance = this;
        // Both calls are deferred by one second, so the overlay keeps whatever alpha it was
        // authored with until then.
        Invoke("EnableBlur", 1);
        Invoke("EnableBlurUI", 1);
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
        if (Instance != null)
        {
            Instance = null;
        }
    }
    void Update()
    {
        // The lerp factor deltaTime * _fSpeed moves a share of the remaining gap each frame, so
        // the motion slows as it nears _pos; at 60 fps and speed 1, about 1/60 of the distance is
        // covered per frame.
        transform.position = Vector3.Lerp(transform.position, _pos.position, Time.deltaTime * _fSpeed);
    }

    void EnableBlur()
    {
    }

    void EnableBlurUI()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 0.6f, "time", 2, "easetype", iTween.EaseType.linear, "onupdate", "UpdateBlur", "onupdatetarget", gameObject));
    }
    /// <summary>
    /// Only alpha is replaced, and the image's RGB is kept, so the overlay's tint stays as
    /// authored.
    /// </summary>
    public void UpdateBlur(float _opacity)
    {
        _BlurImg.color = new Color(_BlurImg.color.r, _BlurImg.color.g, _BlurImg.color.b, _opacity);
    }
}
