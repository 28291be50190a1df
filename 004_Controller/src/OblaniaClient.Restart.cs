using Oblania.Controller.Response;
using Oblania.Generated;
using Oblania.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public partial class OblaniaClient : IDeviceController, System.IDisposable
{
    /// <summary>
    /// Selects how a OblaniaClient session connects; the factory methods pass it straight to the
    /// constructor.
    /// </summary>
    public enum ConnectionMode
    {
        Default,
        Secure,
        Legacy
    }

    // Leaves test mode, reboots the hub and waits until it is back online
    public async Task RestartAsync()
    {
        (connection.GetTransport() as ConsoleWriter).Write("\n\n");
        (connection.GetTransport() as ConsoleWriter).Write("exit_test_mode\n");
        await Task.Delay(2000);

        (connection.GetTransport() as ConsoleWriter).Write("reboot\n");
        await Task.Delay(30000);

        // Shutdown and Flush failures are swallowed on purpose, because the hub may still be down.
        // Only IsOnline decides whether to stop.
        for (int attempt = 0; attempt < 10; attempt++)
        {
            try
            {
                Shutdown();
            }
            catch (Exception)
            {
            }

            try
            {
                Flush();
            }
            catch (Exception)
            {
            }

            if (IsOnline)
            {
                // Gives the hub 10 s more after it reports online before returning.
                await Task.Delay(10000);
                return;
            }

            await Task.Delay(5000);
        }
    }

    // Sends the logic nodes in chunks of 16, stopping at the first chunk that fails
    public async Task<StatusHandler3> SendLogicBatchAsync(ClientDeviceWrapper address, CommandHeader info, ProtocolEnums.TLogicAction action, List<NodeEntry> nodes)
    {
        StatusHandler3 result = new StatusHandler3();
        // ClearAll gets a 200 s timeout. Other actions get 20 s.
        if (action == ProtocolEnums.TLogicAction.ClearAll)
        {
            result.SetCustomTimeout(200000);
        }
        else
        {
            result.SetCustomTimeout(20000);
        }

        // An empty list still sends one frame, so the action reaches the hub with no nodes.
        if (nodes.Count == 0)
        {
            CommandMessage frame = CommandFactory.Create(address, info, action, nodes, Session);
            SendPacket(address, frame, result);
            await result;
            return result;
        }

        for (int offset = 0; offset < nodes.Count; offset += 16)
        {
            result = new StatusHandler3();
            // Each chunk gets a fresh handler with the same timeout as above.
            result.SetCustomTimeout(action == ProtocolEnums.TLogicAction.ClearAll ? 200000 : 20000);
            CommandMessage lastFrame = CommandFactory.Create(address, info, action, nodes.Skip(offset).Take(16).ToList(), Session);
            SendPacket(address, lastFrame, result);
            await result;

            // Later chunks are not sent once one fails. Chunks already sent stay applied.
            if (result.WasNotSuccessful())
            {
                return result;
            }
        }

        return result;
    }
}
