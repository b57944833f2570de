using UnityEngine;

public class MusicaFondo : MonoBehaviour
{
    public AudioClip musica;
    ManagerHome manager;

    // Start is called before the first frame update
    void Start()
    {

        manager = FindObjectOfType<ManagerHome>();

        // Plays only when ManagerHome.numeroVol is 0 here. PlayAudio also does nothing while audio
        // is off.
        if(manager.numeroVol == 0)
        {
            AudioManager.instance.PlayAudio(musica);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
