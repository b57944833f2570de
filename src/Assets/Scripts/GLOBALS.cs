using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carries the selected level across scene loads. contador is the 1-based level number, and the
/// metros values are that level's line budgets, copied from the lists at contador-1.
/// </summary>
public class GLOBALS : MonoBehaviour
{
    public int contador;

    public List<GameObject> niveles;

    public int metrosNormal;
    public int metrosFast;
    public int metrosBouncy;

    public List<int> metrosNormalList;
    public List<int> metrosFastList;
    public List<int> metrosBouncyList;

    // Start is called before the first frame update
    void Start()
    {
        contador = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Awake()
    {
        // Same persistent single-instance pattern as AdsManager.
        DontDestroyOnLoad(this);

        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
    }
}
