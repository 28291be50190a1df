/*
 * Reads and writes a small JSON settings record, a target endpoint plus a list of device strings,
 * using Json.NET.
 */
using Oblania.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using System.IO;

public class ConfigFile
{
    private Endpoint target;
    /// <summary>
    /// StringEnumConverter writes the endpoint as its member name rather than its number.
    /// </summary>
    [JsonProperty("endpoint")]
    [JsonConverter(typeof(StringEnumConverter))]
    public Endpoint Target
    {
        get
        {
            return target;
        }
        set
        {
            target = value;
        }
    }

    // Notes: This will contain the model, serial number, generation, and name of the device
    private List<string> deviceSerials;

    [JsonProperty("deviceSerials")]
    public List<string> DeviceSerials
    {
        get
        {
            return deviceSerials;
        }
        set
        {
            deviceSerials = value;
        }
    }

    /// <summary>
    /// Returns null, not an empty instance, when the file is missing or only whitespace; malformed
    /// JSON is not caught, so the deserializer's exception reaches the caller.
    /// </summary>
    public static ConfigFile Load(string path)
    {
        ConfigFile result = null;

        if (File.Exists(path))
        {
            // Attempt to read and parse the config file
            string config = File.ReadAllText(path);

            if (!string.IsNullOrWhiteSpace(config))
            {
                result = Newtonsoft.Json.JsonConvert.DeserializeObject<ConfigFile>(config);
            }
        }

        return result;
    }

    /// <summary>
    /// The file is created or truncated before serialization runs.
    /// </summary>
    public void Save(string path)
    {
        using (StreamWriter sw = new StreamWriter(path))
        {
            sw.Write(Newtonsoft.Json.JsonConvert.SerializeObject(this));
        }
    }
}
