/// <summary>
/// Two callback signatures; this one takes a sender plus a PacketRecord.
/// </summary>
public delegate void ValueChangedHandler(object s, PacketRecord e);

/// <summary>
/// Same sender-first shape, but its payload is a PacketLogEntry.
/// </summary>
public delegate void ValueRequestedHandler(object s, PacketLogEntry e);
