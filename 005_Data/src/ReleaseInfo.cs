/*
 * Maps a release record to and from JSON. With opt-in serialization, only the properties marked
 * with JsonProperty are read or written. The creation and update times are kept as plain strings,
 * not parsed dates.
 */
using System;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class ReleaseInfo
{
    private int id;
    private string version;
    private string customerReleaseNotes;
    private string createdAt;
    private string updatedAt;

    #region Data Attributes

    [JsonProperty("id")]
    public virtual int Id { get { return id; } set { id = value; } }

    [JsonProperty("version")]
    public virtual string Version { get { return version; } set { version = value; } }

    [JsonProperty("customer_release_notes")]
    public virtual string CustomerReleaseNotes { get { return customerReleaseNotes; } set { customerReleaseNotes = value; } }

    /// <summary>
    /// With NullValueHandling.Ignore, a null CreatedAt is left out when writing, and a JSON null is
    /// not assigned when reading.
    /// </summary>
    [JsonProperty("created_at", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string CreatedAt { get { return createdAt; } set { createdAt = value; } }

    [JsonProperty("updated_at", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string UpdatedAt { get { return updatedAt; } set { updatedAt = value; } }

    #endregion
}
