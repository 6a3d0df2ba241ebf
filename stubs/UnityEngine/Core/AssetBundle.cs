// Stand-in for the Unity engine (UnityEngine), which can't be had here: AssetBundle and AssetBundleManifest, plain.
// A stand-in bundle file is text: a manifest bundle lists its bundle names one a line.
using System;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public partial class AssetBundle : Object
    {
        readonly string content;

        internal AssetBundle(byte[] data)
        {
            content = Encoding.UTF8.GetString(data);
        }

        /// <summary>
        /// Only the name "AssetBundleManifest" gives an object here, built from the bundle's text;
        /// any other name gives null, where Unity loads that asset from the bundle.
        /// </summary>
        public Object LoadAsset(string name)
        {
            if (name == "AssetBundleManifest")
            {
                return new AssetBundleManifest(content.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToArray());
            }
            return null;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    public partial class AssetBundleManifest : Object
    {
        readonly string[] bundles;

        internal AssetBundleManifest(string[] bundles)
        {
            this.bundles = bundles;
        }

        public string[] GetAllAssetBundles()
        {
            return bundles.ToArray();
        }

        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            return new Hash128((uint)assetBundleName.GetHashCode(), 0, 0, 0);
        }
    }

    public partial struct Hash128
    {
        readonly uint u0;
        readonly uint u1;
        readonly uint u2;
        readonly uint u3;

        public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3)
        {
            u0 = u32_0;
            u1 = u32_1;
            u2 = u32_2;
            u3 = u32_3;
        }

        public override string ToString()
        {
            return u0.ToString("x8") + u1.ToString("x8") + u2.ToString("x8") + u3.ToString("x8");
        }
    }
}
