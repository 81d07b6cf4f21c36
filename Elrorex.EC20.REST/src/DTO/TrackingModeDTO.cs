/*
 * Carries the tracking mode in the JSON field "mode", written as a camel-case enum name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Elrorex.EC20.REST.DTO
{
    class TrackingModeDTO
    {
        [JsonProperty("mode"),JsonConverter(typeof(CamelCaseStringEnumConverter))]
        public TrackingMode Mode { get; set; }
    }
}
