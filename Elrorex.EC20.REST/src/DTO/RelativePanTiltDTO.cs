/*
 * Describes a relative pan or tilt move. The action is written as a camel-case enum name and each
 * axis speed as a string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Elrorex.EC20.REST.DTO
{
    class RelativePanTiltDTO
    {
        [JsonProperty("action"), JsonConverter(typeof(CamelCaseStringEnumConverter))]
        public PanTiltAction Action { get; set; }

        /// <summary>
        /// When null, this key is left out of the JSON instead of being sent as null. The same
        /// applies to tilt_speed.
        /// </summary>
        [JsonProperty("pan_speed", NullValueHandling = NullValueHandling.Ignore)]
        public string PanSpeed { get; set; }

        [JsonProperty("tilt_speed", NullValueHandling = NullValueHandling.Ignore)]
        public string TiltSpeed { get; set; }
    }
}
