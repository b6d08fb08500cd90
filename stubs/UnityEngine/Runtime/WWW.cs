// Part of the Unity engine stand-in: WWW and WWWForm over real HTTP. A host that can't be
// reached gives `error`, as on a phone without network. An address without a scheme is read as
// http, as Unity does. UNITY_HOST_MAP ("host=127.0.0.1:8081,other=127.0.0.1:8082") points the
// hosts it names at addresses on this machine, as a device's name lookup would.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<(string name, string value)> fields = new List<(string, string)>();
        internal readonly List<(string name, byte[] data, string file, string mime)> files = new List<(string, byte[], string, string)>();
        public void AddField(string fieldName, string value) => fields.Add((fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) => files.Add((fieldName, contents, fileName, mimeType));
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) => AddBinaryData(fieldName, contents, fileName, "application/octet-stream");
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<(byte[] body, string error)> request;

        public string url { get; }
        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            request = Send(url, form);
        }

        static string Resolve(string url)
        {
            UriBuilder uri = new UriBuilder(url.Contains("://") ? url : "http://" + url);
            foreach (string pair in (Environment.GetEnvironmentVariable("UNITY_HOST_MAP") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] hostTo = pair.Split('=', 2);
                if (hostTo.Length < 2 || !hostTo[0].Trim().Equals(uri.Host, StringComparison.OrdinalIgnoreCase)) continue;
                Uri to = new Uri("http://" + hostTo[1].Trim());
                uri.Host = to.Host;
                uri.Port = to.Port;
            }
            return uri.Uri.AbsoluteUri;
        }

        static async Task<(byte[], string)> Send(string url, WWWForm form)
        {
            try
            {
                url = Resolve(url);
                HttpResponseMessage response;
                if (form == null) response = await client.GetAsync(url);
                else if (form.files.Count == 0)
                    response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields.ConvertAll(f => new KeyValuePair<string, string>(f.name, f.value))));
                else
                {
                    var content = new MultipartFormDataContent();
                    foreach (var f in form.fields) content.Add(new StringContent(f.value), f.name);
                    foreach (var f in form.files)
                    {
                        var part = new ByteArrayContent(f.data);
                        part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.mime);
                        content.Add(part, f.name, f.file);
                    }
                    response = await client.PostAsync(url, content);
                }
                byte[] body = await response.Content.ReadAsByteArrayAsync();
                return (body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
            }
            catch (Exception e) { return (new byte[0], e.GetBaseException().Message); }
        }

        internal void Wait() { try { request.Wait(); } catch (AggregateException) { } }
        public bool isDone => request.IsCompleted;
        /// <summary>
        /// Progress jumps from 0 to 1 when the request completes. Unity reports the fraction
        /// transferred so far.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public float uploadProgress => isDone ? 1f : 0f;
        public string error => isDone ? request.Result.error : null;
        public byte[] bytes => isDone ? request.Result.body : new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
        AssetBundle bundle;
        /// <summary>The downloaded bundle, in the stand-in's own form (see AssetBundle); null if it isn't one.</summary>
        public AssetBundle assetBundle => bundle ??= isDone && error == null ? AssetBundle.Read(bytes) : null;
        /// <summary>
        /// Dispose does nothing in this stub. Unity's Dispose aborts a download still in progress
        /// and frees the object.
        /// </summary>
        public void Dispose() { }
        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
    }
}
