// Stand-in for UnityEngine.WWW, part of a plain stand-in for the Unity engine: real HTTP requests
// that run in the background, with asset bundles cached through Caching.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient();

        private volatile float currentProgress;
        private volatile bool done;
        private byte[] bytes;
        private AssetBundle bundle;

        /// <summary>
        /// Posts the form to the url.
        /// </summary>
        public WWW(string url, WWWForm form) : this(url)
        {
            start(() => client.PostAsync(url, form.content()), null);
        }

        private WWW(string url)
        {
            this.url = url;
        }

        public string url { get; private set; }

        /// <summary>
        /// Null on success, the HTTP status or the reason of the failure otherwise.
        /// </summary>
        public string error { get; private set; }

        public bool isDone
        {
            get { return done; }
        }

        /// <summary>
        /// Rises as the bytes arrive and is 1 once the request is done, failed or not.
        /// </summary>
        public float progress
        {
            get { return currentProgress; }
        }

        public string text
        {
            get { return bytes == null ? null : Encoding.UTF8.GetString(bytes); }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && bytes != null)
                {
                    bundle = new AssetBundle(Caching.fileName(url), bytes);
                }
                return bundle;
            }
        }

        /// <summary>
        /// The bundle cached under the url's file name and that version, done at once; else
        /// downloads and caches it. The crc is not checked.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
        {
            WWW www = new WWW(url);
            byte[] cached = Caching.get(url, version);
            if (cached != null)
            {
                www.finish(cached, null);
            }
            else
            {
                www.start(() => client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead), downloaded => Caching.store(url, version, downloaded));
            }
            return www;
        }

        public void Dispose()
        {
        }

        private void start(Func<Task<HttpResponseMessage>> send, Action<byte[]> onDownloaded)
        {
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await send())
                    {
                        if (!response.IsSuccessStatusCode)
                        {
                            finish(null, (int)response.StatusCode + " " + response.ReasonPhrase);
                            return;
                        }
                        long? length = response.Content.Headers.ContentLength;
                        Stream stream = await response.Content.ReadAsStreamAsync();
                        MemoryStream received = new MemoryStream();
                        byte[] chunk = new byte[8192];
                        int count;
                        while ((count = await stream.ReadAsync(chunk, 0, chunk.Length)) > 0)
                        {
                            received.Write(chunk, 0, count);
                            if (length > 0)
                            {
                                currentProgress = Math.Min(0.99f, received.Length / (float)length);
                            }
                        }
                        byte[] result = received.ToArray();
                        if (onDownloaded != null)
                        {
                            onDownloaded(result);
                        }
                        finish(result, null);
                    }
                }
                catch (Exception e)
                {
                    finish(null, e.Message);
                }
            });
        }

        private void finish(byte[] result, string failure)
        {
            bytes = result;
            error = failure;
            currentProgress = 1;
            done = true;
        }
    }
}
