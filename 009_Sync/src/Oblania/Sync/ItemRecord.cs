/*
 * A single synced item with an id, info text, timestamps and notes, serialized by Newtonsoft.
 */
using Newtonsoft.Json;
using System;

namespace Oblania.Sync;

public class ItemRecord
{
  #region Properties
  [JsonProperty("Id", NullValueHandling = NullValueHandling.Ignore)]
    public Guid Id { get; set; }

  /// <summary>
  /// A null ItemInfo is left out of the JSON rather than written as null.
  /// </summary>
  [JsonProperty("ItemInfo", NullValueHandling = NullValueHandling.Ignore)]
    public string ItemInfo { get; set; }

    public DateTime CreatedAt { get; set; }

    public DateTime UpdatedAt { get; set; }

    public string Notes { get; set; }
  #endregion

  #region Constructors
  /// <summary>
  /// Newtonsoft uses this constructor when deserializing and then fills each property through its
  /// setter.
  /// </summary>
  public ItemRecord() { }

  public ItemRecord(Guid id, string itemInfo, DateTime createdAt, DateTime updatedAt, string notes)
  {
      Id = id;
      ItemInfo = itemInfo;
      CreatedAt = createdAt;
      UpdatedAt = updatedAt;
      Notes = notes;
  }

  #endregion
}
