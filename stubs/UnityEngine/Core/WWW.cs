// Stand-in for the Unity engine (UnityEngine), which can't be had here: WWW and WWWForm (file:// reads the disk; http(s) goes to EngineHost.WebServerUrl on this machine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public partial class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        byte[] data = new byte[0];
        Texture2D tex;
        AssetBundle bundle;

        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public int bytesDownloaded { get { return data.Length; } }
        public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, null, null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers, form.contentType)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, null, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, null)
        {
        }

        /// <summary>
        /// Runs the whole request or file read synchronously before returning, so isDone is already
        /// true and keepWaiting already false when the caller first sees the object. Unity's WWW
        /// downloads in the background.
        /// </summary>
        WWW(string url, byte[] postData, Dictionary<string, string> headers, string contentType)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    Fetch(url, postData, headers, contentType);
                }
                else
                {
                    data = File.ReadAllBytes(LocalPath(url));
                }
            }
            catch (Exception ex)
            {
                error = ex is FileNotFoundException || ex is DirectoryNotFoundException ? "Couldn't open file " + url : ex.Message;
            }
            isDone = true;
        }

        static string LocalPath(string url)
        {
            if (!url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                return url;
            }
            string p = Uri.UnescapeDataString(url.Substring(5));
            if (Path.DirectorySeparatorChar == '/')
            {
                return "/" + p.TrimStart('/');
            }
            return p.TrimStart('/');
        }

        void Fetch(string address, byte[] postData, Dictionary<string, string> headers, string contentType)
        {
            Uri original = new Uri(address);
            string target = EngineHost.WebServerUrl.TrimEnd('/') + original.PathAndQuery;
            HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                string type = contentType;
                if (headers != null && headers.ContainsKey("Content-Type"))
                {
                    type = headers["Content-Type"];
                }
                request.Content.Headers.TryAddWithoutValidation("Content-Type", type ?? "application/x-www-form-urlencoded");
            }
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> h in headers.Where(h => h.Key != "Content-Type"))
                {
                    request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            }
            using (HttpResponseMessage response = client.Send(request))
            {
                data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers.Concat(response.Content.Headers))
                {
                    responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                }
                responseHeaders["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                if ((int)response.StatusCode >= 400)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public byte[] bytes
        {
            get { return data; }
        }

        public string text
        {
            get { return TextAsset.Decode(data); }
        }

        public Texture2D texture
        {
            get
            {
                if (tex == null)
                {
                    // Built without reading the downloaded bytes and reused on later calls. Unity
                    // decodes PNG or JPEG data from the response into a texture.
                    tex = (Texture2D)Activator.CreateInstance(typeof(Texture2D), true);
                }
                return tex;
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && error == null)
                {
                    bundle = new AssetBundle(data) { name = Path.GetFileName(url) };
                }
                return bundle;
            }
        }

        /// <summary>
        /// The version and hash are ignored and nothing is cached, so every call loads anew, unlike
        /// Unity.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash)
        {
            return new WWW(url);
        }

        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s);
        }

        public static string UnEscapeURL(string s)
        {
            return Uri.UnescapeDataString(s);
        }

        public void Dispose()
        {
        }
    }

    public partial class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();
        readonly string boundary = "stand-in-" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
            AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream");
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            AddBinaryData(fieldName, contents, fileName, "application/octet-stream");
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            files.Add(Tuple.Create(fieldName, contents, fileName ?? "file.dat", mimeType ?? "application/octet-stream"));
        }

        internal string contentType
        {
            get { return files.Count == 0 ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=\"" + boundary + "\""; }
        }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", contentType } }; }
        }

        public byte[] data
        {
            get
            {
                if (files.Count == 0)
                {
                    return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
                }
                MemoryStream s = new MemoryStream();
                Action<string> write = x =>
                {
                    byte[] b = Encoding.UTF8.GetBytes(x);
                    s.Write(b, 0, b.Length);
                };
                foreach (KeyValuePair<string, string> f in fields)
                {
                    write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\nContent-Type: text/plain; charset=\"utf-8\"\r\n\r\n" + f.Value + "\r\n");
                }
                foreach (Tuple<string, byte[], string, string> f in files)
                {
                    write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Item1 + "\"; filename=\"" + f.Item3 + "\"\r\nContent-Type: " + f.Item4 + "\r\n\r\n");
                    s.Write(f.Item2, 0, f.Item2.Length);
                    write("\r\n");
                }
                write("--" + boundary + "--\r\n");
                return s.ToArray();
            }
        }
    }
}
