// Stand-in for JsonFx's member rules, handed on to Newtonsoft.Json: public instance fields only, [JsonIgnore] skipped, enums by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
    /// <summary>Picks the members JsonFx reads and writes; Settings is what JsonReader and JsonWriter share.</summary>
    public class JsonFxContractResolver : DefaultContractResolver
    {
        private static readonly JsonFxContractResolver s_Shared = new JsonFxContractResolver();

        public static JsonSerializerSettings Settings(bool pretty)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                ContractResolver = s_Shared,
                Formatting = pretty ? Formatting.Indented : Formatting.None,
                MissingMemberHandling = MissingMemberHandling.Ignore,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
            };
            settings.Converters.Add(new StringEnumConverter());
            return settings;
        }

        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            List<MemberInfo> members = new List<MemberInfo>();
            // Only public fields are listed, so public properties are neither written nor read in
            // this stub, unlike JsonFx, which handles public properties too.
            foreach (FieldInfo field in objectType.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!field.IsDefined(typeof(JsonIgnoreAttribute), true))
                {
                    members.Add(field);
                }
            }
            return members;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            property.Readable = true;
            property.Writable = !((FieldInfo)member).IsInitOnly;
            return property;
        }
    }
}
