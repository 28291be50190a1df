/*
 * Builds device commands through CommandFactory, nearly always with the shared Session, and sends
 * them with SendPacket, handing back the handler that will receive the device's reply. Most
 * methods return that handler at once, without waiting, so the caller decides when to wait on it.
 * SetIds, SetAnalogOutput and SetContent are the blocking exceptions: they send a series of
 * messages, wait on each one, and stop at the first reply whose oblaniaStatus is nonzero.
 * SetLampStateBroadcast briefly changes the shared CommandFactory.BroadcastAck setting around a
 * single send. BuildPayloadMessages and BuildShowInstruction only build data and send nothing.
 */
using System;
using System.Collections.Generic;

using Oblania.Controller.Response;

public partial class OblaniaClient : IDeviceController, IDisposable
{
    /// <summary>
    /// Sends the ID list in batches of three and blocks the calling thread on every batch before it
    /// sends the next one.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public StatusHandler3 SetIds(ClientDeviceWrapper target, List<Guid> deviceIds)
    {
        // If deviceIds is empty the loop never runs, and this handler is returned without any
        // packet having been sent through it.
        StatusHandler3 result = new StatusHandler3();

        for (int i = 0; i < deviceIds.Count; i += 3)
        {
            // The final batch takes whatever is left. With 7 IDs the batches start at i = 0, 3 and
            // 6; at i = 6, 6 + 3 > 7, so count = 7 - 6 = 1. With 6 IDs, at i = 3 the test 6 > 6 is
            // false, so count = 3 and the loop ends after two batches.
            bool isLast = i + 3 > deviceIds.Count;
            int count = isLast ? deviceIds.Count - i : 3;
            // GetRange copies only the IDs of the current batch, starting at i and taking count
            // entries, which stays inside the list because count never exceeds what remains.
            CommandMessage message = CommandFactory.BuildSetIds(target, deviceIds.GetRange(i, count), Session);

            // Each batch gets a fresh handler, so after the loop it holds the reply to the last
            // batch sent.
            result = new StatusHandler3();
            SendPacket(target, message, result);
            // Waiting here keeps the batches strictly in order: the next batch is not built until
            // this reply has arrived.
            result.WaitForComplete();

            // A nonzero status ends the run early and returns the failing reply; the batches
            // before it have already been sent, and no later batch is sent.
            if (result.Status.oblaniaStatus != 0)
            {
                return result;
            }
        }
        return result;
    }

    public StatusHandler3 ClearIds(ClientDeviceWrapper target)
    {
        // Like most methods below, this sends and returns at once; the caller must wait on the
        // handler to see the reply.
        StatusHandler3 result = new StatusHandler3();
        CommandMessage message = CommandFactory.BuildClearIds(target, Session);

        SendPacket(target, message, result);

        return result;
    }

    public GuidListResponseHandler SendWithTimeout(ClientDeviceWrapper target)
    {
        GuidListResponseHandler result = new GuidListResponseHandler();

        // The custom timeout is set before SendPacket so that it already applies when the reply to
        // this query is awaited.
        result.SetCustomTimeout(3000);

        CommandMessage message = CommandFactory.BuildGuidListQuery(target, Session);

        SendPacket(target, message, result);

        return result;
    }

    public StatusHandler3 SetDimmerPhase(ClientDeviceWrapper target, ProtocolEnums.TDimmerPhaseMode phaseMode)
    {
        StatusHandler3 result = new StatusHandler3();

        CommandMessage message = CommandFactory.BuildDimmerPhase(target, phaseMode, Session);

        SendPacket(target, message, result);

        return result;
    }

    public ManifestHandler SetInterfaceEntry(DeviceAddress target, DiagnosticCommand diagType, ProtocolEnums.InterfaceType iface = ProtocolEnums.InterfaceType.None)
    {
        // The reply handler is filled through diagnosticTarget, the wrapper built below, not
        // through the plain address passed in.
        ManifestHandler result = new ManifestHandler();

        // Conform interface with specific packet targeting requirements
        CommandFactory.OBLANIA_MESSAGE_INTERFACE messageInterface = CommandFactory.OBLANIA_MESSAGE_INTERFACE.Zigbee;
        // When no interface is given, the diagnostic command picks one. DC_ZIG_GET_MAC and
        // DC_FACTORY_RESET go to KEYPAD, DC_CTM_MEMS_TEST goes to TRIAC, and every other command
        // goes to Zigbee.
        if (iface == ProtocolEnums.InterfaceType.None)
        {
            switch (diagType.CommandCode)
            {
                case ProtocolEnums.TDCDiagnosticCommandCode.DC_ZIG_GET_MAC:
                    messageInterface = CommandFactory.OBLANIA_MESSAGE_INTERFACE.KEYPAD;
                    break;
                case ProtocolEnums.TDCDiagnosticCommandCode.DC_FACTORY_RESET:
                    messageInterface = CommandFactory.OBLANIA_MESSAGE_INTERFACE.KEYPAD;
                    break;
                case ProtocolEnums.TDCDiagnosticCommandCode.DC_CTM_MEMS_TEST:
                    messageInterface = CommandFactory.OBLANIA_MESSAGE_INTERFACE.TRIAC;
                    break;

                default:
                    messageInterface = CommandFactory.OBLANIA_MESSAGE_INTERFACE.Zigbee;
                    break;
            }
        }
        else
        {
            // An explicit interface always overrides the command-based choice, even for the three
            // command codes listed above.
            messageInterface = DeviceConverter.ToMessageInterface(iface);
        }

        // The address is wrapped with the chosen message interface, so the built packet is routed
        // to that interface of the device.
        ClientDeviceWrapper diagnosticTarget = new ClientDeviceWrapper(target, 0, 0, messageInterface);

        // The destination MAC is copied from the target's own deviceMacAddress onto the wrapper
        // before the message is built from it.
        diagnosticTarget.destinationMACAddress = target.deviceMacAddress;

        CommandMessage diagReq = CommandFactory.BuildInterfaceEntry(diagnosticTarget, Session, diagType);

        // Both the message and the send use diagnosticTarget, so they agree on the interface and
        // the MAC.
        SendPacket(diagnosticTarget, diagReq, result);

        return result;
    }

    public GenericHandler SetRouteIds(DeviceTarget target, byte fadeDirection, ushort[] overrideValues)
    {
        GenericHandler resp = new GenericHandler();

        // SetRouteIds and SendRegisterBlockAlt build the same message with the same arguments;
        // they differ only in the handler type that reads the reply.
        CommandMessage req = CommandFactory.BuildRouteIds(target, fadeDirection, overrideValues, Session);

        SendPacket(target, req, resp);

        return resp;
    }

    public StatusHandler3 SendRegisterBlockAlt(DeviceTarget target, byte fadeDirection, ushort[] overrideValues)
    {
        StatusHandler3 resp = new StatusHandler3();

        // Same request as SetRouteIds, but with a StatusHandler3, so the reply is read as a status
        // rather than through a GenericHandler.
        CommandMessage req = CommandFactory.BuildRouteIds(target, fadeDirection, overrideValues, Session);

        SendPacket(target, req, resp);

        return resp;
    }

    public GenericHandler SetRouteKey(DeviceTarget target, byte[] payload)
    {
        GenericHandler genericHandler = new GenericHandler();

        // Unlike most builders here, BuildRouteKey takes no Session; the route cache, log, stats
        // and flags builders, and the controller-mode builders, take none either.
        CommandMessage message = CommandFactory.BuildRouteKey(target, payload);

        SendPacket(target, message, genericHandler);

        return genericHandler;
    }

    public PayloadHandler GetRouteCache(DeviceTarget target)
    {
        PayloadHandler resp = new PayloadHandler();

        // The reply is read by a PayloadHandler; this method only sends the query and returns.
        CommandMessage message = CommandFactory.BuildRouteCacheQuery(target);

        SendPacket(target, message, resp);

        return resp;
    }

    public AccountHandler GetRouteLog(DeviceTarget target)
    {
        AccountHandler response = new AccountHandler();

        CommandMessage message = CommandFactory.BuildRouteLogQuery(target);

        SendPacket(target, message, response);

        return response;
    }

    public AddressHandler GetRouteStats(DeviceTarget target)
    {
        AddressHandler response = new AddressHandler();

        CommandMessage message = CommandFactory.BuildRouteStatsQuery(target);

        SendPacket(target, message, response);

        return response;
    }

    public WrappedResponseHandler QueryShow(DeviceTarget target)
    {
        WrappedResponseHandler response = new WrappedResponseHandler();

        // Show queries and settings go through the wrapped-message builders. The returned
        // WrappedResponseHandler receives the reply.
        CommandMessage message = CommandFactory.BuildWrappedQuery(target, Session);

        SendPacket(target, message, response);

        return response;
    }

    public StatusHandler3 SendShowSettings(DeviceTarget target, WrappedBlock block)
    {
        StatusHandler3 result = new StatusHandler3();

        CommandMessage message = CommandFactory.BuildShowSettings(target, block, Session);

        SendPacket(target, message, result);

        return result;
    }

    public StatusHandler3 SendShowSchedule(DeviceTarget target, ShowSchedule schedule)
    {
        StatusHandler3 result = new StatusHandler3();

        // The whole ShowSchedule object goes to the builder in a single message, unlike the
        // chunked content methods further down.
        CommandMessage message = CommandFactory.BuildShowSchedule(target, schedule, Session);

        SendPacket(target, message, result);

        return result;
    }

    public LampStateResponse QueryLampState(DeviceTarget target)
    {
        LampStateResponse result = new LampStateResponse();

        CommandMessage message = CommandFactory.BuildLampStateQuery(target, Session);

        SendPacket(target, message, result);

        return result;
    }

    public GenericHandler SetRouteFlags(DeviceTarget target, byte first, byte second)
    {
        GenericHandler result = new GenericHandler();

        CommandMessage message = CommandFactory.BuildRouteFlags(target, first, second);

        SendPacket(target, message, result);

        return result;
    }

    public StatusHandler3 SetNetworkInterface(DeviceTarget target, ProtocolEnums.TNetworkInterfaceType infType, bool setAsStatic, uint ipAddress, uint subnetMask, uint gateway)
    {
        StatusHandler3 result = new StatusHandler3();

        // The IP address, subnet mask and gateway are passed as raw uint values together with
        // setAsStatic; this method does no checking or conversion of them.
        CommandMessage setNetworkIfTypeReq = CommandFactory.BuildNetworkInterface(target, infType, setAsStatic, ipAddress, subnetMask, gateway, Session);

        SendPacket(target, setNetworkIfTypeReq, result);

        return result;
    }

    public TokenHandler GetNetworkInterface(DeviceTarget target, ProtocolEnums.TNetworkInterfaceType infType)
    {
        TokenHandler result = new TokenHandler();

        // The query names one interface type, so each interface must be queried separately.
        CommandMessage getNetworkIfTypeReq = CommandFactory.BuildNetworkInterfaceQuery(target, infType, Session);

        SendPacket(target, getNetworkIfTypeReq, result);

        return result;
    }

    public StatusHandler3 SetNetworkAddress(DeviceTarget target, ProtocolEnums.TNetworkInterfaceType infType, uint timeSinceBoot, uint timeout)
    {
        StatusHandler3 result = new StatusHandler3();

        // timeSinceBoot and timeout are passed through unchanged to the builder.
        CommandMessage setNetworkConnectReq = CommandFactory.BuildNetworkAddress(target, infType, timeSinceBoot, timeout, Session);

        SendPacket(target, setNetworkConnectReq, result);

        return result;
    }

    public NetworkAddressHandler GetNetworkAddress(DeviceTarget target, ProtocolEnums.TNetworkInterfaceType infType)
    {
        NetworkAddressHandler result = new NetworkAddressHandler();

        CommandMessage getNetworkConnectReq = CommandFactory.BuildNetworkAddressQuery(target, infType, Session);

        SendPacket(target, getNetworkConnectReq, result);

        return result;
    }

    public StatusHandler3 SetHostName(DeviceTarget target, string hostName)
    {
        StatusHandler3 result = new StatusHandler3();

        CommandMessage setHostNameReq = CommandFactory.BuildHostName(target, hostName, Session);

        SendPacket(target, setHostNameReq, result);

        return result;
    }

    public StatusHandler3 SetWifiCredentials(DeviceTarget target, string ssid, ProtocolEnums.TWiFiSecurityType securityType, ProtocolEnums.TWiFiWPAEncryptionType encryptionType)
    {
        StatusHandler3 result = new StatusHandler3();

        // Only the SSID and the security and encryption types are passed here.
        CommandMessage setNetworkConnectReq = CommandFactory.BuildWifiCredentials(target, ssid, securityType, encryptionType, Session);

        SendPacket(target, setNetworkConnectReq, result);

        return result;
    }

    public GenericHandler SendRegisterData(DeviceTarget target, DmxFixtureFrame frame)
    {
        GenericHandler result = new GenericHandler();

        // target is passed as both of the first two arguments of BuildRegisterData.
        CommandMessage registerDataRequest = CommandFactory.BuildRegisterData(target, target, frame, Session);
        SendPacket(target, registerDataRequest, result);

        return result;
    }

    public StatusHandler3 ReloadCredentials(DeviceTarget target)
    {
        StatusHandler3 result = new StatusHandler3();

        CommandMessage reloadRequest = CommandFactory.BuildReloadCredentials(target, Session);

        SendPacket(target, reloadRequest, result);

        return result;
    }

    public GenericHandler SetDimmer(DeviceTarget target, DetailsData details)
    {
        GenericHandler result = new GenericHandler();

        CommandMessage dimmerRequest = CommandFactory.BuildDimmer(target, Session, details);

        SendPacket(target, dimmerRequest, result);

        return result;
    }

    public DetailsHandler2 GetDimmer(DeviceTarget target)
    {
        DetailsHandler2 result = new DetailsHandler2();

        CommandMessage dimmerQuery = CommandFactory.BuildDimmerQuery(target, Session);

        SendPacket(target, dimmerQuery, result);

        return result;
    }

    public GenericHandler SetControllerMode(DeviceTarget target, byte mode)
    {
        GenericHandler result = new GenericHandler();

        // Mode is a raw byte; no range is checked here.
        CommandMessage modeRequest = CommandFactory.BuildControllerMode(target, mode);

        SendPacket(target, modeRequest, result);

        return result;
    }

    public ControllerModeHandler GetControllerMode(DeviceTarget target)
    {
        ControllerModeHandler result = new ControllerModeHandler();

        CommandMessage modeQuery = CommandFactory.BuildControllerModeQuery(target);

        SendPacket(target, modeQuery, result);

        return result;
    }

    public StatusHandler3 SendSceneOptions(ClientDeviceWrapper target, DescriptorData descriptor)
    {
        StatusHandler3 result = new StatusHandler3();

        // The descriptor goes to the builder after Session, an argument order that differs from
        // most builders in this file.
        CommandMessage sceneOptionsRequest = CommandFactory.BuildSceneOptions(target, Session, descriptor);

        SendPacket(target, sceneOptionsRequest, result);

        return result;
    }

    public DescriptorHandler QueryLoad(ClientDeviceWrapper target)
    {
        DescriptorHandler result = new DescriptorHandler();

        CommandMessage loadQuery = CommandFactory.BuildLoadQuery(target, Session);

        SendPacket(target, loadQuery, result);

        return result;
    }

    /// <summary>
    /// Sends the filter as Show content, one chunk message at a time, and blocks on each one.
    /// </summary>
    [Obsolete("Don't await this! Use the async edition")]
    public StatusResultHandler SetAnalogOutput(ClientDeviceWrapper target, ContentInfo contentInfo, ContentFilter contentFilter)
    {
        StatusResultHandler result = new StatusResultHandler();

        // The filter is serialized with ToBytes and always sent as ContentType.Show; contentInfo
        // tells the builder how to split the bytes into messages.
        List<CommandMessage> messages = CommandFactory.BuildContentMessages(target, contentInfo, ProtocolEnums.ContentType.Show, contentFilter.ToBytes(), Session);

        foreach (CommandMessage message in messages)
        {
            // Each message gets a new handler with an 8000 timeout, so the handler returned at the
            // end holds the reply to the last message sent. An empty message list returns a
            // handler that was never sent.
            result = new StatusResultHandler();
            result.SetCustomTimeout(8000);
            SendPacket(target, message, result);
            result.WaitForComplete();
            // The first nonzero status stops the upload; the messages after it are never sent.
            if (result.Status.oblaniaStatus != 0)
            {
                return result;
            }
        }
        return result;
    }

    [Obsolete("Don't await this! Use the async edition")]
    public StatusResultHandler SetContent(DeviceTarget target, ushort chunkSize, ChunkLayout chunkLayout, byte[] bytes, ProtocolEnums.ContentType contentType)
    {
        StatusResultHandler result = new StatusResultHandler();
        // Same chunked upload as SetAnalogOutput, but the caller supplies the raw bytes and the
        // content type, and the ContentInfo is built here from chunkSize and chunkLayout.
        List<CommandMessage> messages = CommandFactory.BuildContentMessages(target, new ContentInfo(chunkSize, chunkLayout), contentType, bytes, Session);

        foreach (CommandMessage message in messages)
        {
            // A fresh handler per chunk keeps one chunk's reply from being mixed with the next;
            // the timeout is set again each time because the handler is new.
            result = new StatusResultHandler();
            result.SetCustomTimeout(8000);
            SendPacket(target, message, result);
            result.WaitForComplete();
            if (result.Status.oblaniaStatus != 0)
            {
                return result;
            }
        }
        return result;
    }

    public StatusHandler3 SetCredentialTimeout(DeviceTarget target, uint timeout)
    {
        StatusHandler3 result = new StatusHandler3();

        // The timeout value is passed straight to the builder, and nothing here rejects zero.
        CommandMessage timeoutRequest = CommandFactory.BuildCredentialTimeout(target, timeout, Session);

        SendPacket(target, timeoutRequest, result);

        return result;
    }

    public CredentialTimeoutHandler GetCredentialTimeout(DeviceTarget target)
    {
        CredentialTimeoutHandler result = new CredentialTimeoutHandler();

        CommandMessage timeoutQuery = CommandFactory.BuildCredentialTimeoutQuery(target, Session);

        SendPacket(target, timeoutQuery, result);

        return result;
    }

    public StatusHandler3 SetShowFilter(DeviceTarget target, ProtocolEnums.TShowFilterMode filterMode)
    {
        StatusHandler3 result = new StatusHandler3();

        // The filter mode is sent as given; GetShowFilter reads it back through a
        // FilterModeHandler.
        CommandMessage filterRequest = CommandFactory.BuildShowFilter(target, filterMode, Session);

        SendPacket(target, filterRequest, result);

        return result;
    }

    public FilterModeHandler GetShowFilter(DeviceTarget target)
    {
        FilterModeHandler result = new FilterModeHandler();

        CommandMessage filterQuery = CommandFactory.BuildShowFilterQuery(target, Session);

        SendPacket(target, filterQuery, result);

        return result;
    }

    public StatusHandler3 SetShow(DeviceTarget target, PreferencesData preferences)
    {
        StatusHandler3 result = new StatusHandler3();

        CommandMessage showRequest = CommandFactory.BuildShow(target, preferences, Session);

        SendPacket(target, showRequest, result);

        return result;
    }

    public PreferencesHandler GetShow(DeviceTarget target)
    {
        PreferencesHandler result = new PreferencesHandler();

        CommandMessage showQuery = CommandFactory.BuildShowQuery(target, Session);

        SendPacket(target, showQuery, result);

        return result;
    }

    public List<CommandMessage> BuildPayloadMessages(DeviceTarget target, ushort chunkSize, ProtocolEnums.ContentType contentType, ChunkLayout chunkLayout, byte[] bytes)
    {
        // Builds the same message list that SetContent would send, but sends nothing, so the
        // caller can send the messages one by one, for example with SendMessageWithResponse.
        return CommandFactory.BuildContentMessages(target, new ContentInfo(chunkSize, chunkLayout), contentType, bytes, Session);
    }

    public StatusResultHandler SendMessageWithResponse(DeviceTarget target, CommandMessage message)
    {
        // Sends any prebuilt message and returns the StatusResultHandler at once, with the default
        // timeout and no waiting.
        StatusResultHandler result = new StatusResultHandler();

        SendPacket(target, message, result);

        return result;
    }

    public GenericHandler SetLampStateTimed(DeviceTarget target, ushort stateId, ChunkLayout chunkLayout = null, uint bindingMask = 0, ushort userBindingMask = ushort.MaxValue, CommandPayload payload = null, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.AckGroup |
        ProtocolEnums.SetLampStateOptions.AckInd |
        ProtocolEnums.SetLampStateOptions.ClearNotifBits |
        ProtocolEnums.SetLampStateOptions.ResBootState)
    {
        GenericHandler result = new GenericHandler();

        // A chunk layout marks the lamp state as carrying data; with the default null layout,
        // isData is false.
        bool isData = !(chunkLayout == null);
        // The default options combine AckGroup, AckInd, ClearNotifBits and ResBootState, and
        // userBindingMask defaults to ushort.MaxValue.
        CommandMessage message = CommandFactory.BuildLampState(target, isData, stateId, chunkLayout, bindingMask, userBindingMask, payload, options, Session);

        SendPacket(target, message, result);

        return result;
    }

    public GenericHandler SetLampStateExt(DeviceTarget target, ushort stateId, ChunkLayout chunkLayout = null, uint bindingMask = 0, ushort userBindingMask = ushort.MaxValue, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.AckGroup |
        ProtocolEnums.SetLampStateOptions.AckInd |
        ProtocolEnums.SetLampStateOptions.ClearNotifBits |
        ProtocolEnums.SetLampStateOptions.ResBootState, int TXDelayMs = -1, List<ChannelLevel> channelLevels = null)
    {
        GenericHandler result = new GenericHandler();

        bool isData = !(chunkLayout == null);
        // Same as SetLampStateTimed, but takes a TX delay (default -1) and a channel level list
        // instead of a CommandPayload, all passed unchanged to BuildLampStateExt.
        CommandMessage message = CommandFactory.BuildLampStateExt(target, isData, stateId, chunkLayout, bindingMask, userBindingMask, options, TXDelayMs, channelLevels, Session);

        SendPacket(target, message, result);

        return result;
    }

    public AckHandler SetLampStateBroadcast(DeviceTarget target, ushort stateId, int groupMask, ChunkLayout chunkLayout = null, uint bindingMask = 0, ushort userBindingMask = ushort.MaxValue, CommandPayload payload = null, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.AckGroup |
        ProtocolEnums.SetLampStateOptions.AckInd |
        ProtocolEnums.SetLampStateOptions.ClearNotifBits |
        ProtocolEnums.SetLampStateOptions.ResBootState)
    {
        // The AckHandler gets the group mask, which sets which group replies it is built to track.
        AckHandler result = new AckHandler(groupMask);

        bool isData = !(chunkLayout == null);
        // BroadcastAck is a shared CommandFactory setting, so it is saved here and turned on only
        // for building this one message.
        ProtocolEnums.BcastAck previousAck = CommandFactory.BroadcastAck;
        CommandFactory.BroadcastAck = ProtocolEnums.BcastAck.Enabled;
        CommandMessage message = CommandFactory.BuildLampState(target, isData, stateId, chunkLayout, bindingMask, userBindingMask, payload, options, Session);

        SendPacket(target, message, result);
        // The saved value is put back after the send, so later builders see the setting as it was
        // before this call.
        CommandFactory.BroadcastAck = previousAck;

        return result;
    }

    public StatusResultHandler SetOutput(ClientDeviceWrapper target, ushort outputId, ChunkLayout chunkLayout = null)
    {
        StatusResultHandler result = new StatusResultHandler();

        // The custom timeout of 8000 is the same value the chunked uploads use for each chunk.
        result.SetCustomTimeout(8000);

        // As with lamp state, the presence of a chunk layout decides whether the output command is
        // marked as carrying data.
        CommandMessage message = CommandFactory.BuildOutput(target, outputId, !(chunkLayout == null), Session, chunkLayout);

        SendPacket(target, message, result);

        return result;
    }

    public StatusResultHandler GetOutput(DeviceTarget target)
    {
        StatusResultHandler result = new StatusResultHandler();

        // The timeout of 25000 is the longest set anywhere in this file.
        result.SetCustomTimeout(25000);

        CommandMessage message = CommandFactory.BuildOutputQuery(target, Session);

        SendPacket(target, message, result);

        return result;
    }

    public StatusResultHandler SetOutputTimed(DeviceTarget target, ushort outputId, ChunkLayout chunkLayout)
    {
        StatusResultHandler result = new StatusResultHandler();

        // chunkLayout has no null default here and is passed straight to BuildOutputTimed.
        CommandMessage message = CommandFactory.BuildOutputTimed(target, outputId, chunkLayout, Session);

        SendPacket(target, message, result);

        return result;
    }

    public PayloadHandler3 GetOutputStatus(DeviceTarget target)
    {
        PayloadHandler3 result = new PayloadHandler3();

        CommandMessage message = CommandFactory.BuildOutputStatusQuery(target, Session);

        SendPacket(target, message, result);

        return result;
    }

    /// <summary>
    /// Builds, without sending, a content filter holding a single SetLampState show instruction,
    /// along with the ContentInfo that describes it. The two outputs match the parameters of
    /// SetAnalogOutput.
    /// </summary>
    public ContentFilter BuildShowInstruction(DeviceTarget target, DeviceEndpoint2 endpoint, ushort stateId, uint transitionTime, ushort chunkSize, out ContentInfo contentInfo, ProtocolEnums.SetLampStateOptions options = ProtocolEnums.SetLampStateOptions.AckGroup |
        ProtocolEnums.SetLampStateOptions.AckInd |
        ProtocolEnums.SetLampStateOptions.ClearNotifBits |
        ProtocolEnums.SetLampStateOptions.ResBootState, ProtocolEnums.EOptionSelect optionSelect = ProtocolEnums.EOptionSelect.None)
    {
        // The builder takes the endpoint, transition time, state, option selection and lamp-state
        // options; the fixed 0u argument is passed through as it stands.
        ShowPayloadBuilder builder = new ShowPayloadBuilder(endpoint, 0u, transitionTime, stateId, optionSelect, options);
        ShowInstruction instruction = new ShowInstruction(ProtocolEnums.ShowInstructionType.SetLampState, (InstructionPayload)builder);

        ShowInstruction[] instructions = new ShowInstruction[] { instruction };
        // The header uses the target's key and id, and the count of 1 matches the one instruction
        // in the array.
        ContentFilter filter = new ContentFilter(new ContentHeader(target.GetHeaderKey(), target.GetHeaderId()), 1, instructions);
        // The layout is a hash of the filter's serialized bytes. If the filter is changed after
        // this point, contentInfo no longer matches what ToBytes produces.
        ChunkLayout layout = new ChunkLayout(HashHelper.ComputeHash(filter.ToBytes()));
        // contentInfo is returned through the out parameter, so a caller gets the filter and its
        // ContentInfo from one call.
        contentInfo = new ContentInfo(chunkSize, layout);

        return filter;
    }
}
