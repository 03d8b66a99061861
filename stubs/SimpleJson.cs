// Stand-in for the SimpleJson library (not its code): JsonObject, JsonArray and the static
// SimpleJson class, handing the reading and writing on to Newtonsoft.Json. Objects read back as
// JsonObject, arrays as JsonArray, whole numbers as long and others as double.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJson
{
    public class JsonObject : Dictionary<string, object> { }

    public class JsonArray : List<object> { }

    public static class SimpleJson
    {
        public static string SerializeObject(object json) { return JsonConvert.SerializeObject(json); }

        public static object DeserializeObject(string json)
        {
            if (string.IsNullOrEmpty(json)) return null;
            return Convert(JToken.Parse(json));
        }

        public static T DeserializeObject<T>(string json) { return JsonConvert.DeserializeObject<T>(json); }

        static object Convert(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var o = new JsonObject();
                    foreach (var p in ((JObject)token).Properties()) o[p.Name] = Convert(p.Value);
                    return o;
                case JTokenType.Array:
                    var a = new JsonArray();
                    foreach (var item in token) a.Add(Convert(item));
                    return a;
                case JTokenType.Integer: return (long)token;
                case JTokenType.Float: return (double)token;
                case JTokenType.Null: return null;
                default: return ((JValue)token).Value;
            }
        }
    }
}
