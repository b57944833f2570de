using UnityEngine;

/// <summary>
/// This script plays an audio clip when the attached game object is enabled.
/// </summary>
public class PlayAudioOnEnable : MonoBehaviour
{ 
    public AudioClip audioToPlay;	

	/// <summary>
	/// Runs on every activation, not only the first.
	/// </summary>
	public void OnEnable()
	{
		AudioManager.instance.PlayAudio(this.audioToPlay);
	}

	public void OnStop()
	{
		AudioManager.instance.StopAudio(this.audioToPlay);
	}
}
