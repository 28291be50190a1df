using System.Collections.Generic;

/// <summary>
/// A device message a command builder puts in a route set: an opcode command (CommandEntry) or a
/// setup command (SetupPacket).
/// </summary>
public abstract class ProtocolMessage
{
}

/// <summary>
/// What a command builder returns: the payloads to send and the targets expected to answer them.
/// </summary>
public class RouteSet
{
    public RouteSet()
    {
        Addresses = new HashSet<IMessage>();
        Payloads = new List<ProtocolMessage>();
    }

    public HashSet<IMessage> Addresses { get; set; }

    public List<ProtocolMessage> Payloads { get; set; }

    /// <summary>
    /// One payload answered by the one target.
    /// </summary>
    public static RouteSet CreateSingle(IMessage target, ProtocolMessage payload)
    {
        RouteSet set = new RouteSet();
        set.Addresses.Add(target);
        set.Payloads.Add(payload);
        return set;
    }
}

/// <summary>
/// A target that a send did not reach, with what went wrong (IRouteFinder's failed routes).
/// </summary>
public class Envelope<T>
{
    public Envelope(T item, string message)
    {
        Item = item;
        Message = message;
    }

    public T Item { get; private set; }

    public string Message { get; private set; }
}
