using UnityEngine;

/// <summary>
/// Plays sound effects and the background music through two AudioSources on its object; silent
/// while CGameManage's sound / music switch is off.
/// </summary>
public class CMusicManage : MonoBehaviour
{
    public static CMusicManage instance;

    private AudioSource _sound;
    private AudioSource _music;

    void Awake()
    {
        instance = this;
        _sound = gameObject.AddComponent<AudioSource>();
        _music = gameObject.AddComponent<AudioSource>();
        _music.loop = true;
    }

    public static void PlayOneShot(AudioClip clip)
    {
        if (instance != null && clip != null && (CGameManage.instance == null || CGameManage.instance.soundOnoff))
        {
            instance._sound.PlayOneShot(clip);
        }
    }

    public void PlayMusic(AudioClip clip, float volume)
    {
        _music.clip = clip;
        _music.volume = volume;
        if (CGameManage.instance == null || CGameManage.instance.musicOnoff)
        {
            _music.Play();
        }
        else
        {
            _music.Stop();
        }
    }
}
