// Stand-in for the Facebook SDK's FB class (not on these machines): a local sign-in service. Login signs in
// a local user; Feed, AppRequest and API keep what is posted in memory and answer from it. Calls are logged.
using System;
using System.Collections.Generic;
using Facebook;
using Facebook.MiniJSON;
using UnityEngine;

public static class FB
{
    private static int lastId;
    // Every object by id: the user, posts, photos and requests.
    private static readonly Dictionary<string, Dictionary<string, object>> objects = new Dictionary<string, Dictionary<string, object>>();
    // The ids kept under "<owner id>/<edge>", for example the user's photos.
    private static readonly Dictionary<string, List<string>> edges = new Dictionary<string, List<string>>();
    private static readonly Dictionary<string, byte[]> images = new Dictionary<string, byte[]>();

    static FB()
    {
        Host.Resetting += delegate ()
        {
            lastId = 0;
            objects.Clear();
            edges.Clear();
            images.Clear();
            IsInitialized = false;
            IsLoggedIn = false;
            UserId = null;
            AccessToken = null;
        };
    }

    public static bool IsInitialized { get; private set; }

    public static bool IsLoggedIn { get; private set; }

    public static string UserId { get; private set; }

    public static string AccessToken { get; private set; }

    /// <summary>
    /// The Facebook SDK finishes initialising later and calls onInitComplete then; this stub calls
    /// it at once and never uses onHideUnity.
    /// </summary>
    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
    {
        Host.Write("FB.Init");
        IsInitialized = true;
        if (onInitComplete != null)
        {
            onInitComplete();
        }
    }

    public static void ActivateApp()
    {
        Host.Write("FB.ActivateApp");
    }

    /// <summary>
    /// Signs in the local user (the same one until a reset) with a new access token.
    /// </summary>
    public static void Login(string scope, FacebookDelegate callback)
    {
        // The SDK shows a login dialog that the user can cancel; here every call succeeds with no
        // dialog and gets a fresh token.
        if (UserId == null)
        {
            UserId = NewId();
            Dictionary<string, object> user = new Dictionary<string, object>();
            user["id"] = UserId;
            user["name"] = Environment.UserName;
            objects[UserId] = user;
        }
        IsLoggedIn = true;
        AccessToken = Guid.NewGuid().ToString("N");
        Host.Write("FB.Login " + scope + " -> user " + UserId);
        Dictionary<string, object> answer = new Dictionary<string, object>();
        answer["user_id"] = UserId;
        answer["access_token"] = AccessToken;
        answer["granted_scopes"] = scope;
        Answer(callback, answer, null);
    }

    /// <summary>
    /// Posts to the feed of toId, or of the signed-in user when toId is empty.
    /// </summary>
    public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "",
        string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "",
        string actionLink = "", string reference = "", FacebookDelegate callback = null)
    {
        // The SDK opens a share dialog for Feed; this stub stores the post at once with no user
        // step.
        Host.Write("FB.Feed link=" + link + " name=" + linkName + " caption=" + linkCaption
            + " description=" + linkDescription + " picture=" + picture);
        Dictionary<string, string> fields = new Dictionary<string, string>();
        fields["link"] = link;
        fields["name"] = linkName;
        fields["caption"] = linkCaption;
        fields["description"] = linkDescription;
        fields["picture"] = picture;
        fields["source"] = mediaSource;
        fields["action_name"] = actionName;
        fields["action_link"] = actionLink;
        fields["ref"] = reference;
        Answer(callback, Post(string.IsNullOrEmpty(toId) ? "me" : toId, "feed", fields, null), null);
    }

    /// <summary>
    /// Sends an invitation; the local user has no friends, so it goes to the ids given, if any.
    /// </summary>
    public static void AppRequest(string message, string[] to, string filters, string[] excludeIds, int? maxRecipients,
        string title, FacebookDelegate callback)
    {
        // The SDK shows a request dialog here; this stub stores the request straight away.
        Host.Write("FB.AppRequest " + title + ": " + message);
        Dictionary<string, string> fields = new Dictionary<string, string>();
        fields["title"] = title;
        fields["message"] = message;
        Dictionary<string, object> answer = Post("me", "apprequests", fields, null);
        if (!answer.ContainsKey("error"))
        {
            Dictionary<string, object> request = new Dictionary<string, object>();
            request["request"] = answer["id"];
            request["to"] = to ?? new string[0];
            answer = request;
        }
        Answer(callback, answer, null);
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback)
    {
        Request(query, method, callback, new Dictionary<string, string>(), null);
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData)
    {
        Request(query, method, callback, formData, null);
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData)
    {
        byte[] image = null;
        foreach (byte[] file in formData.files.Values)
        {
            image = file;
        }
        Request(query, method, callback, formData.fields, image);
    }

    /// <summary>
    /// POST "owner/edge" stores a new object (a posted image becomes its "source", width and height).
    /// GET "id" answers the object's fields, "id/picture" its image (a blank one for the user), and
    /// "id/edge" the objects stored under it as "data".
    /// </summary>
    private static void Request(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> fields, byte[] image)
    {
        // The SDK sends these queries to the Graph API; this stub answers only the paths handled
        // below, from memory.
        Host.Write("FB.API " + method + " " + query);
        string[] parts = query.Split('?')[0].Trim('/').Split('/');
        if (method == HttpMethod.POST)
        {
            Answer(callback, parts.Length == 2 ? Post(parts[0], parts[1], fields, image) : Failure("Unsupported post request."), null);
            return;
        }
        string id = parts[0] == "me" ? UserId : parts[0];
        if (id == null || !objects.ContainsKey(id))
        {
            string problem = id == null ? "An active access token must be used." : "Object with ID '" + id + "' does not exist.";
            Answer(callback, Failure(problem), null);
        }
        else if (parts.Length == 1)
        {
            Answer(callback, objects[id], null);
        }
        else if (parts[1] == "picture")
        {
            Texture2D picture = new Texture2D(50, 50);
            byte[] stored;
            if (images.TryGetValue(id, out stored))
            {
                picture.LoadImage(stored);
            }
            Dictionary<string, object> answer = new Dictionary<string, object>();
            answer["width"] = picture.width;
            answer["height"] = picture.height;
            Answer(callback, answer, picture);
        }
        else
        {
            List<Dictionary<string, object>> data = new List<Dictionary<string, object>>();
            List<string> ids;
            if (edges.TryGetValue(id + "/" + parts[1], out ids))
            {
                foreach (string item in ids)
                {
                    data.Add(objects[item]);
                }
            }
            Dictionary<string, object> answer = new Dictionary<string, object>();
            answer["data"] = data;
            Answer(callback, answer, null);
        }
    }

    private static Dictionary<string, object> Post(string owner, string edge, Dictionary<string, string> fields, byte[] image)
    {
        string ownerId = owner == "me" ? UserId : owner;
        if (ownerId == null)
        {
            return Failure("An active access token must be used.");
        }
        string id = NewId();
        Dictionary<string, object> item = new Dictionary<string, object>();
        item["id"] = id;
        if (image != null)
        {
            Texture2D picture = new Texture2D(2, 2);
            picture.LoadImage(image);
            images[id] = image;
            item["source"] = "https://graph.facebook.com/" + id + "/picture";
            item["width"] = picture.width;
            item["height"] = picture.height;
        }
        foreach (KeyValuePair<string, string> field in fields)
        {
            if (!string.IsNullOrEmpty(field.Value))
            {
                item[field.Key] = field.Value;
            }
        }
        objects[id] = item;
        string key = ownerId + "/" + edge;
        if (!edges.ContainsKey(key))
        {
            edges[key] = new List<string>();
        }
        edges[key].Add(id);
        Dictionary<string, object> answer = new Dictionary<string, object>();
        answer["id"] = id;
        answer["post_id"] = ownerId + "_" + id;
        return answer;
    }

    private static Dictionary<string, object> Failure(string message)
    {
        Dictionary<string, object> error = new Dictionary<string, object>();
        error["message"] = message;
        Dictionary<string, object> answer = new Dictionary<string, object>();
        answer["error"] = error;
        return answer;
    }

    private static void Answer(FacebookDelegate callback, Dictionary<string, object> body, Texture2D texture)
    {
        // Each callback runs before the calling method returns, whereas the SDK delivers its
        // results asynchronously.
        string text = Json.Serialize(body);
        Host.Write("FB answer " + text);
        object error;
        body.TryGetValue("error", out error);
        if (callback != null)
        {
            callback(new FBResult(text, error == null ? null : (string)((Dictionary<string, object>)error)["message"], texture));
        }
    }

    private static string NewId()
    {
        lastId++;
        return (10000 + lastId).ToString();
    }
}
