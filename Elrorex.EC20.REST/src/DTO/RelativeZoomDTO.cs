/*
 * Describes a relative zoom command: a camel-case enum action and control type, plus an optional
 * speed string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Elrorex.EC20.REST.DTO
{
    class RelativeZoomDTO
    {
        [JsonProperty("action"), JsonConverter(typeof(CamelCaseStringEnumConverter))]
        public ZoomAction Action { get; set; }

        /// <summary>
        /// Left out of the JSON when null, whereas the non-nullable type enum is always written.
        /// </summary>
        [JsonProperty("speed", NullValueHandling = NullValueHandling.Ignore)]
        public string Speed { get; set; }

        [JsonProperty("type"), JsonConverter(typeof(CamelCaseStringEnumConverter))]
        public ControlType Type { get; set; }
    }
}
