/*
 * Holds a focus command for JSON. The action and control type are written as camel-case enum
 * names, and the speed is written as a string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Elrorex.EC20.REST.DTO
{
    class FocusActionDTO
    {
        [JsonProperty("action"), JsonConverter(typeof(CamelCaseStringEnumConverter))]
        public FocusDirection Action { get; set; }

        /// <summary>
        /// This property has no JsonProperty attribute, so the serializer's naming settings decide
        /// its JSON key.
        /// </summary>
        public string Speed { get; set; }
        
        [JsonProperty("type"), JsonConverter(typeof(CamelCaseStringEnumConverter))]
        public ControlType Type { get; set; }
    }
}
