// Stand-in for the Facebook SDK's types (not on these machines): the HTTP methods, the callback delegates,
// the result handed to them and the JSON writer the stand-in answers with.
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod
    {
        GET,
        POST
    }

    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isGameShown);

    public delegate void FacebookDelegate(FBResult result);
}

namespace Facebook.MiniJSON
{
    public static class Json
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        /// <summary>
        /// Dictionaries, lists, strings, numbers and booleans as JSON text.
        /// </summary>
        public static string Serialize(object obj)
        {
            return JsonSerializer.Serialize(obj, options);
        }
    }
}

public class FBResult
{
    internal FBResult(string text, string error, Texture2D texture)
    {
        Text = text;
        Error = error;
        Texture = texture;
    }

    public string Text { get; private set; }

    public string Error { get; private set; }

    public Texture2D Texture { get; private set; }
}
