/*
 * One drawn line, fed mouse positions by LineCreator through UpdateLine. Each accepted point costs
 * one metre from the line's budget, extends the LineRenderer and, from the second point on, the
 * EdgeCollider2D. Every frame the line writes its remaining metres into LineCreator.metros for its
 * tag. It also writes its point count into the last entry of metrosUsadoEnCadaLinea, which
 * ManagerInGame refunds on undo.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Line : MonoBehaviour
{
    public LineRenderer lineRenderer;
    public EdgeCollider2D edgeCol;
    List<Vector2> points;
    LineCreator lineCreator;

    public float metros;

    float contador;
    float contador2;
    // Start is called before the first frame update
    void Start()
    {
        contador2 = 0f;
        contador = 0f;
        lineRenderer.startWidth = 0.3f;
        lineCreator = FindObjectOfType<LineCreator>();

        // The tag picks the budget slot: 0 for normal, 1 for fast, 2 for bouncy.
        if (gameObject.tag == "normal")
        {
            metros = lineCreator.metros[0];
        }
        else if (gameObject.tag == "fast")
        {
            metros = lineCreator.metros[1];
        }
        else if (gameObject.tag == "bouncy")
        {
            metros = lineCreator.metros[2];
        }

    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if (gameObject.tag == "normal")
        {
            lineCreator.metros[0] = metros;
            lineCreator.metrosUsadoEnCadaLinea[lineCreator.metrosUsadoEnCadaLinea.Count - 1] = contador;
        }
        else if (gameObject.tag == "fast")
        {
            lineCreator.metros[1] = metros;
            lineCreator.metrosUsadoEnCadaLinea[lineCreator.metrosUsadoEnCadaLinea.Count-1] = contador;
        }
        else if (gameObject.tag == "bouncy")
        {
            lineCreator.metros[2] = metros;
            lineCreator.metrosUsadoEnCadaLinea[lineCreator.metrosUsadoEnCadaLinea.Count - 1] = contador;
        }


        if(hit.collider == null && Input.GetMouseButtonDown(0))
        {
            contador = 0;
        }

        // Releasing the mouse before UpdateLine ever added a point removes this line and its usage
        // entry, so an empty click leaves nothing behind.
        if(Input.GetMouseButtonUp(0) && contador2 == 0f)
        { 
            lineCreator.lineList.RemoveAt(lineCreator.lineList.Count - 1);
            lineCreator.metrosUsadoEnCadaLinea.RemoveAt(lineCreator.metrosUsadoEnCadaLinea.Count-1);
            Destroy(gameObject);
        }
        

    }

    public void UpdateLine(Vector2 mousePos)
    {
        if(points == null)
        {
            points = new List<Vector2>();
            SetPoint(mousePos);
            return;
        }
        // A new point is added only when the pointer is more than 0.5 units from the last point
        // and metres remain; the very first point skips this check.
        if(Vector2.Distance(points.Last(), mousePos) > 0.5f)
        {
            if(metros > 0)
            {
                SetPoint(mousePos);
            }
        }
    }

    void SetPoint(Vector2 point)
    {
        points.Add(point);
        metros--;
        contador++;
        contador2++;

        lineRenderer.numPositions = points.Count;
        lineRenderer.SetPosition(points.Count - 1, point);

        if(points.Count > 1)
        {
            edgeCol.points = points.ToArray();
        }
    }

}
