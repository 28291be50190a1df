using System;
using System.Collections.Generic;
using Oblania.Controller.Helpers;
using static Oblania.Controller.Controller;

/// <summary>
/// Class describing a Oblania Controller.
/// </summary>
public partial class DeviceController : IDeviceController, IDisposable
{
    /// <summary>
    /// Asks the device for file-transfer information. The handler is returned as soon as the
    /// request is queued; the caller waits on it for the reply.
    /// </summary>
    public RecordChunkAssembler GetFileTransferInfo(IMessage dev)
    {
        RecordChunkAssembler async = new RecordChunkAssembler();
        Packet2 km = MessageFactory.getFileTransferInfo(dev, Config);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Opens a file transfer of the given type on a routed device. The reply is a yes/no
    /// acknowledgement.
    /// </summary>
    public BoolResponse BeginFileTransfer(RoutedMessage dev, LogicItem type)
    {
        BoolResponse async = new BoolResponse();
        Packet2 km = MessageFactory.beginFileTransfer(dev, type, Config);
        SendRequest(dev, km, async);
        return async;
    }

    /// <summary>
    /// Closes a file transfer, passing the reason to the device.
    /// </summary>
    public BoolResponse CompleteFileTransfer(RoutedMessage dev, TextMessage reason)
    {
        BoolResponse async = new BoolResponse();
        // The completion reply gets an 8000 ms timeout, longer than the other file-transfer steps
        // get from the handler's default.
        async.SetCustomTimeout(8000);
        Packet2 km = MessageFactory.commandFileTransferCompletion(dev, reason, Config);
        SendRequest(dev, km, async);
        return async;
    }

    /// <summary>
    /// Requests a new file-transfer block. This overload takes only the device; the three-argument
    /// SendRequest below does the actual sending.
    /// </summary>
    public BoolResponse SendRequest(RoutedMessage dev)
    {
        BoolResponse async = new BoolResponse();
        Packet2 km = MessageFactory.newFileTransferBlock(dev, Config);
        SendRequest(dev, km, async);
        return async;
    }

    /// <summary>
    /// Asks the device for information about the current file-transfer block.
    /// </summary>
    public BlockInfoResponse GetFileTransferBlockInfo(RoutedMessage dev)
    {
        BlockInfoResponse async = new BlockInfoResponse();
        Packet2 km = MessageFactory.getFileTransferBlockInfo(dev, Config);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// The Set* colour helpers below all build a twelve-slot ChannelValues and pass it to
    /// SendFixtureValues. Each one puts its inputs into fixed slots: red, green and blue go in
    /// slots 0 to 2, the second white input (ww) in slot 3, intensity in slot 5, CCT in slot 6, Duv
    /// in slot 7 and the last argument (w or mst) in slot 8. Every other slot is 0.
    /// </summary>
    public AsyncResponse SetScaledIntensity16(IMessage dev, UInt16 w, UInt16 ww)
    {
        DmxFixtureTypes type = DmxFixtureTypes.scaledIf16bit;
        // In this helper, w goes in slot 5 and ww goes in slot 8. That is the opposite of the RGBW
        // helpers, where ww goes in slot 3 and w in slot 8.
        ChannelValues data = new ChannelValues((UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, w, (UInt16)0, (UInt16)0, ww, (UInt16)0, (UInt16)0, (UInt16)0);

        return SendFixtureValues(dev, type, data);
    }

    /// <summary>
    /// In the 8-bit helpers, each byte is widened to UInt16 without scaling. For example, r = 200
    /// is sent as 200, not 51400, so the fixture type has to tell the device the values are 8-bit.
    /// </summary>
    public AsyncResponse SetRgb8(IMessage dev, byte r, byte g, byte b, byte w)
    {
        DmxFixtureTypes type = DmxFixtureTypes.rgb8bit;
        ChannelValues data = new ChannelValues((UInt16)r, (UInt16)g, (UInt16)b, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)w, (UInt16)0, (UInt16)0, (UInt16)0);

        return SendFixtureValues(dev, type, data);
    }

    public AsyncResponse SetRgbi8(IMessage dev, byte r, byte g, byte b, byte i, byte w)
    {
        DmxFixtureTypes type = DmxFixtureTypes.rgbi8bit;
        ChannelValues data = new ChannelValues((UInt16)r, (UInt16)g, (UInt16)b, (UInt16)0, (UInt16)0, (UInt16)i, (UInt16)0, (UInt16)0, (UInt16)w, (UInt16)0, (UInt16)0, (UInt16)0);

        return SendFixtureValues(dev, type, data);
    }

    public AsyncResponse SetRgb16(IMessage dev, UInt16 r, UInt16 g, UInt16 b, UInt16 w)
    {
        DmxFixtureTypes type = DmxFixtureTypes.rgb16bit;
        ChannelValues data = new ChannelValues(r, g, b, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, w, (UInt16)0, (UInt16)0, (UInt16)0);

        return SendFixtureValues(dev, type, data);
    }

    public AsyncResponse SetRgbi16(IMessage dev, UInt16 r, UInt16 g, UInt16 b, UInt16 i, UInt16 w)
    {
        DmxFixtureTypes type = DmxFixtureTypes.rgbi16bit;
        ChannelValues data = new ChannelValues(r, g, b, (UInt16)0, (UInt16)0, i, (UInt16)0, (UInt16)0, w, (UInt16)0, (UInt16)0, (UInt16)0);

        return SendFixtureValues(dev, type, data);
    }

    /// <summary>
    /// Both ww and w are white inputs. ww fills slot 3 and w fills slot 8.
    /// </summary>
    public AsyncResponse SetRgbw8(IMessage dev, byte r, byte g, byte b, byte ww, byte w)
    {
        DmxFixtureTypes type = DmxFixtureTypes.rgbw8bit;
        ChannelValues data = new ChannelValues((UInt16)r, (UInt16)g, (UInt16)b, (UInt16)ww, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)w, (UInt16)0, (UInt16)0, (UInt16)0);

        return SendFixtureValues(dev, type, data);
    }

    public AsyncResponse SetRgbwi8(IMessage dev, byte r, byte g, byte b, byte ww, byte i, byte w)
    {
        DmxFixtureTypes type = DmxFixtureTypes.rgbwi8bit;
        ChannelValues data = new ChannelValues((UInt16)r, (UInt16)g, (UInt16)b, (UInt16)ww, (UInt16)0, (UInt16)i, (UInt16)0, (UInt16)0, (UInt16)w, (UInt16)0, (UInt16)0, (UInt16)0);

        return SendFixtureValues(dev, type, data);
    }

    public AsyncResponse SetRgbw16(IMessage dev, UInt16 r, UInt16 g, UInt16 b, UInt16 ww, UInt16 w)
    {
        DmxFixtureTypes type = DmxFixtureTypes.rgbw16bit;
        ChannelValues data = new ChannelValues(r, g, b, ww, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, w, (UInt16)0, (UInt16)0, (UInt16)0);

        return SendFixtureValues(dev, type, data);
    }

    public AsyncResponse SetRgbwi16(IMessage dev, UInt16 r, UInt16 g, UInt16 b, UInt16 ww, UInt16 i, UInt16 w)
    {
        DmxFixtureTypes type = DmxFixtureTypes.rgbwi16bit;
        ChannelValues data = new ChannelValues(r, g, b, ww, (UInt16)0, i, (UInt16)0, (UInt16)0, w, (UInt16)0, (UInt16)0, (UInt16)0);

        return SendFixtureValues(dev, type, data);
    }

    /// <summary>
    /// cct and duv go in slots 6 and 7. The intensity i goes in slot 5, the same slot the RGBI
    /// helpers use, and mst goes in slot 8.
    /// </summary>
    public AsyncResponse SetCctDuvI8(IMessage dev, byte cct, byte duv, byte i, byte mst)
    {
        DmxFixtureTypes type = DmxFixtureTypes.cctDuvI8bit;
        ChannelValues data = new ChannelValues((UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)i, (UInt16)cct, (UInt16)duv, (UInt16)mst, (UInt16)0, (UInt16)0, (UInt16)0);

        return SendFixtureValues(dev, type, data);
    }

    public AsyncResponse SetCctDuvI16(IMessage dev, UInt16 cct, UInt16 duv, UInt16 i, UInt16 mst)
    {
        DmxFixtureTypes type = DmxFixtureTypes.cctDuvI16bit;
        ChannelValues data = new ChannelValues((UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, i, cct, duv, mst, (UInt16)0, (UInt16)0, (UInt16)0);

        return SendFixtureValues(dev, type, data);
    }

    /// <summary>
    /// Only intensity and mst are set; every colour slot stays 0.
    /// </summary>
    public AsyncResponse SetIntensity8(IMessage dev, byte i, byte mst)
    {
        DmxFixtureTypes type = DmxFixtureTypes.I8bit;
        ChannelValues data = new ChannelValues((UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)i, (UInt16)0, (UInt16)0, (UInt16)mst, (UInt16)0, (UInt16)0, (UInt16)0);

        return SendFixtureValues(dev, type, data);
    }

    public AsyncResponse SetIntensity16(IMessage dev, UInt16 i, UInt16 mst)
    {
        DmxFixtureTypes type = DmxFixtureTypes.If16bit;
        ChannelValues data = new ChannelValues((UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, i, (UInt16)0, (UInt16)0, mst, (UInt16)0, (UInt16)0, (UInt16)0);

        return SendFixtureValues(dev, type, data);
    }

    /// <summary>
    /// Sends CCT and mst only. The intensity slot stays 0, unlike SetCctI8.
    /// </summary>
    public AsyncResponse SetCct8(IMessage dev, byte cct, byte mst)
    {
        DmxFixtureTypes type = DmxFixtureTypes.cct8bit;
        ChannelValues data = new ChannelValues((UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)cct, (UInt16)0, (UInt16)mst, (UInt16)0, (UInt16)0, (UInt16)0);

        return SendFixtureValues(dev, type, data);
    }

    public AsyncResponse SetCct16(IMessage dev, UInt16 cct, UInt16 mst)
    {
        DmxFixtureTypes type = DmxFixtureTypes.cct16bit;
        ChannelValues data = new ChannelValues((UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, cct, (UInt16)0, mst, (UInt16)0, (UInt16)0, (UInt16)0);

        return SendFixtureValues(dev, type, data);
    }

    public AsyncResponse SetCctI8(IMessage dev, byte cct, byte i, byte mst)
    {
        DmxFixtureTypes type = DmxFixtureTypes.cctI8bit;
        ChannelValues data = new ChannelValues((UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, i, cct, (UInt16)0, mst, (UInt16)0, (UInt16)0, (UInt16)0);

        return SendFixtureValues(dev, type, data);
    }

    public AsyncResponse SetCctI16(IMessage dev, UInt16 cct, UInt16 i, UInt16 mst)
    {
        DmxFixtureTypes type = DmxFixtureTypes.cctI16bit;
        ChannelValues data = new ChannelValues((UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, (UInt16)0, i, cct, (UInt16)0, mst, (UInt16)0, (UInt16)0, (UInt16)0);

        return SendFixtureValues(dev, type, data);
    }

    /// <summary>
    /// Send a message to encode the desired color to a Oblania device.
    /// </summary>
    /// <param name="dev">EUI of the device.</param>
    /// <param name="type">Type of fixture.</param>
    /// <param name="data">Color data.</param>
    /// <returns>Asynchronous response of the command.</returns>
    public AsyncResponse SendFixtureValues(IMessage dev, DmxFixtureTypes type, ChannelValues data)
    {
        AsyncResponse async = new AsyncResponse();
        Packet2 km = MessageFactory.encodeColor(dev, DmxFixtures.ToFixtureInfo(type), data);
        SendRequest(dev, km, async);

        return async;
    }


    /// <summary>
    /// Sets a property. This is for internal use only.
    /// </summary>
    /// <param name="dev">Device.</param>
    /// <param name="target">16-bit property id.</param>
    /// <param name="value">Value</param>
    /// <returns>Asynchronous response of the command.</returns>
    public DataResponseHandler3 SendFixtureLevel(IMessage dev, UInt16 target, byte value)
    {
        DataResponseHandler3 async = new DataResponseHandler3();
        Packet2 km = MessageFactory.setProperty(dev, target, value, Config);
        SendRequest(dev, km, async);

        return async;
    }
    /// <summary>
    /// Sets a property. This is for internal use only.
    /// </summary>
    /// <param name="dev">Device.</param>
    /// <param name="target">16-bit property id.</param>
    /// <param name="value">Value</param>
    /// <returns>Asynchronous response of the command.</returns>
    public AsyncResponse SendFixtureData(IMessage dev, UInt16 target, byte[] value)
    {
        AsyncResponse async = new AsyncResponse();
        // The payload length is cast to a byte, so an array longer than 255 bytes sends a length
        // that has wrapped around. For example, 300 bytes would be declared as 44. A null array
        // throws before anything is sent.
        Packet2 km = MessageFactory.setProperty(dev, target, (byte)(value.Length), value, Config);
        SendRequest(dev, km, async);

        return async;
    }
    /// <summary>
    /// Sets a property. This is for internal use only.
    /// </summary>
    /// <param name="dev">Device.</param>
    /// <param name="target">16-bit property id.</param>
    /// <param name="value">Value</param>
    /// <returns>Asynchronous response of the command.</returns>
    public BoolResponse SetProperty(RoutedMessage dev, UInt16 target, byte[] value)
    {
        BoolResponse async = new BoolResponse();
        Packet2 km = MessageFactory.setProperty(dev, target, (byte)(value.Length), value, Config);
        SendRequest(dev, km, async);
        return async;
    }
    /// <summary>
    /// Queries the payload property of the device.
    /// </summary>
    /// <param name="dev">Device.</param>
    /// <returns>Status of the query.</returns>
    public StatusView SendDefaultPayload(IMessage dev)
    {
        // Property 656 is the payload property. The byte sent is DataBlob.DefaultSize, and the
        // reply is wrapped in a StatusView.
        DataResponseHandler3 async = SendFixtureLevel(dev, 656, DataBlob.DefaultSize);
        return new StatusView(async);
    }

    /// <summary>
    /// Writes the payload property of the device.
    /// </summary>
    /// <param name="dev">Device.</param>
    /// <param name="payload">The new payload</param>
    /// <returns>Asynchronous response of the command.</returns>
    public AsyncResponse SendPayload(IMessage dev, DataBlob payload)
    {
      // Writes to the same property 656 that SendDefaultPayload reads. A null payload, or null
      // payload data, throws before anything is sent.
      return SendFixtureData(dev, 656, payload.data);
    }

    /// <summary>
    /// Gets the i2c summary.
    /// </summary>
    /// <param name="dev">Device.</param>
    /// <returns>Async response of query.</returns>
    public DescriptorHandler QueryInfo2(IMessage dev)
    {
        DescriptorHandler async = new DescriptorHandler();
        Packet2 km = MessageFactory.getI2cSummary(dev, Config);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Get Identify Oblania device. This blinks the LEDs on a Oblania device.
    /// </summary>
    /// <param name="dev">EUI of the device to identify.</param>
    /// <returns>Async response of query.</returns>
    public DistinctCollector Identify(DeviceAddress2 dev)
    {
        // Identify uses Send with the device's address instead of SendRequest. The two Identify
        // overloads differ only in whether an enable mask is passed.
        DistinctCollector async = new DistinctCollector();
        Packet2 km = MessageFactory.identifyRQ(dev, Config);
        Send(km, dev.Address, async);

        return async;
    }

    /// <summary>
    /// Get Identify Oblania device. This blinks or cancels blink of the LEDs on a Oblania device.
    /// </summary>
    /// <param name="dev">EUI of the device to identify.</param>
    /// <param name="enableMask">Bitmask of 1s to turn on the LEDs. 0 to turn off the LEDs.</param>
    /// <returns>Async response of query.</returns>
    public DistinctCollector Identify(DeviceAddress2 dev, byte enableMask)
    {
        DistinctCollector async = new DistinctCollector();
        // An enableMask of 0 stops the blinking; set bits turn the LEDs on.
        Packet2 km = MessageFactory.identifyRQ(dev, enableMask, Config);
        Send(km, dev.Address, async);

        return async;
    }

    /// <summary>
    /// Get Channel Data for the specific oblania device.
    /// </summary>
    /// <param name="dev">EUI of the device to get color.</param>
    /// <param name="arguments">Approach arguments.</param>
    /// <returns>Asynchronous interface to get query response.</returns>
    public ExistsStatusHandler ApproachColor(DeviceAddress2 dev, ChannelAddress arguments)
    {
        ExistsStatusHandler async = new ExistsStatusHandler();
        // The approach arguments are passed after Config, which is a different argument order from
        // most factory calls in this class.
        Packet2 km = MessageFactory.commandColorApproach(dev, Config, arguments);
        Send(km, dev.Address, async);

        return async;
    }

    /// <summary>
    /// Gets the color.
    /// </summary>
    /// <returns>The color.</returns>
    /// <param name="dev">Dev.</param>
    /// <param name="telemetry">If set to <c>true</c> telemetry.</param>
    public ProductInfoHandler2 QueryColor(DeviceAddress2 dev, bool telemetry = false)
    {
        ProductInfoHandler2 async = new ProductInfoHandler2();
        // Telemetry is off by default.
        Packet2 km = MessageFactory.commandColorQuery(dev, Config, telemetry);
        Send(km, dev.Address, async);

        return async;
    }

    /// <summary>
    /// Get Measured Channel Values for the specific oblania device.
    /// </summary>
    /// <param name="dev">EUI of the device to get color.</param>
    /// <returns>Asynchronous interface to get query response.</returns>
    public ErrorResponse QueryConfig(IMessage dev)
    {
        ErrorResponse async = new ErrorResponse();
        // Despite its name, this method builds a channel-measurement request.
        Packet2 km = MessageFactory.measureChannels(dev, Config);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Get Datapoint Message
    /// </summary>
    /// <param name="datapoint">Datapoint to send.</param>
    /// <returns>Asynchronous interface to get query response.</returns>
    public BlockResponse2 SendDatapoint(BlockData datapoint)
    {
        BlockResponse2 async = new BlockResponse2();
        Packet2 km = MessageFactory.sendDatapointMsg(datapoint, Config);
        // Address 0 is passed because a datapoint message is not tied to any one device.
        Send(km, (UInt64)0, async);

        return async;
    }

    /// <summary>
    /// Get Perf Stats for the specific oblania device.
    /// </summary>
    /// <param name="dev">EUI of the device to get stats.</param>
    /// <param name="type">Type of stats.</param>
    /// <returns>Asynchronous interface to get query response.</returns>
    public SettingsHandler UploadPerfStats(RoutedMessage dev, ProtocolEnums.TFadeValueType type)
    {
        SettingsHandler async = new SettingsHandler();
        Packet2 km = MessageFactory.commandPerfStatsUpload(dev, type, Config);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Get fade/appr/manage profile property value
    /// </summary>
    /// <param name="dev">EUI of the device to set property.</param>
    /// <returns>Asynchronous interface to see when command has been acknowledged.</returns>
    public BodyResponse QueryFadeProperties(DeviceAddress2 dev)
    {
        BodyResponse async = new BodyResponse();
        Packet2 km = MessageFactory.commandFadePropertiesQuery(dev, Config);
        Send(km, dev.Address, async);

        return async;
    }

    /// <summary>
    /// Get the max power
    /// </summary>
    /// <param name="dev">EUI of the device to set max power.</param>
    /// <returns>Asynchronous interface to see when command has been acknowledged.</returns>
    public MaxPowerResponse QueryFadeStep(DeviceAddress2 dev, ushort profile)
    {
        MaxPowerResponse async = new MaxPowerResponse();
        // Despite its name, this method sends a max-power query for the given profile.
        Packet2 km = MessageFactory.commandMaxPowerQuery(dev, Config, profile);
        Send(km, dev.Address, async);

        return async;
    }

    /// <summary>
    /// Set max power lamp profile (not fixture)
    /// </summary>
    /// <param name="dev">EUI of the device to set max power.</param>
    /// <param name="profile">Lamp profile</param>
    /// <returns>Asynchronous interface to see when command has been acknowledged.</returns>
    public HeaderCollectorHandler SetMaxPowerLamp(DeviceAddress2 dev, ushort profile)
    {
        HeaderCollectorHandler async = new HeaderCollectorHandler();
        Packet2 km = MessageFactory.commandMaxPowerLampSet(dev, Config, profile);
        Send(km, dev.Address, async);

        return async;
    }

    /// <summary>
    /// Get the error information
    /// </summary>
    /// <param name="dev">EUI of the device to set max power.</param>
    /// <returns>Asynchronous interface to see when command has been acknowledged.</returns>
    public ErrorInfoResponse QueryErrorInformation(DeviceAddress2 dev)
    {
        ErrorInfoResponse async = new ErrorInfoResponse();
        Packet2 km = MessageFactory.commandErrorInformationQuery(dev, Config);
        Send(km, dev.Address, async);

        return async;
    }

    /// <summary>
    /// Get the reset information
    /// </summary>
    /// <param name="dev">EUI of the device to set max power.</param>
    /// <returns>Asynchronous interface to see when command has been acknowledged.</returns>
    public FragmentCollectorHandler QueryResetInformation(DeviceAddress2 dev)
    {
        FragmentCollectorHandler async = new FragmentCollectorHandler();
        Packet2 km = MessageFactory.commandResetInformationQuery(dev, Config);
        Send(km, dev.Address, async);

        return async;
    }

    /// <summary>
    /// Get IO Filter
    /// </summary>
    /// <param name="dev">EUI of the device to set max power.</param>
    /// <param name="filter">Filter.</param>
    /// <returns>Asynchronous interface to see when command has been acknowledged.</returns>
    public DeviceIdentityHandler SetIoFilter(IMessage dev, ClientContext filter)
    {
        DeviceIdentityHandler async = new DeviceIdentityHandler();
        // The IO filter command is built without Config, unlike most commands in this class.
        Packet2 km = MessageFactory.commandIoFilter(dev, filter);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Set the emergency state.
    /// </summary>
    /// <param name="dev">Device to send command</param>
    /// <param name="state">Emergency state</param>
    public AsyncResponse SetEmergencyState(IMessage dev, ProtocolEnums.TEmergencyState state)
    {
        AsyncResponse async = new AsyncResponse();
        // The third argument is always 0u here, so callers cannot set it.
        Packet2 km = MessageFactory.commandEmergencyState(dev, state, 0u);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Set the emergency configuration.
    /// </summary>
    /// <param name="dev">Device to send command</param>
    /// <param name="cfg">Emergency configuration</param>
    public BoolResponse SetEmergencyConfig(IMessage dev, ProtocolEnums.TEmergencyCfg cfg)
    {
        BoolResponse async = new BoolResponse();
        Packet2 km = MessageFactory.commandEmergencyCfg(dev, cfg, Config);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Check emergency.
    /// </summary>
    /// <param name="dev">Device to send command</param>
    /// <param name="check">Check flag</param>
    public BoolResponse SetEmergencyFlag(IMessage dev, Boolean check)
    {
        BoolResponse async = new BoolResponse();
        Packet2 km = MessageFactory.commandCheckEmergency(dev, check, Config);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Get query response for multicast read.
    /// </summary>
    /// <param name="dev">EUI of the device to do multicast query on.</param>
    /// <param name="addr">Address to read.</param>
    /// <returns>async response.</returns>
    public MulticastReadResponse SendWithDelay(RoutedMessage dev, UInt16 addr)
    {
        MulticastReadResponse async = new MulticastReadResponse();
        Packet2 km = MessageFactory.applyMorn(dev, addr, Config);
        // A multicast read can involve replies from several devices, so it gets a 60000 ms
        // timeout, the longest in this class.
        async.SetCustomTimeout(60000);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Restore factory settings.
    /// </summary>
    /// <param name="dev">Device to send command</param>
    public ModelResponseHandler SendStartup(IMessage dev)
    {
        ModelResponseHandler async = new ModelResponseHandler();
        Packet2 km = MessageFactory.commandRestoreFactory(dev, Config);
        // Restoring factory settings waits up to 6000 ms for the reply. The same timeout is used
        // for the other reset and startup commands below.
        async.SetCustomTimeout(6000);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Reset with mode
    /// </summary>
    /// <param name="dev">Device to send command</param>
    /// <param name="mode">Reset mode</param>
    public BoolResponse SetStartupConfig(IMessage dev, ProtocolEnums.TStartupConfig mode)
    {
        BoolResponse async = new BoolResponse();
        Packet2 km = MessageFactory.commandStartupConfig(dev, mode, Config);
        async.SetCustomTimeout(6000);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Reset with preserve sig
    /// </summary>
    /// <param name="dev">Device to send command</param>
    public MetadataHandler ResetPreserveSignature(RoutedMessage dev)
    {
        MetadataHandler async = new MetadataHandler();
        Packet2 km = MessageFactory.commandResetPreserveSig(dev, Config);
        async.SetCustomTimeout(6000);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Clear the I2C error.
    /// </summary>
    /// <param name="dev">Device to send command</param>
    public ClearI2cErrorResponse SendStatusRequest(IMessage dev)
    {
        ClearI2cErrorResponse async = new ClearI2cErrorResponse();
        Packet2 km = MessageFactory.commandClearI2cError(dev, Config);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Set Master Password
    /// </summary>
    /// <param name="dev">EUI of the device to set password.</param>
    /// <param name="bEnable">Enable password</param>
    /// <param name="password">16byte password</param>
    /// <returns>Asynchronous interface to see when command has been acknowledged.</returns>
    public BoolResponse SendKeyedCommand(IMessage dev, Boolean bEnable, byte[] password)
    {
        // The password must be exactly 16 bytes. Any other length throws before a request is
        // built, and a null array throws when its length is read.
        if (password.Length != 16)
            throw new Exception(StringTable.Resolve(29065));

        BoolResponse async = new BoolResponse();
        Packet2 km = MessageFactory.commandSecuritySetMasterPassword(dev, bEnable, password, Config);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Sets a property. This is for internal use only.
    /// </summary>
    /// <param name="dev">Device.</param>
    /// <param name="value">Value</param>
    /// <returns>Asynchronous response of the command.</returns>
    public AsyncResponse SendTimestamp(IMessage dev, uint value)
    {
        AsyncResponse async = new AsyncResponse();
        // Sends the value through the setProperty overload that takes no property id.
        Packet2 km = MessageFactory.setProperty(dev, value, Config);
        SendRequest(dev, km, async);
        return async;
    }

    /// <summary>
    /// Gets the fixture instance current working profile.
    /// </summary>
    /// <param name="dev">Device.</param>
    /// <returns>Profile Operating Point</returns>
    public CounterResponseHandler QueryVersion2(IMessage dev)
    {
        CounterResponseHandler async = new CounterResponseHandler();
        Packet2 km = MessageFactory.commandCWP(dev, Config);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Get Datapoint Query.
    /// </summary>
    /// <param name="dev">Device.</param>
    /// <returns>Asynchronous interface to see when command has been acknowledged.</returns>
    public DatapointQueryResponse QueryEui64Info(DeviceAddress2 dev)
    {
        DatapointQueryResponse async = new DatapointQueryResponse();
        Packet2 km = MessageFactory.getDatapointQuery(dev, Config);
        Send(km, dev.Address, async);

        return async;
    }

    /// <summary>
    /// Set io Test to emulate io triggers
    /// </summary>
    /// <param name="address">Device.</param>
    /// <param name="states">IO states</param>
    /// <returns>Asynchronous response of the command.</returns>
    public BoolResponse SendAnalogIo(DeviceAddress2 address, List<GpioState> states)
    {
        BoolResponse async = new BoolResponse();
        // The analog IO commands are sent through a RoutedMessage built on the ANALOG_IO
        // interface, using the address's endpoint and profile.
        IMessage dev = new RoutedMessage(address, address.Endpoint, address.Profile, MessageFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO);
        Packet2 km = MessageFactory.commandIoTest(dev, states, Config);
        // Emulating IO triggers waits up to 8000 ms for the reply.
        async.SetCustomTimeout(8000);
        Send(km, address.Address, async);

        return async;
    }

    /// <summary>
    /// Recall a setting.
    /// </summary>
    /// <param name="dev">Device to send command</param>
    /// <param name="setting">Setting to recall</param>
    public BoolResponse RecallSetting(IMessage dev, byte setting)
    {
        BoolResponse async = new BoolResponse();
        Packet2 km = MessageFactory.commandRecallSetting(dev, setting, Config);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Update analog IO data from the device
    /// </summary>
    public BoolResponse SendAnalogIoDefault(DeviceAddress2 address)
    {
        BoolResponse async = new BoolResponse();
        // Waits up to 5500 ms for the analog IO status.
        async.SetCustomTimeout(5500);
        IMessage dev = new RoutedMessage(address, address.Endpoint, address.Profile, MessageFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO);
        Packet2 km = MessageFactory.commandAioStatus(dev, Config);
        Send(km, address.Address, async);

        return async;
    }

    /// <summary>
    /// Set IO mapping to analog profile operation
    /// </summary>
    /// <param name="dev">Oblania device</param>
    /// <param name="profile">Analog profile type</param>
    /// <param name="value">Mapping value</param>
    public BoolResponse SendAnalogProfile(IMessage dev, AnalogProfile profile, int value)
    {
        BoolResponse async = new BoolResponse();
        // Unknown profiles throw inside the mapping before any packet is built.
        ProtocolEnums.DmxFixtureType type = OblaniaAnalogProfileToDmxType(profile);
        Packet2 km = MessageFactory.commandAnalogIoMapping(dev, type, value, Config);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Set IO mapping to analog profile operation, with customized voltage settings
    /// </summary>
    /// <param name="dev">Oblania device</param>
    /// <param name="profile">Analog profile type</param>
    /// <param name="invertI">Invert intensity</param>
    /// <param name="value">Mapping value</param>
    public BoolResponse SendAnalogProfileFlagged(IMessage dev, AnalogProfile profile, Boolean invertI, int value)
    {
        BoolResponse async = new BoolResponse();
        ProtocolEnums.DmxFixtureType type = OblaniaAnalogProfileToDmxType(profile);
        // The fourth argument is always true here. Only the intensity-invert flag and the mapping
        // value come from the caller.
        Packet2 km = MessageFactory.commandAnalogIoCustomizedMapping(dev, type, invertI, true, value, Config);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Set IO override mode.
    /// </summary>
    /// <param name="dev">Oblania device</param>
    /// <param name="priority">Enable the priority tag</param>
    public BoolResponse QueryDmxOptions(DeviceAddress2 dev, bool priority)
    {
        // The device address is wrapped in a RoutedMessage so SendRequest can be used. The same
        // pattern is used in the methods below.
        RoutedMessage analogIODev = new RoutedMessage(dev);

        BoolResponse async = new BoolResponse();
        // Starts with no options set; the priority tag is added only when priority is true.
        ProtocolEnums.DmxOptions options = 0;
        if (priority == true)
            options = ProtocolEnums.DmxOptions.ENABLE_PRIORITY_TAG;

        Packet2 km = MessageFactory.commandDmxOptions(analogIODev, options, Config);
        SendRequest(analogIODev, km, async);

        return async;
    }

    /// <summary>
    /// Steering Mode.
    /// </summary>
    /// <param name="dev">Oblania device</param>
    public ConfigurationHandler2 QuerySteeringMode(DeviceAddress2 dev)
    {
        RoutedMessage analogIODev = new RoutedMessage(dev);

        ConfigurationHandler2 async = new ConfigurationHandler2();
        Packet2 km = MessageFactory.commandSteeringMode(analogIODev, Config);
        SendRequest(analogIODev, km, async);

        return async;
    }

    /// <summary>
    /// Set emergency Timer.
    /// </summary>
    /// <param name="dev">Oblania device</param>
    /// <param name="timer">Timer value</param>
    public BoolResponse SetEmergencyTimer(DeviceAddress2 dev, uint timer)
    {
        RoutedMessage analogIODev = new RoutedMessage(dev);

        BoolResponse async = new BoolResponse();
        Packet2 km = MessageFactory.commandSetEmergencyTimer(analogIODev, timer, Config);
        SendRequest(analogIODev, km, async);

        return async;
    }

    /// <summary>
    /// Get Mspp.
    /// </summary>
    /// <param name="dev">Oblania device</param>
    public MsppResponse GetMspp(DeviceAddress2 dev)
    {
        RoutedMessage analogIODev = new RoutedMessage(dev);

        MsppResponse async = new MsppResponse();
        Packet2 km = MessageFactory.commandGetMspp(analogIODev, Config);
        SendRequest(analogIODev, km, async);

        return async;
    }

    /// <summary>
    /// Convert analog profile to dmx fixture types.
    /// </summary>
    /// <param name="profile"></param>
    private static ProtocolEnums.DmxFixtureType OblaniaAnalogProfileToDmxType(AnalogProfile profile)
    {
        switch (profile)
        {
            case AnalogProfile.Intensity:
                return ProtocolEnums.DmxFixtureType.FIXTURE_TYPE_I8BIT;
            case AnalogProfile.RGB:
                return ProtocolEnums.DmxFixtureType.FIXTURE_TYPE_RGB8BIT;
            case AnalogProfile.RGBI:
                return ProtocolEnums.DmxFixtureType.FIXTURE_TYPE_RGBI8BIT;
            case AnalogProfile.RGBW:
                return ProtocolEnums.DmxFixtureType.FIXTURE_TYPE_RGBW8BIT;
            case AnalogProfile.Cct:
                return ProtocolEnums.DmxFixtureType.FIXTURE_TYPE_CCT8BIT;
            case AnalogProfile.Ccti:
                return ProtocolEnums.DmxFixtureType.FIXTURE_TYPE_CCTI8BIT;
            case AnalogProfile.CctDuvI:
                return ProtocolEnums.DmxFixtureType.FIXTURE_TYPE_CCTDUVI8BIT;
            case AnalogProfile.Photocell:
                return ProtocolEnums.DmxFixtureType.FIXTURE_TYPE_LC8BIT;
            case AnalogProfile.Vibrancy:
                return ProtocolEnums.DmxFixtureType.FIXTURE_TYPE_VIBRANCY8BIT;
            case AnalogProfile.IV:
                return ProtocolEnums.DmxFixtureType.FIXTURE_TYPE_IV8BIT;
            case AnalogProfile.CctV:
                return ProtocolEnums.DmxFixtureType.FIXTURE_TYPE_CCTV8BIT;
            case AnalogProfile.CctIV:
                return ProtocolEnums.DmxFixtureType.FIXTURE_TYPE_CCTIV8BIT;
            case AnalogProfile.CctDuvIV:
                return ProtocolEnums.DmxFixtureType.FIXTURE_TYPE_CCTDUVIV8BIT;
            case AnalogProfile.XYIV:
                return ProtocolEnums.DmxFixtureType.FIXTURE_TYPE_XYIV8BIT;
            case AnalogProfile.MasterI:
                return ProtocolEnums.DmxFixtureType.FIXTURE_TYPE_BOOST8BIT;
            default:
                throw new Exception(StringTable.Resolve(29075));
        }
    }

    /// <summary>
    /// Get Output Command.
    /// </summary>
    /// <param name="dev">Oblania device</param>
    public BoolResponse GetOutputEnable(DeviceAddress2 dev)
    {
        BoolResponse async = new BoolResponse();
        Packet2 km = MessageFactory.commandGetOutputEnable(dev, Config);
        // Waits up to 6000 ms for the output-enable reply.
        async.SetCustomTimeout(6000);
        Send(km, dev.Address, async);

        return async;
    }

    /// <summary>
    /// Sets a multiple set properties and responds to the command ack. This is for internal use only.
    /// </summary>
    /// <param name="dev">Device.</param>
    /// <param name="properties">16-bit property ids and values.</param>
    /// <returns>Asynchronous response of the command.</returns>
    public BoolResponse SetMultipleProperties(IMessage dev, List<Tuple<int, UInt16>> properties)
    {
        BoolResponse async = new BoolResponse();
        // Each tuple is a property id paired with a 16-bit value. All of them go to the device in
        // one packet, and one acknowledgement covers them all.
        Packet2 km = MessageFactory.commandMultipleSetPropertyToDeviceWithResponse(dev, properties, Config);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Sets a 16 bit property in optional I2C node and responds to the command ack and response.
    /// </summary>
    /// <param name="dev">Oblania device</param>
    /// <param name="addr">Node address to write, can be zero if targeting this node</param>
    /// <param name="value">Node 16bit value</param>
    public BoolResponse WriteI2cNode16Bit(IMessage dev, byte addr, UInt16 value)
    {
        BoolResponse async = new BoolResponse();
        Packet2 km = MessageFactory.commandRequestWriteI2CNode16BitWithResponse(dev, addr, value, Config);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Query the in-motion state of an optional I2C node.
    /// </summary>
    /// <param name="dev">Oblania device</param>
    /// <param name="addr">Node address</param>
    public ObjectHandler QueryInMotion(IMessage dev, byte addr)
    {
        ObjectHandler async = new ObjectHandler();
        Packet2 km = MessageFactory.commandInMotionQuery(dev, addr, Config);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Start Flicker Test.
    /// </summary>
    /// <param name="dev">Oblania device</param>
    /// <param name="test">Flicker test settings</param>
    public FlickerTestResponse StartFlickerTest(IMessage dev, DeviceInfo test)
    {
        FlickerTestResponse async = new FlickerTestResponse();
        Packet2 km = MessageFactory.setStartFlickerTest(dev, test, Config);
        SendRequest(dev, km, async);

        return async;
    }

	/// <summary>
	/// Overrides or Resumes MIG fades
	/// </summary>
	public BoolResponse QueryFixtureUintFlag(DeviceAddress2 dev, uint value, bool resume)
	{
        BoolResponse async = new BoolResponse();
        // Tells the device whether to override or resume fades, depending on resume. The packet is
        // sent directly to the device's address.
        Packet2 km = MessageFactory.commandMigFade(new RoutedMessage(dev), value, resume, Config);
        Send(km, dev.Address, async);

		return async;
	}

    /// <summary>
    /// Get IVT Summary
    /// </summary>
    /// <param name="dev">Oblania device</param>
    public IvtSummaryResponse GetIvtSummary(DeviceAddress2 dev)
    {
        IvtSummaryResponse async = new IvtSummaryResponse();
        Packet2 km = MessageFactory.commandGetIvtSummary(dev, Config);
        Send(km, dev.Address, async);

        return async;
    }

    /// <summary>
    /// Get IVT Summary By Addr
    /// </summary>
    /// <param name="dev">Oblania device</param>
    public IvtSummaryByAddrResponse GetIvtSummaryByAddr(DeviceAddress2 dev)
    {
        IvtSummaryByAddrResponse async = new IvtSummaryByAddrResponse();
        Packet2 km = MessageFactory.commandGetIvtSummaryByAddr(dev, Config);
        Send(km, dev.Address, async);

        return async;
    }

    /// <summary>
    /// Reset lumen maintenance.
    /// </summary>
    /// <param name="dev">Device to set lumen maintenance.</param>
    /// <returns>Asynchronous interface to see when command has been acknowledged.</returns>
    public BoolResponse SendFixturePing(IMessage dev)
    {
        BoolResponse async = new BoolResponse();
        // Despite its name, this method resets lumen maintenance.
        Packet2 km = MessageFactory.commandResetLumenMaintenance(dev, Config);
        SendRequest(dev, km, async);

        return async;
    }

    /// <summary>
    /// Set Legacy Fixture Type.
    /// </summary>
    /// <param name="dev">Device</param>
    /// <param name="ft">Fixture Type</param>
    public PayloadHandler SetLegacyFixtureType(IMessage dev, ProtocolEnums.TLegacyFixtureType ft)
    {
        PayloadHandler async = new PayloadHandler();
        Packet2 km = MessageFactory.commandSetLegacyFt(dev, ft, Config);
        // Changing the legacy fixture type waits up to 10000 ms for the reply.
        async.SetCustomTimeout(10000);
        SendRequest(dev, km, async);

        return async;
    }


}
