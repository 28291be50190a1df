/*
 * Registers a project's item groups, change targets, key code sets and child devices as entries in
 * a single session, and collects the entity id of each entry it creates. ResolveAsync works in
 * stages that share one KeyScope and its session. It adds item groups first, then targets that are
 * not already covered. Code sets and matching child devices are added only when the key's project
 * has version strings set. The other methods store owner details on a record, read a count from
 * the device, and send a delete, each through the device's config entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

public partial class AsyncGuidResolver : IStateTracker
{
    public async Task<ISet<Guid>> ResolveAsync(Project context, DeviceItem key)
    {
        KeyScope deviceContext = new KeyScope();
        deviceContext.key = key;
        // The session is taken once from FirstRuleItem and reused for every Add call below, so all
        // entries and contexts go to that same session.
        deviceContext.session = FirstRuleItem(deviceContext.key);
        HashSet<Guid> matchedIds = new HashSet<Guid>();

        // Only groups that pass AllEntriesDifferFrom are added, and each returned entry is then
        // filled with its source id, codes and optional channel data.
        foreach (ItemGroup currentService in context.Items.Where(deviceContext.AllEntriesDifferFrom))
        {
            CacheEntry2 currentItem = await deviceContext.session.AddEntryAsync(currentService.Name, currentService.Code, null, CancellationToken.None);
            currentItem.SourceId = currentService.Id;
            currentItem.Codes = currentService.Entries.Select(GetCode).ToArray();
            currentItem.HasChannel = false;

            Channel group = currentService.Channel;
            if (group != null && group.Link != null && group.Link.Group != null)
            {
                int channelCode = group.Link.Group.Code;
                // The channel number is treated as one-based and stored as a zero-based offset;
                // for example, Number 3 gives ChannelOffset 2.
                uint channelOffset = group.Number - 1u;
                currentItem.HasChannel = true;
                currentItem.ChannelCode = channelCode;
                currentItem.ChannelOffset = (int)channelOffset;
            }

            matchedIds.Add(currentItem.EntityId);
        }

        // Holds the target codes already added in this call, so two targets that share a code
        // produce only one entry.
        HashSet<ushort> codes = new HashSet<ushort>();

        foreach (ChangeTarget target in context.Targets.Where(HasNonZeroCode))
        {
            TargetMatcher characteristicContext = new TargetMatcher();
            characteristicContext.scope = deviceContext;
            characteristicContext.target = target;

            // A target is skipped when an existing session entry matches it or when its code was
            // already used earlier in this loop.
            if (deviceContext.session.Entries.Any(characteristicContext.MatchesTarget)
                || codes.Contains(characteristicContext.target.Code))
            {
                continue;
            }

            codes.Add(characteristicContext.target.Code);

            CacheEntry2 candidate = await deviceContext.session.AddEntryAsync(
                ResourceStrings.Get(31555) + characteristicContext.target.Code,
                characteristicContext.target.Code,
                null,
                CancellationToken.None);

            candidate.SourceId = characteristicContext.target.Id;
            candidate.Codes = ((IEnumerable)characteristicContext.target.Items).OfType<ItemGroup>().Select(GetSlotCode).ToArray();
            candidate.HasChannel = false;
            matchedIds.Add(candidate.EntityId);
        }

        // If the project has no version strings, the result holds only the item and target ids
        // added above.
        if (!DeviceVersionExtensions.ProjectSetVersionStrings(deviceContext.key.Project))
        {
            return matchedIds;
        }

        IEnumerable<ChildKey> filteredDescriptors = context.Keys.Where(IsActiveWithItems);
        List<KeySet> groups = new List<KeySet>();

        foreach (ChildKey descriptor in filteredDescriptors)
        {
            // Each active descriptor with items becomes a KeySet whose codes are the union of its
            // groups' codes and their targets' codes.
            KeySet keySet = new KeySet(descriptor);

            foreach (ItemGroup entry in descriptor.Groups)
            {
                keySet.Codes.Add(entry.Code);

                foreach (ChangeTarget entryTarget in entry.Targets)
                {
                    keySet.Codes.Add(entryTarget.Code);
                }
            }

            groups.Add(keySet);
        }

        foreach (ControlAlias alias in context.Aliases.Where(HasItems))
        {
            // Each alias is wrapped in a KeySet built over a new, empty ChildKey.
            KeySet keySet = new KeySet(new ChildKey());

            foreach (ItemGroup member in alias.Members)
            {
                keySet.Codes.Add(member.Code);

                foreach (ChangeTarget memberTarget in member.Targets)
                {
                    keySet.Codes.Add(memberTarget.Code);
                }
            }

            groups.Add(keySet);
        }

        // The set comparer compares set contents regardless of order, so code sets {1,2} and {2,1}
        // fall into one group and get one context.
        IEnumerable<IGrouping<HashSet<ushort>, KeySet>> groupedSets =
            groups.GroupBy(GetCodes, SelectSelf, HashSet<ushort>.CreateSetComparer());
        IEnumerable<HashSet<ushort>> codeSets = groupedSets.Select(GetGroupKey);

        foreach (HashSet<ushort> currentCodes in codeSets)
        {
            ContextHandle contextHandle = await deviceContext.session.AddContextAsync(currentCodes, CancellationToken.None);
            matchedIds.Add(contextHandle.EntityId);
        }

        foreach (ChildDevice candidateEntry in context.ChildDevices.Where(deviceContext.MatchesKind))
        {
            SyncResult result = await deviceContext.session.AddChildAsync(
                candidateEntry.Name,
                candidateEntry.Category,
                candidateEntry.Slot.Code,
                candidateEntry.Mode,
                candidateEntry.ChildKeys.Count(),
                CancellationToken.None);

            result.SourceId = candidateEntry.Id;
            result.Description = candidateEntry.Layout.ToString();
            // Member codes are flattened across all child keys and then deduplicated.
            result.MemberCodes = candidateEntry.ChildKeys.SelectMany(GetChildren).Select(GetRawCode).Distinct().ToArray();
            matchedIds.Add(result.EntityId);
        }

        return matchedIds;
    }

    public async Task ApplyOwnerAsync(ConfigRecord persistTarget, DeviceItem characteristic)
    {
        persistTarget.DeviceName = characteristic.Name;
        persistTarget.ProjectVersion = ((DeviceBase)characteristic.Project).Version;
        // The version-strings check is stored as 1 or 0 before the record is saved.
        persistTarget.HasVersionStrings = DeviceVersionExtensions.ProjectSetVersionStrings(characteristic.Project) ? 1 : 0;
        await persistTarget.SaveAsync(CancellationToken.None);
    }

    public async Task<uint> GetCountAsync(DeviceItem characteristic)
    {
        MessageHeader requestBytes = DeviceProtocolHelpers.ToShadeMessage(characteristic);
        // The request is sent with code 12, and the response is awaited through ConnectAsync
        // before its Value is read.
        var response = config[characteristic].SendRequest(requestBytes, (byte)12, null);
        await SessionExtensions.ConnectAsync(response, characteristic);

        uint? responseValue = response.Value;
        if (responseValue.HasValue)
        {
            return responseValue.Value;
        }

        // A response without a Value becomes a DeviceException that carries the opcode and the
        // response status.
        throw new DeviceException(new DeviceError<Device>(
            characteristic,
            ResourceStrings.Get(31406) + response.Message.Header.Opcode.ToString(),
            response.Status.oblaniaStatus.ToString()));
    }

    public async Task DeleteAsync(DeviceItem characteristic)
    {
        MessageHeader requestBytes = DeviceProtocolHelpers.ToShadeMessage(characteristic);
        // This sends the same device message as GetCountAsync, but as a delete, and returns
        // nothing from the response.
        var writeResponse = config[characteristic].SendDelete((ChannelValue)requestBytes);
        await SessionExtensions.ConnectAsync(writeResponse, characteristic);
    }
}
