/*
 * Shows a level button as either its level number or a lock icon, choosing between them again
 * every frame from cerradoAbierto, so changing that flag at runtime updates the button on the next
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class NivelInfo : MonoBehaviour {

    public int numeroNivel;
    public Text numeroTexto;
    private Transform candado;
    public bool cerradoAbierto;

	// Use this for initialization
	void Start () {
        numeroTexto = GetComponentInChildren<Text>();
        numeroTexto.text = numeroNivel.ToString();
        // Looks up a direct child named "Candado"; Update uses it every frame without a null
        // check, so that child must exist.
        candado = gameObject.transform.FindChild("Candado");
	}
	
	// Update is called once per frame
	void Update () {
        if (cerradoAbierto == false)
        {
            candado.gameObject.SetActive(true);
            numeroTexto.gameObject.SetActive(false);
        }
        if (cerradoAbierto == true)
        {
            candado.gameObject.SetActive(false);
            numeroTexto.gameObject.SetActive(true);
        }
	}
}
