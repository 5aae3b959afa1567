// Stand-in for SharpJson's JsonDecoder: reads a JSON text into plain objects (an object becomes
// a Dictionary<string, object>, an array a List<object>, a value a string, long, double, bool or
// null), handed on to Newtonsoft.Json. The game reads the store receipt with it.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SharpJson
{
    public class JsonDecoder
    {
        public object Decode(string text)
        {
            // Strings that look like dates stay strings, as the text has them.
            using (JsonTextReader reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
                return ToPlain(JToken.ReadFrom(reader));
        }

        private static object ToPlain(JToken token)
        {
            switch (token)
            {
                case JObject obj:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JProperty property in obj.Properties())
                        dict[property.Name] = ToPlain(property.Value);
                    return dict;
                case JArray array:
                    List<object> list = new List<object>();
                    foreach (JToken item in array)
                        list.Add(ToPlain(item));
                    return list;
                case JValue value:
                    return value.Value;
            }
            return null;
        }
    }
}
