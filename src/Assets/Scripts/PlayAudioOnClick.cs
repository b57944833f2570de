using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// If a button component is added to the GameObject, the audio clip
/// will be played on button click.
/// </summary>
[RequireComponent(typeof(Button))]
public class PlayAudioOnClick : MonoBehaviour
{ 
    public AudioClip audioToPlay;

    private Button btn;

    private void Awake()
    {
        btn = GetComponent<Button>();

        // RequireComponent should provide a Button. This check keeps Awake from throwing if none
        // is present.
        if (btn == null)
        {
            return;
        }

        // Added once in Awake, so each click plays the clip once.
        btn.onClick.AddListener(AudioOnClick);
    }

    private void AudioOnClick()
    {
        AudioManager.instance.PlayAudio(this.audioToPlay);
    }
}
