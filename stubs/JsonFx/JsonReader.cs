// Stand-in for JsonFx's JsonReader: reads JSON text into typed objects (through Newtonsoft.Json).
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        public static T Deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value, JsonFxContractResolver.Settings(false));
        }
    }
}
