/*
 * Draws a textured Vectrosity line between two objects on an NGUI layer: Start configures the
 * shared Vectrosity canvas and creates the line, and Update scrolls its texture and copies the two
 * objects' world positions into it when they move.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class TestLine : MonoBehaviour
{
    public List<Vector3> points;
    public GameObject sourceGO;
    public GameObject targetGO;
    public Camera unityCamera;
    public Texture2D lineTexture;
    public Color lineColor = Color.red;

    private Vector3 sourcePosition;
    private Vector3 targetPosition;
    private VectorLine myLine;
    private Vector3[] curvePoints = new Vector3[4];

    private Color _setColor = Color.white;

    void Start()
    {
        Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
        VectorLine.SetCamera3D(cam);
        VectorLine.canvas.renderMode = RenderMode.WorldSpace;
        VectorLine.canvas.transform.position = Vector3.zero;
        VectorLine.canvas.scaleFactor = NGUITools.FindInParents<UIRoot>(this.gameObject).gameObject.transform.localScale.x;
        // This check comes after the canvas setup, so the canvas is configured even when the line
        // is never created; Update repeats the check so it never touches the missing line.
        if (sourceGO == null || targetGO == null)
        {
            Debug.LogError("Set your source and target GOs.");
            return;
        }
        points = new List<Vector3> { Vector3.zero, Vector3.one };
        myLine = new VectorLine("Selection", new List<Vector3>(10), lineTexture, 15.0f, LineType.Continuous);
        myLine.textureScale = 1.0f;
        myLine.layer = 10; //UI层
        myLine.alignOddWidthToPixels = false;

        myLine.Draw3DAuto();
       
    }

    void Update()
    {
        if (sourceGO == null || targetGO == null)
            return;

        // C# % keeps the dividend's sign, so the offset stays in (-1, 0] and wraps twice a second;
        // at Time.time 1.3 it is -2.6 % 1 = -0.6.
        myLine.textureOffset = -Time.time * 2 % 1;

        if (sourceGO.transform.localPosition != sourcePosition | targetGO.transform.localPosition != targetPosition)
        {
            sourcePosition = sourceGO.transform.position;
            targetPosition = targetGO.transform.position;

            Vector3 pointA = new Vector3(sourcePosition.x, sourcePosition.y, sourcePosition.z);
            Vector3 pointB = new Vector3(targetPosition.x, targetPosition.y, targetPosition.z);
            points = new List<Vector3> { pointA, pointB };

            myLine.points3 = points;
        }

    }

}
