/*
 * Maps a boolean power state onto the JSON "action" string, where true means "on" and false means
 * "off".
 */
using Newtonsoft.Json;

namespace Elrorex.EC20.REST.DTO
{
    class StandbyStatusDTO
    {
        [JsonIgnore]
        public bool PowerStatus { get { return Action == "on"; } set { if(value) { Action = "on"; } else { Action = "off"; } } }

        [JsonProperty("action")]
        public string Action { get; set; }
    }
}
