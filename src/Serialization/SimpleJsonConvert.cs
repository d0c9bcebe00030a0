/*
 * Passes generic deserialization through to Json.NET.
 */
namespace Valbeto.Evolution.Serialization
{
    public static class SimpleJsonConvert
    {
        public static T DeserializeObject<T>(string json)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
        }
    }
}
