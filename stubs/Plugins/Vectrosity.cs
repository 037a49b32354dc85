// Stand-in for Vectrosity (not Vectrosity): lines keep their points and settings; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType { Continuous, Discrete, Points }

    public class VectorLine
    {
        /// <summary>Lines drawn with Draw3DAuto, for the host to read.</summary>
        public static readonly List<VectorLine> autoLines = new List<VectorLine>();
        static Canvas _canvas;

        public string name;
        public List<Vector3> points3;
        public Texture texture;
        public float lineWidth;
        public LineType lineType;
        public float textureScale;
        public float textureOffset;
        public int layer;
        public bool alignOddWidthToPixels;

        public VectorLine(string name, List<Vector3> points, Texture texture, float width, LineType lineType)
        {
            this.name = name;
            points3 = points;
            this.texture = texture;
            lineWidth = width;
            this.lineType = lineType;
        }

        public static Camera camera3D { get; private set; }

        public static void SetCamera3D(Camera camera) { camera3D = camera; }

        public static Canvas canvas
        {
            get
            {
                if (_canvas == null) _canvas = new GameObject("VectorCanvas").AddComponent<Canvas>();
                return _canvas;
            }
        }

        /// <summary>
        /// The line is listed once, however often this is called, and it stays listed. Nothing
        /// redraws it each frame as Vectrosity does.
        /// </summary>
        public void Draw3DAuto() { if (!autoLines.Contains(this)) autoLines.Add(this); }
    }
}
