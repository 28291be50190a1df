/*
 * Fills a source's cache entries from device replies and checks device addresses against a status
 * snapshot. BuildChunksAsync takes one of two paths. For a source that is not extended, it reads
 * one info reply and makes sure there is an entry for each of the chunk ids 0 to 11. For an
 * extended source, it reads header, data and fallback replies, then syncs slot entries, names them
 * from labels and may attach an alarm. Each request goes through TaskRunner.RetryAsync with a
 * factory method of a shared closure, and a failed reply throws ProtocolException.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

internal partial class CacheLoader : IPublisherService
{
    public async Task BuildChunksAsync(CacheContext source, AlarmEntry existingAlarm, ItemGroup group)
    {
        // The closure's CreateInfo, CreateHeader, CreateData and CreateFallbackData methods are
        // passed as request factories, so Source and Owner must be set before any RetryAsync call.
        var closure = new ChunkRequestClosure();
        closure.Source = source;
        closure.Owner = this;

        var project = source.Project;
        if (!source.IsExtended)
        {
            ChunkInfo info = await TaskRunner.RetryAsync<ChunkInfo>(module[source], closure.CreateInfo, 3, 0);

            if (ResponseChecks.IsFailure(info))
                throw new ProtocolException(new DeviceErrorInfo<Device>(source, ResourceStrings.Get(17731),
                    info.Status.ToString()));

            // Flags are taken from the info type code only when none are set yet, so flags already
            // on the source are kept.
            if (source.Flags == ChunkFlags.None)
                source.Flags = source.GetFlagsFromInfo(info.TypeCode);

            // This is computed once before the loop, so entries added inside the loop do not
            // change it; a source that started empty gets a new entry for every id without
            // searching.
            bool hasChildren = source.Entries.Count() > 0;
            var chunkMatch = new ChunkIdMatchClosure();
            chunkMatch.Closure = closure;
            // The loop always runs over ids 0 to 11, however many names the reply carries; ids at
            // or past Names.Count start with an empty name.
            for (chunkMatch.ChunkId = 0; chunkMatch.ChunkId < 12; chunkMatch.ChunkId++)
            {
                string name = "";
                if (chunkMatch.ChunkId < info.Content.Names.Count)
                    name = Encoding.UTF8.GetString(info.Content.Names.Entries[chunkMatch.ChunkId]
                       .Bytes).Replace(ResourceStrings.Get(24593), string.Empty);
                // Only ids 0 to 4 get a default name, built from a resource prefix plus the
                // one-based id. For example, id 2 becomes prefix + "3", while ids 5 to 11 may stay
                // empty.
                if (chunkMatch.ChunkId < 5 && name == "")
                    name = ResourceStrings.Get(17575) + (chunkMatch.ChunkId + 1);
                CacheEntry entry = null;
                if (hasChildren)
                    entry = source.Entries.Where(chunkMatch.MatchesChunkId).FirstOrDefault();
                // New entries are marked dirty. An existing entry keeps its name unless that name
                // is null.
                if (entry == null)
                {
                    entry = new CacheEntry(name, chunkMatch.ChunkId,
                        (int)project.NextId(), source, project);
                    source.AddEntry(entry);
                    entry.MarkDirty();
                }
                else if (entry.Name == null)
                {
                    entry.Name = name;
                }
            }
        }
        else
        {
            ChunkHeader header = await TaskRunner.RetryAsync<ChunkHeader>(module[source], closure.CreateHeader, 3, 0);

            if (ResponseChecks.IsFailure(header))
                throw new ProtocolException(new DeviceErrorInfo<Device>(source, ResourceStrings.Get(17568),
                    header.Status.ToString()));

            ChunkData data = await TaskRunner.RetryAsync<ChunkData>(module[source], closure.CreateData, 3, 0);

            if (ResponseChecks.IsFailure(data))
                throw new ProtocolException(new DeviceErrorInfo<Device>(source, ResourceStrings.Get(17566),
                    data.Status.ToString()));

            ChunkData fallbackData = await TaskRunner.RetryAsync<ChunkData>(module[source], closure.CreateFallbackData, 3, 0);

            if (ResponseChecks.IsFailure(fallbackData))
                throw new ProtocolException(new DeviceErrorInfo<Device>(source, ResourceStrings.Get(17633),
                    fallbackData.Status.ToString()));

            // Unlike the other path, flags are always overwritten here from the data layout's type
            // code.
            source.Flags = source.GetFlagsFromData(data.Payload.Body.Layout.TypeCode);
            source.Revision = data.Payload.Body.Layout.Revision;

            ushort slotCount = data.Payload.Body.Layout.SlotCount;

            var slotMatch = new ShortIdMatchClosure();
            slotMatch.Closure = closure;
            // One entry per slot index from 0 to slotCount - 1. Mode and Level are copied onto
            // both new and existing entries, and entries created here are not marked dirty.
            for (slotMatch.ShortId = 0; slotMatch.ShortId < slotCount; slotMatch.ShortId++)
            {
                var entry = source.Entries.Where(slotMatch.MatchesShortId).FirstOrDefault();
                if (entry == null)
                {
                    entry = new CacheEntry("", slotMatch.ShortId,
                        (int)project.NextId(), source, project);
                    source.AddEntry(entry);
                }
                entry.Mode = data.Payload.Body
                .Layout.Slots[slotMatch.ShortId].Mode;
                entry.Level = data.Payload.Body
                .Layout.Slots[slotMatch.ShortId].Level;
            }

            // A four-button source that does not have exactly four entries gets an entry with id
            // 3, unless one matching IsDescriptorCodeThree already exists.
            if (source.Flags == ChunkFlags.FourButton &&
                source.Entries.Count() != 4)
            {
                CacheEntry entry;
                entry = source.Entries.Where(IsDescriptorCodeThree).FirstOrDefault();
                if (entry == null)
                {
                    entry = new CacheEntry("", 3,
                        (int)project.NextId(), source, project);
                    source.AddEntry(entry);
                }
            }

            var labelMatch = new ShortIdFilterClosure();
            labelMatch.Closure = closure;
            // Labels are matched to entries by their index used as the short id. Only entries with
            // a null or empty name are renamed, and only the label's Length bytes are decoded.
            for (labelMatch.ShortId = 0; labelMatch.ShortId < fallbackData.Payload.Body
                .Labels.Count; labelMatch.ShortId++)
            {
                var entry = source.Entries.Where(labelMatch.MatchesShortId).FirstOrDefault();
                if (string.IsNullOrEmpty(entry.Name))
                {
                    entry.Name = Encoding.UTF8.GetString(fallbackData.Payload.Body
                    .Labels.Items[labelMatch.ShortId].Bytes, 0, (int)fallbackData.Payload.Body
                        .Labels.Items[labelMatch.ShortId].Length);
                    // A blank label falls back to the resource prefix plus the one-based id. For
                    // example, index 0 becomes prefix + "1".
                    if (string.IsNullOrWhiteSpace(entry.Name))
                    {
                        entry.Name = ResourceStrings.Get(17575) + (labelMatch.ShortId + 1);
                    }
                    entry.MarkDirty();
                }
            }
            // Bit 0 of the header options asks for an alarm. It is attached only when the source
            // has none: the passed existingAlarm is reused, or else a hidden alarm with id 0 is
            // created and added to the group.
            uint options = header.Header.Options;
            if ((options & 1u) != 0u)
            {
                if (source.Alarm == null)
                {
                    if (existingAlarm == null)
                    {
                        string alarmName = ResourceStrings.Get(31386) + source.Name;
                        var alarm = new AlarmEntry(project, alarmName, (ushort)0);
                        alarm.Flag = ItemFlag.Hidden;
                        source.SetAlarm(alarm);
                        group.Add(alarm);
                    }
                    else
                    {
                        source.SetAlarm(existingAlarm);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gets a direct-access client for the key and leaves the snapshot comparison to
    /// CheckContextAsync.
    /// </summary>
    public async Task<bool> ExistsAsync(AddressRecord key)
    {
        var client = module.GetClient(key, AccessModes.Direct);

        return await CheckContextAsync(client, key);
    }

    public async Task<bool> CanReleaseAsync(AddressRecord key)
    {
        var client = module.GetClient(key, AccessModes.Direct);

        // Sends a status request and waits for it to complete before taking a snapshot. The result
        // says whether the status reply's address equals the snapshot's address.
        VoidReply response = client.SendStatusRequest();
        await response.Completion;
        DeviceStatusHandle reply = await BuildSnapshotAsync(client);
        if (!ResponseChecks.IsSuccess(reply))
            throw new ProtocolException(new OperationErrorInfo(ResourceStrings.Get(17600),
                response.Status.ToString()));

        return DeviceProtocolHelpers.AddressesMatch(response.Address, reply.Address);
    }

    private static async Task<bool> CheckContextAsync(DeviceClient client, AddressRecord key)
    {
        // A failed snapshot throws. Otherwise the key is converted to a device address and
        // compared with the address in the reply.
        DeviceStatusHandle reply = await BuildSnapshotAsync(client);
        if (ResponseChecks.IsFailure(reply))
            throw new ProtocolException(new OperationErrorInfo(ResourceStrings.Get(17442),
                reply.Status.ToString()));

        DeviceAddress2 snapshot = DeviceProtocolHelpers.ToDeviceAddress(key);
        return DeviceProtocolHelpers.AddressesMatch(snapshot, reply.Address);
    }

    /// <summary>
    /// Matches assemblies whose full name starts with NamePrefix, so NamePrefix must be set before
    /// MatchesPrefix is used as a predicate.
    /// </summary>
    private sealed class AssemblyCheckClosure
    {
        public string NamePrefix;

        public bool MatchesPrefix(Assembly assembly)
        {
            return assembly.FullName.StartsWith(NamePrefix);
        }
    }
}
