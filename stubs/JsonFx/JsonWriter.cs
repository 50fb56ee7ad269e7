// Stand-in for JsonFx's JsonWriter: writes objects as JSON text into a StringBuilder (through Newtonsoft.Json).
using System.Text;
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonWriter
    {
        private StringBuilder m_Output;

        /// <summary>Indented output when true; one line when false (the default).</summary>
        public bool PrettyPrint { get; set; }

        public JsonWriter(StringBuilder output)
        {
            m_Output = output;
        }

        public void Write(object value)
        {
            m_Output.Append(JsonConvert.SerializeObject(value, JsonFxContractResolver.Settings(PrettyPrint)));
        }

        public static string Serialize(object value)
        {
            StringBuilder sb = new StringBuilder();
            new JsonWriter(sb).Write(value);
            return sb.ToString();
        }
    }
}
