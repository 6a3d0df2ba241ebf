// Stand-in for the Unity engine (UnityEngine), which can't be had here: textures, the web camera, sprites and fonts, which hold their values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGBA32 = 4, ARGB32 = 5
    }

    public partial class Texture : Object
    {
        protected int w = 2, h = 2;

        public int width
        {
            get { return w; }
        }

        public int height
        {
            get { return h; }
        }
    }

    public partial class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
            : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            w = width;
            h = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            // Coordinates outside the texture are ignored here, unlike Unity, which clamps or
            // repeats them according to the texture's wrap mode.
            if (x >= 0 && y >= 0 && x < w && y < h)
                pixels[y * w + x] = color;
        }

        public Color32[] GetPixels32()
        {
            var result = new Color32[pixels.Length];
            for (int i = 0; i < pixels.Length; i++)
                result[i] = pixels[i];
            return result;
        }

        // Nothing to upload: there is no GPU.
        public void Apply()
        {
        }
    }

    public partial class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            w = width;
            h = height;
        }
    }

    public partial class Cubemap : Texture
    {
    }

    public partial struct WebCamDevice
    {
        public string name;
    }

    // A camera device: it plays only when the host has added a device; its frames are blank.
    public partial class WebCamTexture : Texture
    {
        internal static readonly List<WebCamDevice> deviceList = new List<WebCamDevice>();

        string deviceName;
        int requestedWidth, requestedHeight;

        public float requestedFPS;
        public bool isPlaying { get; private set; }

        public WebCamTexture(int requestedWidth, int requestedHeight, int requestedFPS)
            : this("", requestedWidth, requestedHeight, requestedFPS)
        {
        }

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            this.deviceName = deviceName;
            this.requestedWidth = requestedWidth;
            this.requestedHeight = requestedHeight;
            this.requestedFPS = requestedFPS;
            // As in Unity, a texture that hasn't started yet is 16x16.
            w = 16;
            h = 16;
        }

        public static WebCamDevice[] devices
        {
            get { return deviceList.ToArray(); }
        }

        public bool didUpdateThisFrame
        {
            // True on every frame while playing, unlike Unity, where it is true only on frames in
            // which the camera delivered a new image.
            get { return isPlaying; }
        }

        public void Play()
        {
            bool found = deviceList.Count > 0 && (deviceName == "" || deviceList.Exists(d => d.name == deviceName));
            if (!found)
            {
                Debug.LogError("Couldn't find a webcam device named \"" + deviceName + "\"");
                return;
            }
            w = requestedWidth;
            h = requestedHeight;
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public Color32[] GetPixels32()
        {
            return new Color32[w * h];
        }
    }

    public partial class Sprite : Object
    {
    }

    public partial struct CharacterInfo
    {
        public Rect uv;
        public Rect vert;
        public bool flipped;
    }

    public partial class Font : Object
    {
        public delegate void FontTextureRebuildCallback();

        /// <summary>
        /// Never raised in this stub, because no font texture is ever rebuilt, whereas Unity raises
        /// it when the font texture changes.
        /// </summary>
        public event FontTextureRebuildCallback textureRebuildCallback;

        public Material material = new Material((Shader)null);
        const int fontSize = 16;

        public void RequestCharactersInTexture(string characters)
        {
        }

        // A plain monospaced face: each glyph is 0.6 of the font size wide and the size high.
        public bool GetCharacterInfo(char ch, out CharacterInfo info)
        {
            info = new CharacterInfo
            {
                uv = new Rect(0, 0, 1, 1),
                vert = new Rect(0, 0, fontSize * 0.6f, fontSize)
            };
            // Every character is found here, unlike Unity, which returns false for a character
            // that is not yet in the font texture.
            return true;
        }
    }
}
