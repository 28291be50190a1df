/*
 * Stores DeviceEntry objects by address and registers each entry under every segment its key
 * lists, so one entry can sit under several addresses. When an address is already taken,
 * comparisons of the dtccojyyrh values decide whether to fail, replace the holder or keep it. A
 * lookup by a missing segment throws kltrackrcd.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// this container houses device entries keyed by address value.
/// </summary>
internal class DeviceBucket
{
    private Dictionary<AddressKey, DeviceEntry> entries;

    public DeviceBucket()
    {
        entries = new Dictionary<AddressKey, DeviceEntry>();
    }

    public void AddEntry(DeviceEntry entry, EventLog eventLog)
    {
        // Only the first dtccojyyrf segments are used, and a count of zero adds nothing.
        IEnumerable<RangeSegment> segments = entry.Key.dtccojyyrg.Take((int)entry.Key.dtccojyyrf);

        foreach (var segment in segments)
        {
            var key = new AddressKey(segment);

            if (entries.ContainsKey(key))
            {
                var existing = entries[key];

                // If either comparison holds, the entry conflicts: it is logged when a log is
                // given and then thrown, and segments this call already added stay in place.
                if (entry.Key.dtccojyyrh.wxwowevshy(existing.Key.dtccojyyrh) ||
                    entry.Key.dtccojyyrh.wxwowevshz(existing.Key.dtccojyyrh))
                {
                    if (eventLog != null)
                    {
                        eventLog.ywstjsipwr(EventCatalog.EventTypes.ERROR_WARNING, $"{key.Address.iovbxtrqmd}{ResourceStrings.lglrrmolmv(29117)}{key.Address.iovbxtrqme}{ResourceStrings.lglrrmolmv(29115)}");
                    }
                    throw new Exception(ResourceStrings.lglrrmolmv(29157));
                }

                // Otherwise the existing holder stays and the new entry is skipped for this
                // address.
                if (existing.Key.dtccojyyrh.wxwowevsib(entry.Key.dtccojyyrh))
                {
                    entries.Remove(key);
                    entries.Add(key, entry);
                }
            }
            else
            {
                entries.Add(key, entry);
            }
        }
    }

    public DeviceEntry GetEntry(RangeSegment segment)
    {
        var key = new AddressKey(segment);

        if (!entries.ContainsKey(key))
        {
            throw new kltrackrcd(new fsexorpefk(ResourceStrings.lglrrmolmv(29146) + segment.iovbxtrqmd + ResourceStrings.lglrrmolmv(28983) + segment.iovbxtrqme));
        }

        return entries[key];
    }

    public ISet<NodeRef> GetDevices()
    {
        // A device reached through several addresses appears once in the set.
        return new HashSet<NodeRef>(entries.Values.Select(entry => entry.Device));
    }

    public ISet<DeviceEntry> GetEntries()
    {
        return new HashSet<DeviceEntry>(entries.Values.Select(entry => entry));
    }
}
