/*
 * Parses JSON text into a T through the SimpleJson library.
 */
namespace SDK.Scripts.Utils
{
    public static class Json
    {
        public static T Deserialize<T>(string json)
        {
            return SimpleJson.SimpleJson.DeserializeObject<T>(json);
        }
    }
}
