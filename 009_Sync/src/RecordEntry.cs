/*
 * Describes one record entry that serializes to JSON, with an id, optional info, a label and
 * created and updated times.
 */
using System;
using Newtonsoft.Json;

public class RecordEntry {

    /// <summary>
    /// Guid is a value type and can never be null, so this setting never drops Id; an unset Id is
    /// written as Guid.Empty.
    /// </summary>
    [JsonProperty("Id", NullValueHandling = NullValueHandling.Ignore)]
    public Guid Id { get; set; }
    /// <summary>
    /// ItemInfo is left out of the JSON when it is null.
    /// </summary>
    [JsonProperty("ItemInfo", NullValueHandling = NullValueHandling.Ignore)]
    public string ItemInfo { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }
    public string Label { get; set; }

    public RecordEntry() { }
    public RecordEntry(Guid id, string itemInfo, DateTime createdAt, DateTime updatedAt, string label) {
        Id = id;
        ItemInfo = itemInfo;
        CreatedAt = createdAt;
        UpdatedAt = updatedAt;
        Label = label;
    }
}
