/*
 * Data contracts for the controller's JSON. Each DataMember Name sets the JSON key, so a C#
 * property can be renamed without breaking the format, but changing a Name does break it. A
 * configuration holds pallets, each bound to one GPIO number.
 */
using System.Runtime.Serialization;

namespace Oblania.FirmwareUtils
{
    [DataContract]
    public class ControllerConfiguration
    {
        [DataMember(Name = "description")]
        public string Description { get; set; }

        [DataMember(Name = "rackID")]
        public string RackID { get; set; }

        [DataMember(Name = "pallets")]
        public PalletData[] Pallets { get; set; }

        [DataMember(Name = "apikey")]
        public string APIKey { get; set; }
    }

    [DataContract]
    public class PalletData
    {
        [DataMember(Name = "palletID")]
        public string PalletID { get; set; }

        [DataMember(Name = "gpio")]
        public int GPIO { get; set; }

        [DataMember(Name = "inverted")]
        public int Inverted { get; set; }
    }

    [DataContract]
    class StateData
    {
        /// <summary>
        /// Zero means off and any other value means on to the code that reads it.
        /// </summary>
        [DataMember(Name = "state")]
        public int State { get; set; }
    }
}
