/*
 * Carries the number of a preset to recall and its speed, both written as plain JSON integers.
 */
using Newtonsoft.Json;

namespace Elrorex.EC20.REST.DTO
{
    class RecallPresetDTO
    {
        [JsonProperty("presetNumber")]
        public int PresetNumber { get; set; }

        [JsonProperty("presetSpeed")]
        public int PresetSpeed { get; set; }
    }
}
