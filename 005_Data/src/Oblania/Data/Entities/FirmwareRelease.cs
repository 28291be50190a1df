using System.IO;
using Newtonsoft.Json;

namespace Oblania.Data.Entities
{
    /// <summary>
    /// Represents firmware available to be published to hardware
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class FirmwareRelease : UpdatableItem, ISyncable
    {
        /// <summary>
        /// Firmware title as reported by the device
        /// </summary>
        [JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// Firmware file path as reported by the device and used in publishing
        /// </summary>
        [JsonProperty("firmware_path")]
        public virtual FirmwareInfo FirmwareInfo { get; set; }

        /// <summary>
        /// Not serialized, because the class is OptIn and this has no JsonProperty. Returns an
        /// empty string rather than null when FirmwareInfo is missing.
        /// </summary>
        public string FirmwarePath { get
        {
            if (this.FirmwareInfo == null)
            {
                return "";
            }
            return this.FirmwareInfo.Url;
        } }

        /// <summary>
        /// The Id prefix keeps file names from different releases apart. For example, with a Url
        /// ending "/fw.bin", the result is the Id followed directly by "fw.bin", with no separator.
        /// </summary>
        public string FirmwareFileName { get
        {
            if (this.FirmwareInfo == null)
            {
                return "";
            }
            return this.Id + Path.GetFileName(this.FirmwarePath);
        } }
        
        [JsonProperty("min_sw_version", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string MinSwVersionRequired { get; set; }        

        [JsonProperty("customer_release_notes", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string CustomerReleaseNotes
        {
            get;set;
        }

        /// <summary>
        /// JsonIgnore, together with OptIn, keeps this local-only flag out of synced JSON.
        /// </summary>
        [JsonIgnore]
        public bool IsTestImg = false;
    }

    public class FirmwareInfo
    {
        [JsonProperty("url")]
        public string Url { get; set; }
    }
}
