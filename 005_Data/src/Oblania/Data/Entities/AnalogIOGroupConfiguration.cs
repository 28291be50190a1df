/*
 * Holds the low and high trim values for one group, keyed by that group's Id, with snake_case JSON
 * names. Equals compares the id and both trims, while the hash uses only the id, so objects that
 * compare equal always hash alike.
 */
using Newtonsoft.Json;
using System;

namespace Oblania.Data.Entities
{
    public class AnalogIOGroupConfiguration
    {
        [JsonProperty("group_id")]
        public Guid GroupId { get; set; }
        [JsonProperty("low_trim")]
        public int LowTrim { get; set; }
        [JsonProperty("high_trim")]
        public int HighTrim { get; set; }
        public AnalogIOGroupConfiguration(Group g)
        {
            GroupId = g.Id;
        }

        public AnalogIOGroupConfiguration()
        {

        }

        public override int GetHashCode()
        {
            return GroupId.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if(!(obj is AnalogIOGroupConfiguration)) return false;
            var c = obj as AnalogIOGroupConfiguration;
            return c.GroupId == GroupId && c.LowTrim == LowTrim && c.HighTrim == HighTrim;
        }
    }

}
