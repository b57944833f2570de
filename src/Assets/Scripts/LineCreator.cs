using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts a stroke on mouse down and feeds it the cursor while the button is held. lineList and
/// metrosUsadoEnCadaLinea gain one entry per stroke.
/// </summary>
public class LineCreator : MonoBehaviour
{
    public GameObject linePrefab;
    Line activeLine;

    public GameObject lineGO;

    public List<GameObject> lineTypes;
    public List<float> metros;

    public int MetrosSeleccionados;

    Vector3 clickedPosition;

    public List<GameObject> lineList;

    public GameObject grupoLineas;

    public List<float> metrosUsadoEnCadaLinea;

    public AudioClip penMarkerSound;
    bool sonido;

    void Start()
    {
        sonido = false;
        lineList = new List<GameObject>();
        metrosUsadoEnCadaLinea = new List<float>();
        

    }

    void Update()
    {
       
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if (Input.GetMouseButtonDown(0))
        {
            if (hit.collider)
            {
                // A click on an object named "BoxCollider" never starts a stroke. Any other click
                // does, as long as the selected type has budget above zero.
                if (hit.collider.name != "BoxCollider" && metros[MetrosSeleccionados]>0 )
                {
                    // sonido limits the pen sound to one start per press.
                    if(!sonido)
                    {
                        AudioManager.instance.PlayAudio(penMarkerSound);
                        sonido = true;
                    }
                        

                    lineList.Add(Instantiate(linePrefab, grupoLineas.transform));
                    activeLine = lineList[lineList.Count - 1].GetComponent<Line>();
                    // Placeholder that the new Line overwrites each frame with its point count.
                    metrosUsadoEnCadaLinea.Add(0);
                }
            }

            else if(metros[MetrosSeleccionados]>0)
            {
                if (!sonido)
                {
                    AudioManager.instance.PlayAudio(penMarkerSound);
                    sonido = true;
                }

                lineList.Add(Instantiate(linePrefab, grupoLineas.transform));
                activeLine = lineList[lineList.Count - 1].GetComponent<Line>();
                metrosUsadoEnCadaLinea.Add(0);
            }

           
            
            

        }

        if (Input.GetMouseButtonUp(0))
        {
            activeLine = null;

            // Stops only when the shared source's current clip is the pen sound, so other clips
            // aren't cut off.
            if(AudioManager.instance.GetComponent<AudioSource>().clip == penMarkerSound)
            {
                AudioManager.instance.StopAudio(penMarkerSound);
            }
            
            sonido = false;
        }

        // activeLine is null between presses, so no points are added then.
        if (activeLine != null)
        {
            
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            activeLine.UpdateLine(mousePos);
        }
    }
}
