/*
 * Links this teleport to the first other object tagged "Teleport". When "Personaje" enters, it
 * moves to that partner and sets haEntrado on both sides, so arriving does not send it straight
 * back. After 0.8 seconds, Update on the entry side clears both flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class Teleport : MonoBehaviour {

    private List<GameObject> otroTeleport = new List<GameObject>();
    public float contador;
    public bool haEntrado;

    private ManagerInGame manager;

    // Use this for initialization
    void Start ()
    {
        manager = FindObjectOfType<ManagerInGame>();
        contador = 0;

        // Every other tagged object is collected, but only the first entry is ever used as the
        // destination.
        foreach(GameObject teleport in GameObject.FindGameObjectsWithTag("Teleport"))
        {
            if(teleport.Equals(this.gameObject))
            {
                continue; //Si es el suyo para y sigue el for
            }

            otroTeleport.Add(teleport); //Los añadimos a otroTeleport
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
		if (contador > 0)
        {
            contador -= Time.deltaTime;
            if (contador <= 0)
            {
                haEntrado = false;
                otroTeleport[0].GetComponent<Teleport>().haEntrado = false;
                contador = 0;
            }
        }
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Trigger");
        if(other.name == "Personaje")
        {
            if (haEntrado == false)
            {
                other.transform.position = otroTeleport[0].transform.position;
                haEntrado = true;
                otroTeleport[0].GetComponent<Teleport>().haEntrado = true;
                // Only the entry side starts the cooldown; the destination's contador stays 0, so
                // the entry side clears both flags.
                contador = 0.8f;
            }
        }
    }
}
