// Stand-in for the Unity engine (UnityEngine), which can't be had here: the renderer components, which hold their values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        Material[] mats;

        public bool enabled = true;
        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset = new Vector4(1, 1, 0, 0);

        Material[] Mats
        {
            get
            {
                if (mats == null || mats.Length == 0)
                    mats = new[] { new Material((Shader)null) { name = "Default-Material" } };
                return mats;
            }
        }

        public Material sharedMaterial
        {
            get { return Mats[0]; }
            set { Mats[0] = value; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])Mats.Clone(); }
            set { mats = (Material[])value.Clone(); }
        }

        // As in Unity: reading gives this renderer its own copy of the material, made once.
        public Material material
        {
            get { return Instance(0); }
            set { Mats[0] = value; }
        }

        public Material[] materials
        {
            get
            {
                var result = new Material[Mats.Length];
                for (int i = 0; i < result.Length; i++)
                    result[i] = Instance(i);
                return result;
            }
            set { sharedMaterials = value; }
        }

        Material Instance(int index)
        {
            var m = Mats[index];
            if (m != null && m.instanceOwner != this)
            {
                m = new Material(m) { name = m.name + " (Instance)", instanceOwner = this };
                Mats[index] = m;
            }
            return m;
        }
    }

    public partial class MeshRenderer : Renderer
    {
    }

    public partial class SkinnedMeshRenderer : Renderer
    {
        List<float> blendShapeWeights = new List<float>();

        public void SetBlendShapeWeight(int index, float value)
        {
            // Any non-negative index is accepted and the list grows to hold it, unlike Unity,
            // where the index must name a blend shape of the mesh.
            while (blendShapeWeights.Count <= index)
                blendShapeWeights.Add(0f);
            blendShapeWeights[index] = value;
        }

        public float GetBlendShapeWeight(int index)
        {
            return index < blendShapeWeights.Count ? blendShapeWeights[index] : 0f;
        }
    }

    public partial class LineRenderer : Renderer
    {
        /// <summary>
        /// A new line has two points, both at the origin, unlike Unity, whose new line starts at
        /// (0,0,0) and (0,0,1).
        /// </summary>
        Vector3[] positions = new Vector3[2];

        public float startWidth = 1f;
        public float endWidth = 1f;
        public Color startColor = Color.white;
        public Color endColor = Color.white;

        public int positionCount
        {
            get { return positions.Length; }
            set { System.Array.Resize(ref positions, value); }
        }

        public void SetVertexCount(int count)
        {
            positionCount = count;
        }

        public void SetPosition(int index, Vector3 position)
        {
            // An index outside 0 to positionCount - 1 throws IndexOutOfRangeException here, unlike
            // Unity, which logs an error instead.
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }

    public partial class TrailRenderer : Renderer
    {
        public float time = 5f;
    }

    public partial class MeshFilter : Component
    {
        public Mesh sharedMesh;

        // As in Unity: reading gives this filter its own copy of the mesh, made once.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null || sharedMesh.instanceOwner != this)
                    sharedMesh = sharedMesh == null ? new Mesh() : new Mesh(sharedMesh);
                sharedMesh.instanceOwner = this;
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }

    public partial class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public enum LightType
    {
        Spot, Directional, Point, Area
    }

    public partial class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public float intensity = 1f;
    }

    public partial class ReflectionProbe : Behaviour
    {
        int renderCount;

        // Nothing is drawn; each call counts as a render and gets its own id.
        public int RenderProbe()
        {
            return ++renderCount;
        }
    }
}
