/*
 * Wraps an on/off tracking switch, sent in the JSON field "enable" as the text "on" or "off".
 */
using Newtonsoft.Json;

namespace Elrorex.EC20.REST.DTO
{
    class TrackingStateDTO
    {
        [JsonIgnore]
        public bool Enable { get { return EnableString == "on"; } set { EnableString = value ? "on" : "off"; } }

        [JsonProperty("enable")]
        public string EnableString { get; set; }
    }
}
