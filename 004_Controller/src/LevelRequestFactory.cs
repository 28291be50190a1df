using System.Collections.Generic;

/// <summary>
/// Creates controller configuration requests for a single device.
/// </summary>
public static class LevelRequestFactory
{
    /// <summary>
    /// Creates a controller configuration request setting the minimum and maximum levels.
    /// </summary>
    /// <param name="device">Device to send the request to.</param>
    /// <param name="minimumLevel">Minimum level in percent.</param>
    /// <param name="maximumLevel">Maximum level in percent.</param>
    /// <returns>Request tasks to send.</returns>
    public static List<RouteSet> CreateLevelRequest(DeviceAddress2 device, uint minimumLevel = 100u, uint maximumLevel = 100u)
    {
        List<RouteSet> tasks = new List<RouteSet>();

        ushort tempData = 0;
        // Sets bits 16 and 32 of the entry mask, which are the two bits this entry uses for the
        // minimum and maximum levels.
        tempData |= 16;
        tempData |= 32;

        NestedValue payload = new NestedValue();
        // Scales a percentage to the full ushort range: 100 gives 65535 and 50 gives 32767. Values
        // over 100 overflow ushort and wrap around.
        payload.MinimumBrightness = (ushort)(minimumLevel * 655.35);
        payload.MaximumBrightness = (ushort)(maximumLevel * 655.35);
        // Only the brightness fields are set in the payload; the mask tells which ones apply.
        TDaliControllerConfigEntry entry = new TDaliControllerConfigEntry(tempData, payload);

        TDaliControllerConfig daliControllerConfig = new TDaliControllerConfig(ProtocolEnums.TDistributedControllerConfigHeader.dccoWrite, entry);

        List<ProtocolMessage> daliControllerConfigMessages = new List<ProtocolMessage>
        {
            (ProtocolMessage)MessageFactory.CreateControllerConfig(new RoutedMessage(), null, daliControllerConfig).Content
        };

        // Routes unicast to the device over the TRIAC interface, with both ushort parameters set
        // to 0.
        RoutedMessage daliControllerConfigUnicast = new RoutedMessage(device, (ushort)0, (ushort)0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.TRIAC);
        RouteSet routeSet = new RouteSet();
        routeSet.Addresses = new HashSet<IMessage> { (IMessage)daliControllerConfigUnicast };
        routeSet.Payloads = daliControllerConfigMessages;
        tasks.Add(routeSet);

        return tasks;
    }

    /// <summary>
    /// Creates a controller configuration request setting the color temperature type.
    /// </summary>
    /// <param name="device">Device to send the request to.</param>
    /// <param name="colorTemperatureType">Color temperature type to configure.</param>
    /// <returns>Request tasks to send.</returns>
    public static List<RouteSet> CreateConfigRequest(DeviceAddress2 device, TColorTemperatureType colorTemperatureType)
    {
        List<RouteSet> tasks = new List<RouteSet>();

        ushort tempData = 0;
        // Bit 4 alone marks the color temperature type as the field being written.
        tempData |= 4;

        NestedValue payload = new NestedValue();
        payload.ColorTemperatureType = colorTemperatureType;
        TDaliControllerConfigEntry entry = new TDaliControllerConfigEntry(tempData, payload);

        TDaliControllerConfig daliControllerConfig = new TDaliControllerConfig(ProtocolEnums.TDistributedControllerConfigHeader.dccoWrite, entry);

        List<ProtocolMessage> daliControllerConfigMessages = new List<ProtocolMessage>
        {
            (ProtocolMessage)MessageFactory.CreateControllerConfig(new RoutedMessage(), null, daliControllerConfig).Content
        };

        // Same unicast routing as the level request.
        RoutedMessage daliControllerConfigUnicast = new RoutedMessage(device, (ushort)0, (ushort)0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.TRIAC);
        RouteSet routeSet = new RouteSet();
        routeSet.Addresses = new HashSet<IMessage> { (IMessage)daliControllerConfigUnicast };
        routeSet.Payloads = daliControllerConfigMessages;
        tasks.Add(routeSet);

        return tasks;
    }
}
