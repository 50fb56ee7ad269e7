// Stand-in for JsonFx's JsonIgnoreAttribute: a field or property marked with it is neither written nor read.
using System;

namespace JsonFx.Json
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class JsonIgnoreAttribute : Attribute
    {
    }
}
