/*
 * Carries a software release's id, version, customer release notes and timestamps for JSON
 * exchange.
 */
#region Imports

using System;
using Newtonsoft.Json;

#endregion

namespace Oblania.Data.Entities {
  /// <summary>
  /// Opt-in serialization means only the members marked JsonProperty are read or written, under the
  /// snake_case names given.
  /// </summary>
  [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
  public class SoftwareRelease {
    private int id;

    private string version;

    private string releaseNotes;

    /// <summary>
    /// The timestamps stay as raw strings and are never parsed into dates here.
    /// </summary>
    private string createdAt;

    private string updatedAt;

    #region Properties

    [JsonProperty(PropertyName = "id")]
    public virtual int Id
    {
      get
      {
        return id;
      }

      set
      {
        id = value;
      }
    }

    [JsonProperty(PropertyName = "version")]
    public virtual string Version
    {
      get
      {
        return version;
      }

      set
      {
        version = value;
      }
    }

    [JsonProperty(PropertyName = "customer_release_notes")]
    public virtual string ReleaseNotes
    {
      get
      {
        return releaseNotes;
      }

      set
      {
        releaseNotes = value;
      }
    }

    /// <summary>
    /// NullValueHandling.Ignore leaves a null timestamp out of the written JSON instead of writing
    /// null.
    /// </summary>
    [JsonProperty(PropertyName = "created_at", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string CreatedAt
    {
      get
      {
        return createdAt;
      }

      set
      {
        createdAt = value;
      }
    }

    [JsonProperty(PropertyName = "updated_at", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string UpdatedAt
    {
      get
      {
        return updatedAt;
      }

      set
      {
        updatedAt = value;
      }
    }

    #endregion

    #region Constructors and Initializers

    public SoftwareRelease() {
    }

    #endregion
  }
}
