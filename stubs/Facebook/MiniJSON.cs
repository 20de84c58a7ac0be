// Stand-in for Facebook's MiniJSON (Facebook.MiniJSON.Json), which the game uses to read its JSON:
// it hands on to System.Text.Json, giving objects as Dictionary<string, object>, arrays as
// List<object>, whole numbers as long and other numbers as double.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            using (var document = JsonDocument.Parse(json))
            {
                return Convert(document.RootElement);
            }
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
                case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
