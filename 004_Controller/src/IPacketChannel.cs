/*
 * A disposable packet channel built on PcapDotNet that can send packets, try to receive one, and
 * report its device MAC address.
 */
using PcapDotNet.Core;
using PcapDotNet.Packets;
using System;
using System.Collections.Concurrent;

public interface IPacketChannel : IDisposable
{
    void Send(PcapDotNet.Packets.Packet packet);
    /// <summary>
    /// The received packet comes back through the out parameter, and the call returns the receive
    /// result.
    /// </summary>
    PcapDotNet.Core.PacketCommunicatorReceiveResult TryReceive(out PcapDotNet.Packets.Packet packet);
    MacAddress Device { get; }
}
