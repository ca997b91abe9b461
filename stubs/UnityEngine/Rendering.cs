// A plain stand-in for the Unity engine, not the engine: nothing is drawn, the parts keep what is set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.CompareTag("MainCamera") && go.activeInHierarchy && go.GetComponent<Camera>() is Camera camera)
                        return camera;
                return null;
            }
        }
    }

    public class LineRenderer : Component
    {
        private readonly List<Vector3> points = new();

        public int positionCount
        {
            get => points.Count;
            set
            {
                while (points.Count < value)
                    points.Add(Vector3.zero);
                points.RemoveRange(value, points.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position) => points[index] = position;

        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < positions.Length && i < points.Count; i++)
                points[i] = positions[i];
        }

        public Vector3 GetPosition(int index) => points[index];
    }

    public class Mesh : Object
    {
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class MeshRenderer : Component
    {
        public Material material;

        /// <summary>
        /// This reads and writes the same field as material here, unlike Unity, where reading
        /// material gives the renderer a copy of its own.
        /// </summary>
        public Material sharedMaterial
        {
            get => material;
            set => material = value;
        }
    }
}
