// Stand-in for the Facebook SDK (not its code). Sign-in is not rebuilt: the user is never logged
// in, so every Graph API call answers with an error. MiniJSON's parser hands on to Newtonsoft.Json.
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Facebook
{
    public enum HttpMethod { GET, POST, DELETE }

    public delegate void FacebookDelegate(FBResult result);

    namespace MiniJSON
    {
        public static class Json
        {
            /// <summary>Objects as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;, numbers as long or double; null for text that isn't JSON.</summary>
            public static object Deserialize(string json)
            {
                try
                {
                    return json == null ? null : Plain(JToken.Parse(json));
                }
                catch (JsonReaderException)
                {
                    return null;
                }
            }

            static object Plain(JToken token)
            {
                switch (token.Type)
                {
                    case JTokenType.Object: return ((JObject)token).Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
                    case JTokenType.Array: return token.Select(Plain).ToList();
                    case JTokenType.Null: return null;
                    default: return ((JValue)token).Value;
                }
            }
        }
    }
}

public class FBResult
{
    public string Error { get; private set; }
    public string Text { get; private set; }

    internal FBResult(string error, string text)
    {
        Error = error;
        Text = text;
    }
}

public static class FB
{
    public static bool IsLoggedIn { get { return false; } }

    public static void Login(string scope, Facebook.FacebookDelegate callback)
    {
        if (callback != null)
            callback(new FBResult("Login failed: no Facebook sign-in on this host", null));
    }

    public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback)
    {
        if (callback != null)
            callback(new FBResult("User is not logged in", null));
    }
}
