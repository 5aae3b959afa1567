// Stand-in for Mad's MadUtil: the JSON helpers the game uses to build server requests and to
// read server answers, handed on to Newtonsoft.Json. The two names say the opposite of what
// each does (jsonStrToJsonObj writes a string, jsonObjToJsonStr reads one); the game calls
// them by these names, so they stay.
using Newtonsoft.Json;

namespace Mad
{
    public class MadUtil
    {
        private static MadUtil _instance;

        // Strings that look like dates stay strings, so Base64 save data and payloads come back
        // exactly as they were sent.
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None
        };

        public static MadUtil instance
        {
            get
            {
                if (_instance == null)
                    _instance = new MadUtil();
                return _instance;
            }
        }

        // Writes an object (the game passes dictionaries, whose values may be arrays or its own
        // classes) as a JSON string.
        public string jsonStrToJsonObj(object obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }

        // Reads a JSON string into the given class by its public field names.
        public T jsonObjToJsonStr<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }
    }
}
