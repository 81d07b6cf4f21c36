/*
 * Carries the focus mode in the JSON field "mode", written as a camel-case enum name.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Elrorex.EC20.REST.DTO
{
    class FocusModeDTO
    {
        [JsonConverter(typeof(CamelCaseStringEnumConverter)), JsonProperty("mode")]
        public FocusMode Mode { get; set; }
    }
}
