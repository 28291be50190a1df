/*
 * Holds a test-run configuration, namely an endpoint written as its enum name and a list of device
 * serials, and reads and writes it as a JSON file with Newtonsoft.Json.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Oblania.Data.Entities
{
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public class SpecflowCfg
    {
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("endpoint")]
        public Endpoint Endpoint { get; set; }

        [JsonProperty("deviceSerials")]
        public List<string> DeviceSerials { get; set; }

        /// <summary>
        /// Returns null when the file is missing or contains only whitespace, so callers must check
        /// the result. Malformed JSON throws from the deserializer.
        /// </summary>
        public static SpecflowCfg Load(string filename)
        {
            SpecflowCfg val = null;
            if (File.Exists(filename))
            {
                string text = File.ReadAllText(filename);
                if (!string.IsNullOrWhiteSpace(text))
                {
                    val = JsonConvert.DeserializeObject<SpecflowCfg>(text);
                }
            }
            return val;
        }

        /// <summary>
        /// Overwrites any existing file at destFilename. The using block disposes the writer, so
        /// the text is flushed before the method returns.
        /// </summary>
        public void Save(string destFilename)
        {
            using (var output = new StreamWriter(destFilename))
            {
                output.Write(JsonConvert.SerializeObject(this));
            }
        }
    }
}
