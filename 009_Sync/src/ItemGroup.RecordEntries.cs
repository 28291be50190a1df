/*
 * Holds a named group of record entries, with its kind and sync status, in a shape meant for JSON
 * serialization.
 */
using System.Collections.Generic;
using Oblania.Data.Services;
using Newtonsoft.Json;

public class ItemGroup {

    public GroupKind Kind { get; set; }
    public string Name { get; set; }
    public SyncStatus Status { get; set; }

    /// <summary>
    /// ItemInfo is left out of the JSON when it is null.
    /// </summary>
    [JsonProperty("ItemInfo", NullValueHandling = NullValueHandling.Ignore)]
    public string ItemInfo { get; set; }
    public List<RecordEntry> Items { get; set; }

    /// <summary>
    /// Items starts as an empty list, so new groups can add entries without a null check.
    /// </summary>
    public ItemGroup() {
        Items = new List<RecordEntry>();
    }

}
