/*
 * Moves a device's identity and state from a source device onto a target device of the same
 * concrete type. After a license check on the target and a copy of common resource properties, it
 * branches on the source's runtime type. Each branch checks that the target has the same type,
 * releases the target's resource, binds the target to the source address, marks the source Moved,
 * and then copies the data specific to that type. Context moves also repoint project links that
 * referenced the source id.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Controller;
using Oblania.Data;
using Oblania.Data.Devices;
using Oblania.Data.Devices.Abstraction;
using Oblania.Types;
using Oblania.Utils;

internal partial class CacheLoader : IPublisherService
{
    public async Task MoveAsync(Device source, Device target)
    {
        // Only the target is checked against the license for contentGroup, and a failure throws
        // before anything is copied.
        if (!DeviceStateExtensions.MatchesLicense(target, contentGroup)) throw new ServiceException(new LicenseError<Device>(target, "", -1));
        // Returns early only when both devices are null.
        if (source == null && target == null) return;
        CopyResourceProperties(source, target);
        if (source is DeviceItem)
        {
            var src = source as DeviceItem;
            var tgt = target as DeviceItem;
            // The as-casts yield null when the target is another type, which is reported as a
            // mismatch.
            if (tgt == null || src == null) throw new ServiceException(new MismatchError<Device>(target, source));
            // This branch has no return, so the later type checks still run against the source.
            await Publish(tgt, src.Address, false);
            src.State = DeviceState.Moved;
            tgt.Configuration = src.Configuration;
        }
        if (source is ChildDevice)
        {
            var src = source as ChildDevice;
            var tgt = target as ChildDevice;
            if (tgt == null || src == null) throw new ServiceException(new MismatchError<Device>(target, source));
            // Virtual and None kinds are rejected, and the remaining kinds must match exactly.
            if (src.Kind == DeviceKind.Virtual || src.Kind == DeviceKind.None) throw new ServiceException(ResourceStrings.Get(30813));
            if (src.Kind != tgt.Kind) throw new ServiceException(new MismatchError<Device>(target, source));
            // The target's resource is released and its level set before it takes over the source
            // address.
            await DisposeResourceAsync(tgt);
            await SetNodeLevelAsync(tgt, src.Level);
            await Assign(target, source.Address);
            source.State = DeviceState.Moved;
            tgt.Position = src.Position;
            tgt.Level = src.Level;
            tgt.Orientation = src.Orientation;
            // Attributes are replaced, not merged.
            tgt.ClearAttributes();
            tgt.AddAttributes(src.Attributes);
            return;
        }
        if (source is CacheContext)
        {
            var src = source as CacheContext;
            var tgt = target as CacheContext;
            if (src == null || tgt == null) throw new ServiceException(new MismatchError<Device>(target, source));
            // Both contexts must be remote, or both must be local.
            if (src.IsRemote != tgt.IsRemote) throw new ServiceException(new MismatchError<Device>(target, source));
            if (src.IsRemote)
            {
                // For a remote source, the chunk data and chunk header are read from the module at
                // the source address through TaskRunner with a retry count of 3. The header's
                // MaxSize and the target's flags for the payload protocol version must then pass
                // the compatibility check.
                var chunkData = await TaskRunner.RunWithRetries<ChunkData>(module[src.Address], () => module[src.Address].ReadChunkData(), 3, 0);
                await SessionExtensions.ConnectAsync(chunkData, target);
                var header = await TaskRunner.RunWithRetries<ChunkHeader>(module[src.Address], () => module[src.Address].ReadChunkHeader(), 3, 0);
                await SessionExtensions.ConnectAsync(header, target);
                var limit = header.Info.MaxSize;
                var flags = tgt.GetFlags(chunkData.Payload.Header.Protocol.Version);
                if (!DeviceProtocolHelpers.IsCompatible(src, tgt, limit, flags)) throw new ServiceException(new MismatchError<Device>(target, source));
            }
            await DisposeResourceAsync(tgt);
            await Assign(target, source.Address);
            source.State = DeviceState.Moved;
            tgt.Description = src.Description;
            tgt.ParentId = src.ParentId;
            tgt.ChildId = src.ChildId;
            tgt.Document = src.Document;
            tgt.Group = src.Group;
            // The group passes to the target and is cleared on the source, so only one of them
            // holds it.
            src.Group = null;
            // Parent and child links, aliases and channels that pointed to the source now point to
            // the target.
            foreach (var edge in src.Project.Contexts.Where(ij => ij.ParentId == src.Id)) edge.ParentId = tgt.Id;
            foreach (var edge in src.Project.Contexts.Where(ij => ij.ChildId == src.Id)) edge.ChildId = tgt.Id;
            foreach (var edge in src.Project.Aliases) if (edge.TargetId == src.Id) edge.Target = tgt;
            foreach (var edge in src.Project.Channels) if (edge.SourceId == src.Id) edge.Source = tgt;
            // Settings are carried over only for local contexts.
            if (!src.IsRemote) tgt.Settings = src.Settings;
            // Entries are added in ascending Code order.
            foreach (var x in src.Entries.OrderBy(x => x.Code)) tgt.AddEntry(x);
            await WriteDocumentAsync(tgt, src.Document, src.Origin);
            tgt.Version = src.Version;
            return;
        }
        if (source is DeviceGroup)
        {
            var src = source as DeviceGroup;
            var tgt = target as DeviceGroup;
            if (src == null || tgt == null) throw new ServiceException(new MismatchError<Device>(target, source));
            // Both groups are normalized, the source before copying and the target after.
            src.Normalize();
            await DisposeResourceAsync(tgt);
            await Assign(target, source.Address);
            source.State = DeviceState.Moved;
            tgt.Mode = src.Mode;
            tgt.Priority = src.Priority;
            tgt.SetMembers(src.Members);
            tgt.SetLevels(src.Levels);
            tgt.SetColors(src.Colors);
            tgt.SetTransitions(src.Transitions);
            tgt.Normalize();
            return;
        }
        if (source is ChunkDescriptor)
        {
            var src = source as ChunkDescriptor;
            var tgt = target as ChunkDescriptor;
            if (src == null || tgt == null) throw new ServiceException(new MismatchError<Device>(target, source));
            if (!src.IsCompatibleWith(tgt)) throw new ServiceException(new MismatchError<Device>(target, source));
            await DisposeResourceAsync(tgt);
            await Assign(target, source.Address);
            source.State = DeviceState.Moved;
            ReportGroupError(tgt, null, src.Origin);
        }
    }
}
