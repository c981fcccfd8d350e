/*
 * Draws a highlight as connected segments: each child LineRenderer joins path[i] to path[i+1].
 */
using UnityEngine;

public class HighlightLine : MonoBehaviour
{

    public Vector3[] path;
    public LineRenderer[] lineRenderers;
    public int total = 5;
    // Use this for initialization
    void Start()
    {
        // The renderers are collected in Start, so DrawLines and SetVisible must run after Start.
        lineRenderers = GetComponentsInChildren<LineRenderer>();
        foreach (var lineRenderer in lineRenderers)
        {
            lineRenderer.SetWidth(.02f, .02f);
            lineRenderer.SetVertexCount(2);
        }
    }

    /// <summary>
    /// path needs one more point than there are renderers; with three renderers, points 0 to 3 are
    /// read.
    /// </summary>
    public void DrawLines()
    {
        for (int i = 0; i < lineRenderers.Length; i++)
        {
            var lineRenderer = lineRenderers[i];
            lineRenderer.enabled = true;
            lineRenderer.SetPosition(0, path[i]);
            lineRenderer.SetPosition(1, path[i + 1]);
        }
    }

    public void SetVisible(bool on)
    {
        foreach (var lineRenderer in lineRenderers)
        {
            lineRenderer.enabled = on;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
