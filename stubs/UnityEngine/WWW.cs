// Stand-in for UnityEngine.WWW: reads file:// and host-mapped URLs from disk, http(s) through HttpClient; never done in the frame it is made.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task<byte[]> request;
        private byte[] data;
        private string failure;
        private readonly int frame = Time.frameCount;

        public WWW(string url)
        {
            this.url = url;
            string path = EngineHost.MappedUrlPath(url);
            if (path == null && url.StartsWith("file://"))
                path = new Uri(url).LocalPath;
            if (path != null)
            {
                if (File.Exists(path))
                    data = File.ReadAllBytes(path);
                else
                    failure = "Couldn't open file " + path;
            }
            else
                request = Fetch(url);
        }

        private static async Task<byte[]> Fetch(string url)
        {
            using (HttpResponseMessage response = await http.GetAsync(url))
            {
                if (!response.IsSuccessStatusCode)
                    throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
                return await response.Content.ReadAsByteArrayAsync();
            }
        }

        public string url { get; private set; }

        public bool isDone
        {
            get
            {
                if (frame == Time.frameCount)
                    return false;
                if (request == null || data != null || failure != null)
                    return true;
                if (!request.IsCompleted)
                    return false;
                if (request.IsCompletedSuccessfully)
                    data = request.Result;
                else
                    failure = request.Exception?.GetBaseException().Message ?? "Request cancelled";
                return true;
            }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string error
        {
            get { return isDone ? failure : null; }
        }

        public byte[] bytes
        {
            get { return isDone && data != null ? data : new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        /// <summary>
        /// For data that is not an image this stub gives null, while Unity's WWW gives a small
        /// error texture.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D(2, 2);
                return tex.LoadImage(bytes) ? tex : null;
            }
        }

        // Lets go of the downloaded bytes.
        public void Dispose()
        {
            // Unity's Dispose stops a running download; here the request keeps going, and a later
            // isDone can fill the bytes again from it.
            data = null;
        }
    }
}
