// Stand-in for the Vectrosity line plugin: a line keeps its points as a child object of "VectorCanvas"; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType { Continuous }
    public enum Joins { Fill }

    public class VectorLine
    {
        static GameObject canvas;
        static VectorLine() => EngineHost.OnReset += () => canvas = null;

        public List<Vector2> points2 { get; }
        GameObject lineObject;   // the line's object under VectorCanvas

        /// <summary>
        /// The material, width, line type and joins are ignored in this stub; in Vectrosity they
        /// set how the line looks.
        /// </summary>
        public VectorLine(string name, Vector2[] points, Material material, float width, LineType lineType, Joins joins)
        {
            points2 = new List<Vector2>(points ?? new Vector2[0]);
            lineObject = new GameObject(name);
            lineObject.transform.SetParent(Host().transform, false);
        }

        static GameObject Host()
        {
            if (canvas == null)
            {
                canvas = GameObject.Find("VectorCanvas");
                if (canvas == null) canvas = new GameObject("VectorCanvas");
                if (canvas.GetComponent<Canvas>() == null) canvas.AddComponent<Canvas>();
            }
            return canvas;
        }

        public static void SetCanvasCamera(Camera camera) => Host().GetComponent<Canvas>().worldCamera = camera;

        public void Draw() { }

        public static void Destroy(ref VectorLine line)
        {
            if (line == null) return;
            if (line.lineObject != null) Object.Destroy(line.lineObject);
            line = null;
        }
    }
}
