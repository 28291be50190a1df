/*
 * Builds single-route command batches: each public method wraps one or more MessageFactory
 * payloads, each made on a fresh ZigbeeDeviceMessage and cast to ProtocolMessage, into a list
 * holding one RouteSet whose address set contains only the given target. The target decides where
 * the batch is routed, while any destination argument is carried inside the payload itself.
 */
using System.Collections.Generic;

public static partial class CommandFactory
{
    public static List<RouteSet> CreateStatusQuery(IMessage target)
    {
        var payloads = new List<ProtocolMessage>() { (ProtocolMessage)MessageFactory.GetStatus(new ZigbeeDeviceMessage(), null, false).Message };
        return new List<RouteSet>()
        {
            new RouteSet { Addresses = new HashSet<IMessage>() {target}, Payloads = payloads }
        };
    }

    /// <summary>
    /// The configuration payload is built from a block derived from settings and pageBase;
    /// destination goes into the message body, not the route, which still targets only target.
    /// </summary>
    public static List<RouteSet> CreateConfiguredMessage(IMessage target, IMessage destination, DeviceSettings settings, ushort pageBase)
    {
        List<ProtocolMessage> payloads = new List<ProtocolMessage>();
        var entry = CreateConfigurationBlock(settings, pageBase);
        payloads.Add((ProtocolMessage)MessageFactory.SetConfiguration(new ZigbeeDeviceMessage(), destination, entry, null).Message);

        return new List<RouteSet>()
        {
            new RouteSet { Addresses = new HashSet<IMessage>() {target}, Payloads = payloads }
        };
    }

    public static List<RouteSet> CreateModeQuery(IMessage target, IMessage destination)
    {
        var payloads = new List<ProtocolMessage>() { (ProtocolMessage)MessageFactory.GetMode(new ZigbeeDeviceMessage(), destination, null).Message };
        return new List<RouteSet>()
        {
            new RouteSet { Addresses = new HashSet<IMessage>() {target}, Payloads = payloads }
        };
    }

    public static List<RouteSet> CreateFlagCommand(IMessage target, bool enabled)
    {
        var payloads = new List<ProtocolMessage>() { (ProtocolMessage)MessageFactory.SetFlag(new ZigbeeDeviceMessage(), null, enabled).Message };
        return new List<RouteSet>()
        {
            new RouteSet { Addresses = new HashSet<IMessage>() {target}, Payloads = payloads }
        };
    }

    public static List<RouteSet> CreateTextCommand(IMessage target, TextMessage text)
    {
        var payloads = new List<ProtocolMessage>() { (ProtocolMessage)MessageFactory.SetText(new ZigbeeDeviceMessage(), text, null).Message };
        return new List<RouteSet>()
        {
            new RouteSet { Addresses = new HashSet<IMessage>() {target}, Payloads = payloads }
        };
    }

    /// <summary>
    /// Adds one SetLogicItem payload per item in list order; an empty list yields a RouteSet with
    /// no payloads.
    /// </summary>
    public static List<RouteSet> CreateBatchCommand(IMessage target, List<LogicItem> items)
    {
        List<ProtocolMessage> payloads = new List<ProtocolMessage>();
        foreach (var item in items)
        {
            payloads.Add((ProtocolMessage)MessageFactory.SetLogicItem(new ZigbeeDeviceMessage(), item, null).Message);
        }
        return new List<RouteSet>()
        {
            new RouteSet { Addresses = new HashSet<IMessage>() {target}, Payloads = payloads }
        };
    }

    private static ConfigurationBlock CreateConfigurationBlock(DeviceSettings settings, ushort pageBase)
    {
        ConfigurationBlock block = new ConfigurationBlock();
        block.Header.Type = settings.Type;
        block.Header.Flags = settings.Flags;
        block.Header.Count = settings.Count;
        // Fills twelve consecutive entries starting at pageBase, e.g. pageBase 40 gives 40 through
        // 51; the int sum is narrowed to ushort, so a base near 65535 wraps in an unchecked
        // context.
        for (int i = 0; i < 12; i++)
        {
            block.Entries[i] = (ushort)(i + pageBase);
        }
        return block;
    }
}
