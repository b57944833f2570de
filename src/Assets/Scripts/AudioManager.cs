/*
 * Plays one clip at a time on its own AudioSource and mutes or unmutes both that source and the
 * one on the GLOBALS object. isAudioOn starts false, so PlayAudio and StopAudio do nothing until
 * SetAudioListener(true) is called.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private AudioListener audioListener;
    private AudioSource audioSource;
    private GLOBALS global;
    private bool isAudioOn;

    public static AudioManager instance;

    private void Awake()
    {
        if(instance==null)
        {
            instance = this;
        }
        // A newer copy replaces the existing one: the older object is destroyed and the static
        // field points here.
        if(instance!=this)
        {
            Destroy(instance.gameObject);
            instance = this;
        }
        audioListener = GetComponent<AudioListener>();
        audioSource = GetComponent<AudioSource>();
    }

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
        global = FindObjectOfType<GLOBALS>();
    }

    public void SetAudioListener(bool isActive)
    {
        audioSource.mute = !isActive;
        global.GetComponent<AudioSource>().mute = !isActive;
        isAudioOn = isActive;
    }

    public void PlayAudio(AudioClip clip)
    {
        if(!isAudioOn)
        {
            return;
        }
        audioSource.clip= clip;
        audioSource.Play();
    }

    public void StopAudio(AudioClip clip)
    {
        if (!isAudioOn)
        {
            return;
        }
        audioSource.clip = clip;
        audioSource.Stop();
    }
}
