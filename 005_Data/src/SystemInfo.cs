/*
 * Carries descriptive strings about a host machine (IP address, operating system, architecture,
 * service pack, processor, resolution and manufacturer) for JSON exchange. Each property reads and
 * writes its backing field unchanged, with no validation or defaults.
 */
using Newtonsoft.Json;

/// <summary>
/// Only the properties marked JsonProperty are serialized, under the names given there.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class SystemInfo
{
    /// <summary>
    /// Fields start null, and Json.NET writes an unset property as a JSON null under default
    /// settings.
    /// </summary>
    private string ipAddress;
    private string operatingSystem;
    private string architecture;
    private string servicePack;
    private string processor;
    private string resolution;
    private string manufacturer;

    [JsonProperty("ip_address")]
    public string IpAddress
    {
        get { return ipAddress; }
        set { ipAddress = value; }
    }

    /// <summary>
    /// Written under the short key os rather than the property name.
    /// </summary>
    [JsonProperty("os")]
    public string OperatingSystem
    {
        get { return operatingSystem; }
        set { operatingSystem = value; }
    }

    [JsonProperty("architecture")]
    public string Architecture
    {
        get { return architecture; }
        set { architecture = value; }
    }

    [JsonProperty("service_pack")]
    public string ServicePack
    {
        get { return servicePack; }
        set { servicePack = value; }
    }

    [JsonProperty("processor")]
    public string Processor
    {
        get { return processor; }
        set { processor = value; }
    }

    [JsonProperty("resolution")]
    public string Resolution
    {
        get { return resolution; }
        set { resolution = value; }
    }

    [JsonProperty("manufacturer")]
    public string Manufacturer
    {
        get { return manufacturer; }
        set { manufacturer = value; }
    }
}
