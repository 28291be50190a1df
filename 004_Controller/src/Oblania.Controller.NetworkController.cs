/*
 * Brings up and reads a device network through a controller: it checks the controller's status,
 * pings it, sends a command to address zero, forms a network when the local node differs from the
 * expected criteria, and then reads devices into a DeviceRegistry. A failed step does not throw;
 * it returns a DeviceRegistry completed with that step's status. When ready is true,
 * EnsureNetworkAsync and ReadNetworkAsync return an empty registry already completed as Success.
 * Otherwise they wait LongTimeoutMs and then read devices.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using MoreLinq;
using Oblania.Generated;
using Oblania.Utils;

public partial class NetworkController : ControllerBase, System.IDisposable {
    /// <summary>
    /// Index goes to SendAsync as the attempt count, and devices are read only if SendAsync's
    /// returned status is Success.
    /// </summary>
    public override async Task<DeviceRegistry> ScanNetworksAsync(byte mode, ushort flags, AreaLevel areaLevel, FadeSettings fadeSettings, Attenuation attenuation, ColorSettings colorSettings, int limit, Action<DeviceAddress2> callback, int index) {
        CommandHandler reply = await SendAsync(index);
        if (reply.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success) {
            Logger.Instance.Write(StringTable.Resolve(30587), new object[0]);
            DeviceRegistry failed = new DeviceRegistry();
            failed.Complete2(reply.Status);
            return failed;
        }
        return (DeviceRegistry)await ReadDevice(mode, flags, areaLevel, fadeSettings, attenuation, colorSettings, limit, callback);
    }

    /// <summary>
    /// Returns the status query's handler if that query failed, and otherwise the ping handler. A
    /// failed ping is only logged, the command is still sent, and the command's own result is never
    /// checked.
    /// </summary>
    public override async Task<CommandHandler> SendAsync(int attempts) {
        CommandHandler initial = QueryStatus();
        await initial.Task;
        if (initial.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success) {
            Logger.Instance.Write(StringTable.Resolve(30635) + initial.Status, new object[0]);
            return initial;
        }
        CommandHandler probe = await PingAsync();
        await probe.Task;
        if (probe.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success) {
            Logger.Instance.Write(StringTable.Resolve(30606) + probe.Status, new object[0]);
        }
        // Zero falls back to 12 attempts. The byte cast wraps larger values, so 300 becomes 44.
        if (attempts != 0) {
            CommandHandler confirmation = SendCommand(new DeviceAddress2(0, 0ul), 30, (byte)attempts);
            await confirmation.Task;
        } else {
            CommandHandler fallback = SendCommand(new DeviceAddress2(0, 0ul), 30, 12);
            await fallback.Task;
        }
        return probe;
    }

    public override async Task<CommandHandler> PingAsync() {
        CommandHandler payload = new CommandHandler();
        Packet2 target = MessageFactory.CreatePing();
        SendCommand(target, payload, 12);
        // The delay runs before the payload is awaited, so each ping takes at least
        // DefaultTimeout.
        await Task.Delay(DefaultTimeout);
        return await payload;
    }

    public async Task<PassThroughHandler> FormNetworkAsync(DeviceAddress2 endpoint, Criteria criteria, ushort port, ushort group, ushort sequence, AreaLevel areaLevel, FadeSettings fadeSettings, Attenuation attenuation, ColorSettings colorSettings, bool secure, bool broadcast) {
        PassThroughHandler outcome = FormNetworkInternal(endpoint, criteria, port, broadcast, group, sequence, areaLevel, fadeSettings, attenuation, colorSettings, secure);
        // The handler is returned after a fixed one-second delay whether or not it has completed,
        // so callers still await its Task.
        await Task.Delay(1000);
        return outcome;
    }

    public async Task<DeviceRegistry> EnsureNetworkAsync(Criteria expected, byte mode, ushort tag, AreaLevel areaLevel, FadeSettings fadeSettings, Attenuation attenuation, ColorSettings colorSettings, int seed, bool ready) {
        AddressHandler inquiry = GetLocalNodeInfo();
        await inquiry.Task;
        // A failed query, or any difference in Info bytes, Group or Port, leads to forming a
        // network with the expected criteria.
        bool matches = inquiry.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.Success
            && inquiry.Info.Bytes.SequenceEqual(expected.Info.Bytes)
            && inquiry.Group == expected.Group
            && inquiry.Port == expected.Port;
        if (!matches) {
            PassThroughHandler exchange = FormNetworkAndWait(new DeviceAddress2 { Address = 0ul }, expected, 0, false, 0, 0, null, null, null, null, false);
            await exchange.Task;
            if (exchange.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success) {
                DeviceRegistry failed = new DeviceRegistry();
                failed.Complete2(exchange.Status);
                return failed;
            }
            // Gives the newly formed network LongTimeoutMs to settle before anything else is sent.
            await Task.Delay(LongTimeoutMs);
        }
        if (ready) {
            DeviceRegistry empty = new DeviceRegistry(seed, (Action<DeviceAddress2>)null);
            empty.Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success, 0));
            return empty;
        }
        // No callback and index 0 are passed, so SendAsync uses its fallback of 12 attempts, and
        // seed becomes the scan limit.
        return await ScanNetworksAsync(mode, tag, areaLevel, fadeSettings, attenuation, colorSettings, seed, null, 0);
    }

    public async Task<DeviceRegistry> ReadNetworkAsync(byte mode, ushort tag, AreaLevel areaLevel, FadeSettings fadeSettings, Attenuation attenuation, ColorSettings colorSettings, int seed, Action<DeviceAddress2> callback, int index, bool ready) {
        // A failed call here ends the method before the ready check, so even a ready caller gets
        // the failure status.
        CommandHandler reply = SetPermitJoinInternal(new DeviceAddress2 { Address = 0ul }, false, false, 0, null, null, null, null);
        await reply;
        if (reply.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success) {
            DeviceRegistry failed = new DeviceRegistry(seed, (Action<DeviceAddress2>)null);
            failed.Complete2(reply.Status);
            return failed;
        }
        if (ready) {
            DeviceRegistry empty = new DeviceRegistry(seed, (Action<DeviceAddress2>)null);
            empty.Complete2(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success, 0));
            return empty;
        }
        // The wait runs only on the scanning path, after the ready short-circuit.
        await Task.Delay(LongTimeoutMs);
        return (DeviceRegistry)await ReadDeviceChecked(mode, tag, areaLevel, fadeSettings, attenuation, colorSettings, seed, callback, index);
    }
}
