using UnityEngine;

public class Tutorial : MonoBehaviour {
    private LineCreator lineCreator;
    public GameObject lineas, mano;

	// Use this for initialization
	void Start ()
    {
        lineCreator = FindObjectOfType<LineCreator>();
        this.gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Once the first line is drawn, hide the hint lines and switch the hand to its next
        // animation.
        if (lineCreator.lineList.Count > 0)
        {
            lineas.SetActive(false);
            mano.GetComponent<Animation>().Play("Mano02");
        }

    }
}
