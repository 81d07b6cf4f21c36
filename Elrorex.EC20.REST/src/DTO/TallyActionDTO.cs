/*
 * Carries a tally command. Action and colour are written as camel-case enum names, the enable flag
 * as "on" or "off", and status as raw text.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Elrorex.EC20.REST.DTO
{
    class TallyActionDTO
    {
        [JsonIgnore]
        public bool Enable { get { return EnableString == "on"; } set {EnableString = value ? "on" : "off"; } }

        [JsonProperty("enable")]
        public string EnableString { get; set; }

        [JsonProperty("action"), JsonConverter(typeof(CamelCaseStringEnumConverter))]
        public TallyAction Action { get; set; }

        [JsonProperty("tallyOption"), JsonConverter(typeof(CamelCaseStringEnumConverter))]
        public TallyColour TallyOption { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
