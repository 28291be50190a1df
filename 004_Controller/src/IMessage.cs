/*
 * A message that is addressable and can be compared for equality with another message. It exposes
 * group, interface and flag classifiers, along with settable header fields such as timestamp,
 * sequence, ports and payload length.
 */
using Oblania.Utils;
using System;
using System.Collections.Generic;
using static ProtocolEnums;
using static EnumCodec;

public interface IMessage : IAddressable, IEquatable<IMessage>
{
    MessageFactory.FrameClass Group { get; }

    CommandFactory.OBLANIA_MESSAGE_INTERFACE Interface { get; }

    MessageFactory.FrameCategory Flags { get; }

    ulong Timestamp { get; set; }

    ushort Sequence { get; set; }

    ushort SourcePort { get; set; }

    ushort TargetPort { get; set; }

    ushort PayloadLength { get; set; }

    AddressDetails GetHeader();

    MessageType GetMessageKind();

    /// <summary>
    /// Takes a set of device addresses and returns a set of that type.
    /// </summary>
    ISet<DeviceAddress2> GetNodes(ISet<DeviceAddress2> nodes);

    byte[] GetPayload();
}
