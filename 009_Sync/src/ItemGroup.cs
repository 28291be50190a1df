/*
 * A named group of item records with a stage and a status, shaped for Newtonsoft JSON
 * serialization.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class ItemGroup
{
    public ItemGroup ()
    {
        // Starts empty so callers can add records without a null check.
        Items = new List<Oblania.Sync.ItemRecord> ();
    }

    public SyncStage Header { get; set; }

    public string Name { get; set; }

    public ItemStatus Status { get; set; }

    [JsonProperty("ItemInfo", NullValueHandling = NullValueHandling.Ignore)]
    public string ItemInfo { get; set; }

    public List<Oblania.Sync.ItemRecord> Items { get; set; }
}
