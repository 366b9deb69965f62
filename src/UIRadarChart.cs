/*
 * Draws a filled radar polygon. SetProgress stores one value per axis. Refresh moves each point's
 * RectTransform onto its axis and marks the vertices dirty. OnPopulateMesh then builds a triangle
 * fan from the origin through the points.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UIRadarChart : Graphic
{
    public RectTransform[] points;
    [Range(0, 1f)]
    public float[] progress;

    public void SetProgress(float[] progress)
    {
        this.progress = progress;
        Refresh();
    }
    
    public float[] GetProgress()
    {
        return progress;
    }
    
    /// <summary>
    /// progress must have at least points.Length entries.
    /// </summary>
    void Refresh()
    {
        Rect r = GetPixelAdjustedRect();
        // Splits the full circle evenly, starting on +x and going counterclockwise. Example: 4
        // points give 90° steps, so with width 200 and progress[1] = 0.5, point 1 lands at (0,
        // 100).
        float perAngle = 360 * Mathf.Deg2Rad / points.Length;
        for(int i=0; i<points.Length; i++)
        {
            points[i].localPosition = new Vector2(Mathf.Cos(perAngle*i), Mathf.Sin(perAngle*i)) * r.width * progress[i];
        }
        SetVerticesDirty();
    }
    
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        Color32 color32 = color;
        vh.Clear();
        
        // Vertex 0 is the centre, and vertices 1..n are the points in order.
        vh.AddVert(new Vector3(0,0), color32, Vector2.zero);
        for(int i=0;i<points.Length; i++)
        {
            vh.AddVert(points[i].localPosition, color32, Vector2.zero);
        }
        
        for(int i=0; i<points.Length-1; i++)
        {
            vh.AddTriangle(0, i+1, i+2);        
        }
        // The final triangle joins the last point back to the first, closing the polygon.
        vh.AddTriangle(0, points.Length, 1);
    }
}
