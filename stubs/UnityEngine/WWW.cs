// Stand-in for the Unity engine's WWW download and WWWForm (not on these machines): fetches at once with
// HttpClient, which honours http_proxy, so a run points the code's fixed addresses at a local server.
// There is no TLS here: an https address is asked for as http, so http_proxy carries it too.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        private byte[] body = new byte[0];

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            try
            {
                UriBuilder address = new UriBuilder(url);
                if (address.Scheme == "https")
                {
                    address.Scheme = "http";
                    address.Port = -1;
                }
                HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, address.Uri);
                if (form != null)
                {
                    request.Content = form.Content();
                }
                using (HttpResponseMessage response = client.Send(request))
                {
                    MemoryStream copy = new MemoryStream();
                    response.Content.ReadAsStream().CopyTo(copy);
                    body = copy.ToArray();
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException
                || e is IOException || e is UriFormatException)
            {
                error = e.Message;
            }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public bool isDone
        {
            get { return true; }
        }

        public string error { get; private set; }

        public byte[] bytes
        {
            get { return body; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(body); }
        }

        public string data
        {
            get { return text; }
        }

        /// <summary>
        /// A new texture of the downloaded PNG's size each time.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                Texture2D result = new Texture2D(2, 2);
                LoadImageIntoTexture(result);
                return result;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            tex.LoadImage(body);
        }
    }

    public class WWWForm
    {
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        internal readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        private readonly Dictionary<string, string> fileNames = new Dictionary<string, string>();

        public void AddField(string fieldName, string value)
        {
            // A second value under the same field name replaces the first, whereas Unity's WWWForm
            // keeps both.
            fields[fieldName] = value;
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            files[fieldName] = contents;
            fileNames[fieldName] = fileName;
        }

        internal HttpContent Content()
        {
            if (files.Count == 0)
            {
                return new FormUrlEncodedContent(fields);
            }
            MultipartFormDataContent content = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> field in fields)
            {
                content.Add(new StringContent(field.Value), field.Key);
            }
            foreach (KeyValuePair<string, byte[]> file in files)
            {
                content.Add(new ByteArrayContent(file.Value), file.Key, fileNames[file.Key]);
            }
            return content;
        }
    }
}
