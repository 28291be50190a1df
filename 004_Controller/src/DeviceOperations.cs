/*
 * Sends a logic action with its items to a device. The items are split into packets of at most 16,
 * and each packet's status is awaited before the next is sent, so one failed chunk stops the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public partial class DeviceOperations : OperationsBase, IDisposable
{
    public async Task<CommandStatus> SendActionsAsync(RoutedMessage request, ChannelAddress header, ProtocolEnums.TLogicAction action, List<LogicAction> items)
    {
        CommandStatus status = new CommandStatus();
        // The longer timeout only applies when there are no items; each chunk below gets a fresh
        // status with the shorter timeout.
        if (action == ProtocolEnums.TLogicAction.FirmwareUpdate)
        {
            status.SetTimeout(200000);
        }
        else
        {
            status.SetTimeout(20000);
        }

        if (items.Count == 0)
        {
            Packet2 packet = MessageFactory.CreatePacket(request, header, action, items, Config);
            SendRequest(request, packet, status);
            await status;
            return status;
        }

        // Example: 40 items give chunks at offsets 0, 16 and 32, holding 16, 16 and 8 items. If
        // none fail, the last chunk's status is returned.
        for (int offset = 0; offset < items.Count; offset += 16)
        {
            status = new CommandStatus();
            status.SetTimeout(20000);
            Packet2 chunk = MessageFactory.CreatePacket(request, header, action, items.Skip(offset).Take(16).ToList(), Config);
            SendRequest(request, chunk, status);
            await status;
            if (RequestStatusExtensions.IsFailed(status))
            {
                return status;
            }
        }
        return status;
    }

    public enum DispatchMode
    {
        Default = 0,
        Batched = 1,
        Immediate = 2,
    }
}
