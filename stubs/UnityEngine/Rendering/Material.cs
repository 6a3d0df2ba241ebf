// Stand-in for the Unity engine (UnityEngine), which can't be had here: Material and Shader, which hold their values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        /// <summary>
        /// Any name gives a new shader with that name in this stub, and each call gives a new
        /// object; in Unity a name that is not found gives null.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!ids.TryGetValue(name, out id))
            {
                id = ids.Count + 1;
                ids[name] = id;
            }
            return id;
        }
    }

    public partial class Material : Object
    {
        // Property values by shader property id; each material has its own.
        Dictionary<int, object> values = new Dictionary<int, object>();

        // The renderer that made this material as its own instance (Renderer.material).
        internal Renderer instanceOwner;

        public Shader shader;

        // A material asset loaded from Resources.
        Material() : this((Shader)null)
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(string contents)
        {
            shader = new Shader { name = contents };
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            values = new Dictionary<int, object>(source.values);
        }

        T Get<T>(int id)
        {
            object v;
            return values.TryGetValue(id, out v) ? (T)v : default(T);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetColor(string name, Color value) { values[Shader.PropertyToID(name)] = value; }
        public Color GetColor(string name)
        {
            object v;
            return values.TryGetValue(Shader.PropertyToID(name), out v) ? (Color)v : Color.white;
        }

        public void SetFloat(string name, float value) { values[Shader.PropertyToID(name)] = value; }
        public float GetFloat(string name) { return Get<float>(Shader.PropertyToID(name)); }

        // As in Unity, an int is kept as a float.
        public void SetInt(string name, int value) { SetFloat(name, value); }

        public void SetMatrix(string name, Matrix4x4 value) { values[Shader.PropertyToID(name)] = value; }

        public void SetTexture(string name, Texture value) { SetTexture(Shader.PropertyToID(name), value); }
        public void SetTexture(int nameID, Texture value) { values[nameID] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(Shader.PropertyToID(name)); }

        public void SetTextureOffset(string name, Vector2 value) { values[Shader.PropertyToID(name + "_ST.offset")] = value; }
        public void SetTextureScale(string name, Vector2 value) { values[Shader.PropertyToID(name + "_ST.scale")] = value; }
    }
}
