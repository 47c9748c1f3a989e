// Stands in for Facebook's Unity SDK and Facebook's servers, which are not rebuilt: a plain
// in-process stand-in. Facebook's data is FB.Graph, from a path ("/me", "/me/friends", ...) to the
// JSON that Facebook answers there; its caller fills it. Every call but Init and Login needs a
// logged-in user, as Facebook does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Facebook
{
    public delegate void FacebookDelegate(FBResult result);

    public enum HttpMethod { GET, POST }

    public class FBResult
    {
        internal FBResult(string text, string error)
        {
            Text = text;
            Error = error;
        }

        public string Text { get; private set; }
        public string Error { get; private set; }
    }

    public static class FB
    {
        static int _lastId = 1000;
        static readonly FBResult NotLoggedIn = new FBResult(null, "An active access token is required");

        public static Dictionary<string, string> Graph = new Dictionary<string, string>();

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken != null; } }
        public static string UserId { get; private set; }
        public static string AccessToken { get; private set; }

        /// <summary>
        /// This stub calls onInitComplete at once and never calls onHideUnity, which the SDK uses
        /// to tell the game when its own UI covers Unity.
        /// </summary>
        public static void Init(Action onInitComplete, Action<bool> onHideUnity)
        {
            IsInitialized = true;
            onInitComplete();
        }

        /// <summary>Logs in the user at "/me"; the scope is not checked.</summary>
        public static void Login(string scope, FacebookDelegate callback)
        {
            if (!Graph.ContainsKey("/me"))
            {
                callback(new FBResult(null, "There is no user to log in"));
                return;
            }
            UserId = JsonNode.Parse(Graph["/me"])["id"].ToString();
            AccessToken = Guid.NewGuid().ToString("N");
            callback(Answer(new { user_id = UserId, access_token = AccessToken }));
        }

        public static void Logout()
        {
            UserId = null;
            AccessToken = null;
        }

        /// <summary>A GET answers the JSON at the query's path; a POST stores its form data there.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
        {
            string path = query.Split('?')[0], json;
            if (!IsLoggedIn)
                callback(NotLoggedIn);
            else if (method == HttpMethod.POST)
            {
                Graph[path] = JsonSerializer.Serialize(formData);
                callback(Answer(new { success = true }));
            }
            else if (Graph.TryGetValue(path, out json))
                callback(new FBResult(json, null));
            else
                callback(new FBResult(null, "Unknown path " + path));
        }

        /// <summary>Stores the post at "/{toId or me}/feed" and answers its id.</summary>
        public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "",
            string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "",
            Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
        {
            if (!IsLoggedIn)
            {
                callback(NotLoggedIn);
                return;
            }
            // This stub stores the post with no dialog, while the SDK's Feed opens a feed dialog
            // for the user to confirm.
            var id = NewId();
            Graph["/" + (string.IsNullOrEmpty(toId) ? "me" : toId) + "/feed"] = JsonSerializer.Serialize(new { id, link, linkName, linkCaption,
                linkDescription, picture, mediaSource, actionName, actionLink, reference, properties });
            callback(Answer(new { id }));
        }

        /// <summary>With no recipients the dialog is closed: cancelled.</summary>
        public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null,
            int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
        {
            if (!IsLoggedIn)
                callback(NotLoggedIn);
            else if (to == null || to.Length == 0)
                callback(Answer(new { cancelled = true }));
            else
                callback(Answer(new { request = NewId(), to }));
        }

        /// <summary>
        /// Facebook's video host, which WWW hands its requests on to: "/me/videos" stores an upload
        /// at "/{id}", "/{id}/tags" adds tag_uid to a stored video.
        /// </summary>
        internal static string VideoHost(Uri uri, WWWForm form)
        {
            var query = uri.Query.TrimStart('?').Split('&').Select(pair => pair.Split('='))
                .ToDictionary(pair => pair[0], pair => Uri.UnescapeDataString(pair.Length > 1 ? pair[1] : ""));
            var path = uri.AbsolutePath.Trim('/').Split('/');
            string token, json;

            if (!IsLoggedIn || !query.TryGetValue("access_token", out token) || token != AccessToken)
                return Error("Invalid OAuth access token");
            if (path[1] == "videos")
            {
                var id = NewId();
                var file = form.files["file"];
                Graph["/" + id] = JsonSerializer.Serialize(new { id, title = query["title"], description = query["description"],
                    file_name = file.Item1, file_size = file.Item2.Length, tags = new string[0] });
                return JsonSerializer.Serialize(new { id });
            }
            if (!Graph.TryGetValue("/" + path[0], out json))
                return Error("Unknown video " + path[0]);
            var video = JsonNode.Parse(json);
            video["tags"].AsArray().Add(query["tag_uid"]);
            Graph["/" + path[0]] = video.ToJsonString();
            return JsonSerializer.Serialize(new { success = true });
        }

        static string NewId() { return (++_lastId).ToString(); }
        static FBResult Answer(object answer) { return new FBResult(JsonSerializer.Serialize(answer), null); }
        static string Error(string message) { return JsonSerializer.Serialize(new { error = new { message } }); }
    }
}

namespace Facebook.MiniJSON
{
    public static class Json
    {
        /// <summary>Objects come as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;; bad JSON as null.</summary>
        public static object Deserialize(string json)
        {
            try
            {
                using (var document = JsonDocument.Parse(json))
                    return Convert(document.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object Convert(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object: return element.EnumerateObject().ToDictionary(property => property.Name, property => Convert(property.Value));
                case JsonValueKind.Array: return element.EnumerateArray().Select(Convert).ToList();
                case JsonValueKind.String: return element.GetString();
                case JsonValueKind.Number: return element.TryGetInt64(out var number) ? (object)number : element.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
