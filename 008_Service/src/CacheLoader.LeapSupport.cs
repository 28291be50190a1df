/*
 * Probes devices and device groups for protocol support and sends follow-up requests through the
 * per-device entries of `module`. A single-device probe returns an error result only when the
 * probe fails. A group probe polls the group's child listing up to 20 times, checks the counts it
 * reports, and then sends one request per online member. Name lookup resolves unnamed subscribers
 * one by one, and page building sends channel lists in batches of at most five. Failures are
 * raised as `kltrackrcd` exceptions that wrap a group- or device-specific value.
 */
using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

internal partial class CacheLoader : IPublisherService
{
    public async Task<DeviceResult<Device>> CheckLEAPSupportForDeviceAsync(Device device)
    {
        // Because of `&&`, the cast to ChildDevice runs only for LIP devices, and it throws
        // InvalidCastException if such a device is not a ChildDevice. Virtual LIP devices are
        // skipped with null.
        if ((device.roshagaeoh == Oblania.Controller.Controller.DeviceTypes.LIP) && (((ChildDevice) device).whevtvpche == DeviceKind.Virtual))
        {
            return null;
        }
        DeviceReplyHandler operation = this.module[device].lmgexrbdok(DeviceProtocolHelpers.ToDeviceKey(device), device.vevsbkbmks);
        if (!await unnshajbpr.eimgfvwmeo(operation))
        {
            device.roshagaeol = ResourceStrings.lglrrmolmv(27383);
            device.roshagaeok = operation.Status;
            return new DeviceErrorResult<Device>(device, Oblania.Utils.Reporting.ErrorCondition.NotSupported, operation.Status);
        }
        return null;
    }

    public async Task CheckLEAPSupportAsync(DeviceGroup group, bool canRetry)
    {
        await this.module.qrvadxsvvk(group, true, false);
        // If all 20 passes finish without a break or a throw, execution still falls through to the
        // member requests.
        int leapsupportcheck_attempt = 0;
        while (leapsupportcheck_attempt < 20)
        {
            ChunkResult task_result = this.module[group].lmgexrbdyw(DeviceProtocolHelpers.ToDeviceKey(group));
            await task_result;
            if (task_result.Status.oblaniaStatus == LampProtocol.OblaniaStatusCode.CODE_RESOURCE_OPERATION_COMPLETED)
            {
                // Only references passing HasOwner are counted, and a count above 40 aborts the
                // check.
                group.oipjglttru = task_result.arawudkpbd.Where<ChildDeviceReference>(HasOwner).Count<ChildDeviceReference>();
                if (group.oipjglttru > 40)
                {
                    throw new kltrackrcd(new fsexorpefd(group));
                }
                if (task_result.vdtgnqgxuq)
                {
                    LogManager.pnfgmioign.xtguwpfeci(ResourceStrings.lglrrmolmv(18431), new object[] { group.roshagaepe, task_result.arawudkpbd.Where<ChildDeviceReference>(HasParent).Count<ChildDeviceReference>(), task_result.vdtgnqgxur, task_result.vdtgnqgxus, task_result.vdtgnqgxut, task_result.vdtgnqgxuu });
                    // Checked before the other flags, so it throws even when the other values
                    // would allow a retry.
                    if (task_result.vdtgnqgxuu)
                    {
                        throw new kltrackrcd(new fsexorpefu(group));
                    }
                    if (task_result.vdtgnqgxus < 1)
                    {
                        // 0x13 is 19, the last attempt index. With canRetry true, attempts 0–18
                        // fall through to the delay and poll again, and attempt 19 throws. With
                        // canRetry false, the first such reply throws.
                        if (!canRetry || (leapsupportcheck_attempt == 0x13))
                        {
                            throw new kltrackrcd(new fsexorpefe(group));
                        }
                    }
                    else
                    {
                        // The owned count must equal `vdtgnqgxur`. When `selpwcosrz` is set, it
                        // must also equal the number of enabled members before the loop can stop.
                        if (group.oipjglttru != task_result.vdtgnqgxur)
                        {
                            throw new kltrackrcd(new fsexorpefc(group, (int) task_result.vdtgnqgxur, (int) task_result.vdtgnqgxut));
                        }
                        if (!group.selpwcosrz || (group.oipjglttru == group.oipjglttrt.Where<ChildDevice>(IsNodeEnabled).Count<ChildDevice>()))
                        {
                            break;
                        }
                        throw new kltrackrcd(new fsexorpefc(group, (int) task_result.vdtgnqgxur, (int) task_result.vdtgnqgxut));
                    }
                }
                else
                {
                    // Without the extra flag the loop stops at once. With the flag, it compares
                    // the count against running members rather than enabled ones.
                    if (!group.selpwcosrz || (group.oipjglttru == group.oipjglttrt.Where<ChildDevice>(IsNodeRunning).Count<ChildDevice>()))
                    {
                        break;
                    }
                    throw new kltrackrcd(new fsexorpefc(group, group.oipjglttru, group.oipjglttru));
                }
            }
            else
            {
                LogManager.pnfgmioign.xtguwpfeci(ResourceStrings.lglrrmolmv(18300), new object[] { group.roshagaepe });
                throw new kltrackrcd(new fsexorpefg<Device>(group, ResourceStrings.lglrrmolmv(18269), task_result.Status.ToString()));
            }
            if (!this.HasAssemblyLoaded())
            {
                // 0x1770 is 6000 ms. The wait happens only when HasAssemblyLoaded returns false;
                // otherwise the next poll starts immediately.
                await Task.Delay(0x1770);
            }
            leapsupportcheck_attempt++;
        }
        // Requests are sent one at a time, and the first failure throws, so the remaining members
        // get no request.
        foreach (ChildDevice member in group.oipjglttrt.Where<ChildDevice>(IsNodeOnline))
        {
            ChannelRequest request = this.module[group].lmgexrbdqc((ChannelValue) DeviceProtocolHelpers.ToLightMessage(member));
            if (!await unnshajbpr.eimgfvwmeo(request))
            {
                throw new kltrackrcd(new fsexorpefg<Device>(member, ResourceStrings.lglrrmolmv(24631), request.Status.ToString()));
            }
        }
    }

    private async Task<Device> FindMatchingItemAsync(string resourcename, AddressRecord device)
    {
        NameFilter filter = new NameFilter();
        filter.Name = resourcename;
        filter.Id = device;
        filter.Owner = this;
        IEnumerable<Device> candidates = await this.GetSubscribers(filter.Id, true, 16, false);
        // A name match from the first pass wins before any per-candidate query is made.
        Device match = candidates.FirstOrDefault<Device>(filter.MatchesName);
        if (match != null)
        {
            return match;
        }
        foreach (Device candidate in candidates)
        {
            // Only candidates with a null or empty name are queried. Named candidates that failed
            // the first pass are not rechecked.
            if ((candidate.roshagaepe != null) && (candidate.roshagaepe != ""))
            {
                continue;
            }
            NameMatchClosure lookup = new NameMatchClosure();
            lookup.Filter = filter;
            lookup.Node = candidate;
            NodeInfo info = await TaskRunner.dtorjpvppg<NodeInfo>(this.module[filter.Id], lookup.Resolve, 3, 0);
            if (unnshajbpr.eimgfvwmeq(info))
            {
                // The resolved name is stored on the candidate, or an empty string if none was
                // returned. The comparison ignores case through ToUpper, and the first match is
                // returned.
                candidate.roshagaepe = info.funhjdqehu ?? "";
                if (candidate.roshagaepe.ToUpper() == filter.Name.ToUpper())
                {
                    return candidate;
                }
            }
        }
        return null;
    }

    private async Task BuildPageAsync(Device device, IEnumerable<Device> resources)
    {
        List<DeviceChannel> channels = new List<DeviceChannel>();
        channels.Add(this.module[device].lmgexrbdno());
        // The channel from `lmgexrbdno` always comes first. After it come the device's own
        // children when resources is null or includes the device, and the converted resources
        // otherwise.
        if ((resources == null) || resources.Contains<Device>(device))
        {
            foreach (Device child in device.whevtvpcgw.qkmynrdcsb)
            {
                channels.Add(DeviceProtocolHelpers.ToDeviceKey(child));
            }
        }
        else
        {
            channels.AddRange(resources.Select<Device, DeviceChannel>(ConvertResource));
        }
        // With 12 channels, two batches of 5 are sent and the final call sends the last 2. With 5
        // or fewer, only the final call runs. RemoveAll drops every equal entry, so duplicates of
        // a batched channel are not sent again.
        while (channels.Count<DeviceChannel>() > 5)
        {
            List<DeviceChannel> batch = channels.Take<DeviceChannel>(5).ToList<DeviceChannel>();
            channels.RemoveAll(x => batch.Contains(x));
            unnshajbud batch_result = this.module[device].lmgexrbdwc((ChannelValue) DeviceProtocolHelpers.ToDeviceMessage(device), batch);
            await batch_result.jbiekpsxug;
            if (unnshajbpr.eimgfvwmer(batch_result))
            {
                throw new kltrackrcd(new fsexorpefg<Device>(device, ResourceStrings.lglrrmolmv(18411), batch_result.Status.ToString()));
            }
        }
        unnshajbud task_result = this.module[device].lmgexrbdwc((ChannelValue) DeviceProtocolHelpers.ToDeviceMessage(device), channels);
        await task_result.jbiekpsxug;
        // Batches are judged by `eimgfvwmer`, but the final call requires the status to be exactly
        // CODE_RESOURCE_OPERATION_COMPLETED.
        if (task_result.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.CODE_RESOURCE_OPERATION_COMPLETED)
        {
            throw new kltrackrcd(new fsexorpefg<Device>(device, ResourceStrings.lglrrmolmv(18411), task_result.Status.ToString()));
        }
    }

    private async Task ApplySettingsAsync(CacheContext context, ChangeTarget target, AlarmEntry value)
    {
        // The metadata write for value starts only after AssignContent returns, and it is called
        // with null as its last argument.
        this.AssignContent(context, target);
        await this.WriteDocumentMetadataAsync(context, value, null);
    }
}
