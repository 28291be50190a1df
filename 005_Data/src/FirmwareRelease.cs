using Newtonsoft.Json;

/// <summary>
/// Fields-only serialization means the JsonProperty names on the properties below are not applied; output uses
/// the names set on the private fields, plus the public IsFlagged field despite JsonIgnore being its only guard.
/// </summary>
[JsonObject(MemberSerialization.Fields)]
public class FirmwareRelease : Entity, IEntity
{
    [JsonIgnore]
    public bool IsFlagged;

    [JsonProperty("title")]
    private string title;
    [JsonProperty("firmware_path")]
    private DownloadLink firmwarePath;
    [JsonProperty("min_sw_version", NullValueHandling = NullValueHandling.Ignore)]
    private string minSwVersion;
    [JsonProperty("customer_release_notes", NullValueHandling = NullValueHandling.Ignore)]
    private string customerReleaseNotes;

    [JsonProperty(PropertyName = "title")]
    public string Title
    {
        get { return title; }
        set { title = value; }
    }

    [JsonProperty("firmware_path")]
    public virtual DownloadLink FirmwarePath
    {
        get { return firmwarePath; }
        set { firmwarePath = value; }
    }

    [JsonProperty("min_sw_version", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string MinSwVersion
    {
        get { return minSwVersion; }
        set { minSwVersion = value; }
    }

    // Computed property: DownloadUrl
    // Returns "" if FirmwarePath is null, else FirmwarePath.Url (URL)
    public string DownloadUrl
    {
        get
        {
            if (FirmwarePath == null)
            {
                return "";
            }
            return FirmwarePath.Url;
        }
    }

    // Computed property: LocalPath
    // Returns "" if FirmwarePath is null, else Id + Path.GetFileName(DownloadUrl)
    public string LocalPath
    {
        get
        {
            if (FirmwarePath == null)
            {
                return "";
            }
            // Prefixing with Id keeps files from different releases with the same file name apart,
            // e.g. Id "42" and URL ending "fw.bin" gives "42fw.bin".
            return Id + System.IO.Path.GetFileName(DownloadUrl);
        }
    }

    [JsonProperty("customer_release_notes", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string CustomerReleaseNotes
    {
        get { return customerReleaseNotes; }
        set { customerReleaseNotes = value; }
    }
}
