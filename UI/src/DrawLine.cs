/*
 * Builds a grid of two-point lines on a horizontal plane at height HeightY, cloning the Line
 * prefab under the Lines parent. DrawLines builds the grid once and keeps the clones in m_Lines,
 * so later calls add nothing. Calling it with bDraw false, or disabling the component, destroys
 * them all.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrawLine : MonoBehaviour
{
    public GameObject Line;
    public Transform Lines;
    public float ColStep;
    public float RowStep;
    public float MaxWidth;
    public float MaxHeight;
    public float HeightY = 10;
    public bool bDraw;

    private List<GameObject> m_Lines = new List<GameObject>();
    // Use this for initialization
    void Start()
    {
    }

    private void OnDisable()
    {
        ClearLines();
    }

    private void ClearLines()
    {
        for (int i = 0; i < m_Lines.Count; i++)
        {
            // Entries already destroyed elsewhere compare as false under Unity's null check and
            // are skipped.
            if (m_Lines[i])
                DestroyImmediate(m_Lines[i]);
        }

        m_Lines.Clear();
    }

    public void DrawLines()
    {
        if (bDraw == false)
        {
            ClearLines();
            return;
        }

        // ColStep and RowStep must be positive for these loops to end. Column lines run along z,
        // and row lines run along x.
        if (m_Lines.Count == 0)
        {
            for (float x = -MaxWidth / 2; x <= MaxWidth / 2; x += ColStep)
            {
                doDrawLine(x, MaxHeight / 2);
            }

            for (float z = -MaxHeight / 2; z <= MaxHeight / 2; z += RowStep)
            {
                doDrawLine(MaxWidth / 2, z, true);
            }
        }
    }

    /// <summary>
    /// For example, a column call with x = -5 and MaxHeight = 20 gives (-5, HeightY, -10) to (-5,
    /// HeightY, 10). A row call with MaxWidth = 10 and z = 3 (translate true) gives (5, HeightY, 3)
    /// to (-5, HeightY, 3).
    /// </summary>
    private void doDrawLine(float x, float z, bool translate = false)
    {
        GameObject gui = GameObject.Instantiate(Line);
        gui.transform.parent = Lines;
        m_Lines.Add(gui);
        LineRenderer lineRenderer = gui.GetComponent<LineRenderer>();

        Vector3[] pos = new Vector3[2];

        pos[0].x = x;
        pos[0].y = HeightY;
        pos[0].z = translate ? z : -z;

        pos[1].x = translate ? -x : x;
        pos[1].y = HeightY;
        pos[1].z = z;

        lineRenderer.SetPosition(0, pos[0]);
        lineRenderer.SetPosition(1, pos[1]);
    }
}
