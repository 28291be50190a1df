/*
 * Sends channel, input, node, analog, DMX termination, DC output sensing, diagnostic and naming
 * commands to devices. Most methods follow one pattern: create a response handler, build a
 * CommandMessage through CommandFactory (usually bound to the shared Session), optionally give the
 * handler a custom timeout, dispatch it, and return the handler so the caller decides when to
 * wait. Dispatch goes through SendPacket, except for a few DeviceAddress calls that pass the
 * address's IOMessage to OnResponse. ReadChannel, Resolve and SendHexMessage block on
 * WaitForComplete. ValidateDateTime rejects bad date/time payloads by throwing before anything is
 * sent.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Reflection;

using Oblania.Utils;
using Oblania.Controller.Response;
using Diagnostics2;

public partial class OblaniaClient : IDeviceController, IDisposable
{
    #region Async Commands

    [Obsolete("Don't await this! Use the async edition")]
    public StatusHandler3 ReadChannel(DeviceTarget device)
    {
        // Jump mode is set to NoChange, and these rule parameters are wrapped in a CommandPayload
        // for the second write only.
        RuleParams ruleParams = new RuleParams();
        ruleParams.UseJumpMode = ProtocolEnums.SetMasterOptions.NoChange;

        // The channel bytes are first written as 16 zero bytes, and the call blocks until that
        // write completes, so the second write is never sent before the first finishes.
        var gh1 = WriteChannelBytes(device, new byte[16]);
        gh1.WaitForComplete();

        // Sixteen bytes of 0xFF go to WriteChannelData as the second array, next to a fresh
        // 16-byte zero array.
        var testValue = new byte[16];
        for (int i = 0; i < 16; i++)
            testValue[i] = 0xFF;

        var gh2 = WriteChannelData(device, new byte[16], testValue, new CommandPayload(ruleParams));
        // The second handler is returned without waiting, so the caller must wait on it to see the
        // reply to the 0xFF write.
        return gh2;
    }
    public ReportHandler GetChannelData(DeviceTarget device)
    {

        ReportHandler gh = new ReportHandler();

        // CommandFactory builds the message bound to the current Session, and SendPacket routes
        // the device's reply into gh. The handler is returned at once, before any reply, and the
        // same shape repeats in most methods below.
        CommandMessage mut = CommandFactory.CreateGetChannelData(device, Session);

        SendPacket(device, mut, gh);

        return gh;
    }

    #endregion

    /// <summary>
    /// The config byte is forwarded unchanged; no range check is made here.
    /// </summary>
    public StatusHandler3 SetInputConfig(DeviceTarget device, byte config)
    {
        StatusHandler3 gh = new StatusHandler3();
        CommandMessage mut = CommandFactory.CreateSetInputConfig(device, config, Session);

        SendPacket(device, mut, gh);

        return gh;
    }

    public InfoHandler3 GetChannelStatus2(DeviceTarget device)
    {

        InfoHandler3 gh = new InfoHandler3();
        CommandMessage mut = CommandFactory.CreateGetChannelStatus(device, Session);

        SendPacket(device, mut, gh);

        return gh;
    }
    public ProfileHandler3 GetInputConfig(DeviceTarget device)
    {
        ProfileHandler3 gh = new ProfileHandler3();
        CommandMessage mut = CommandFactory.CreateGetInputConfig(device, Session);
        // The longer LongTimeoutMs2 timeout is set before SendPacket, so it governs this request's
        // wait.
        gh.SetCustomTimeout(LongTimeoutMs2);

        SendPacket(device, mut, gh);

        return gh;
    }

    public StatusHandler3 SetChannelMode(DeviceTarget device, byte mode, CronDateTime dateTime)
    {
        
        // A throwaway CronTimerEntry exists only to run ValidateDateTime on dateTime. Passing true
        // for useColorTemp skips the ramp and random checks, which this entry never fills.
        CronTimerEntry cronTimer = new CronTimerEntry();
        cronTimer.OblaniaCronDateTime = dateTime;
        // An invalid dateTime throws here, before any handler is created or packet sent. For
        // example, an all-zero _DateTime array throws.
        ValidateDateTime(cronTimer, true);


        StatusHandler3 gh = new StatusHandler3();
        CommandMessage mut = CommandFactory.CreateSetChannelMode(device, mode, dateTime, Session);
        gh.SetCustomTimeout(10 * 1000);  //Make sure firmware has time to talk to EEPROM or Flash memory

        SendPacket(device, mut, gh);

        return gh;
    }
    public StatusHandler3 SetChannelLevel(DeviceTarget device, byte level)
    {
        StatusHandler3 gh = new StatusHandler3();
        CommandMessage mut = CommandFactory.CreateSetChannelLevel(device, level, Session);

        SendPacket(device, mut, gh);

        return gh;
    }
    public StatusHandler3 GetChannelLevel(DeviceTarget device)
    {

        StatusHandler3 gh = new StatusHandler3();
        CommandMessage mut = CommandFactory.CreateGetChannelLevel(device, Session);

        SendPacket(device, mut, gh);

        return gh;
    }
    /// <summary>
    /// The enabled flag, value and option flags go to the factory as given.
    /// </summary>
    public StatusHandler3 SetChannelOptions(DeviceTarget device, bool enabled, ushort value, ChannelOptionFlags options)
    {

        StatusHandler3 gh = new StatusHandler3();
        CommandMessage mut = CommandFactory.CreateSetChannelOptions(device, enabled, value, options, Session);

        SendPacket(device, mut, gh);

        return gh;
    }
    public StatusHandler3 GetChannelOptions(DeviceTarget device)
    {

        StatusHandler3 gh = new StatusHandler3();
        CommandMessage mut = CommandFactory.CreateGetChannelOptions(device, Session);

        SendPacket(device, mut, gh);

        return gh;
    }
    /// <summary>
    /// The index is passed straight through; any range limit is left to the device or factory.
    /// </summary>
    public ChannelInfoHandler GetChannelInfo(DeviceTarget device, ushort index)
    {
        ChannelInfoHandler gh = new ChannelInfoHandler();
        CommandMessage mut = CommandFactory.CreateGetChannelInfo(device, index, Session);

        SendPacket(device, mut, gh);

        return gh;
    }
    public StatusHandler3 ResetChannel(DeviceTarget device)
    {

        StatusHandler3 gh = new StatusHandler3();
        CommandMessage mut = CommandFactory.CreateResetChannel(device, Session);

        SendPacket(device, mut, gh);

        return gh;
    }
    /// <summary>
    /// GetInputs and GetOutputs share PayloadHandler5 and differ only in the factory call.
    /// </summary>
    public PayloadHandler5 GetInputs(DeviceTarget device)
    {
        PayloadHandler5 gh = new PayloadHandler5();
        CommandMessage mut = CommandFactory.CreateGetInputs(device, Session);

        SendPacket(device, mut, gh);

        return gh;
    }
    public PayloadHandler5 GetOutputs(DeviceTarget device)
    {

        PayloadHandler5 gh = new PayloadHandler5();
        CommandMessage mut = CommandFactory.CreateGetOutputs(device, Session);

        SendPacket(device, mut, gh);

        return gh;
    }
    public ConfigHandler4 GetInputState(DeviceTarget device, ushort input)
    {

        ConfigHandler4 gh = new ConfigHandler4();
        CommandMessage mut = CommandFactory.CreateGetInputState(device, input, Session);
        // This query gets a fixed 6000 ms timeout, set before dispatch.
        gh.SetCustomTimeout(6000);

        SendPacket(device, mut, gh);

        return gh;
    }
    /// <summary>
    /// Here the input is a byte, while GetInputState takes a ushort.
    /// </summary>
    public DataHandler4 GetInputMode(DeviceTarget device, byte input)
    {

        DataHandler4 gh = new DataHandler4();
        CommandMessage mut = CommandFactory.CreateGetInputMode(device, input, Session);

        SendPacket(device, mut, gh);

        return gh;
    }


    /// <summary>
    /// persist defaults to false when the caller omits it.
    /// </summary>
    public StatusHandler3 SetInputEnabled(DeviceTarget device, bool enabled, bool persist = false)
    {
        StatusHandler3 gh = new StatusHandler3();

        CommandMessage mut = CommandFactory.CreateSetInputEnabled(device, enabled, persist, Session);

        SendPacket(device, mut, gh);

        return gh;
    }

    /// <summary>
    /// Node methods take a ClientDeviceWrapper, which serves both to build the message and as the
    /// SendPacket target.
    /// </summary>
    public StatusHandler3 SetNodeState(ClientDeviceWrapper node, ProtocolEnums.OblaniaPeripheralState state)
    {
        StatusHandler3 gh = new StatusHandler3();

        CommandMessage mut = CommandFactory.CreateSetNodeState(node, state, Session);

        SendPacket(node, mut, gh);

        return gh;
    }

    public DataResponseHandler2 GetNodeStatus(ClientDeviceWrapper node)
    {
        DataResponseHandler2 gh = new DataResponseHandler2();
        CommandMessage mut = CommandFactory.CreateGetNodeStatus(node, Session);

        SendPacket(node, mut, gh);

        return gh;
    }

    /// <summary>
    /// The declared return type is GenericHandler, but the object is a StatusHandler3, so callers
    /// can cast it back to read status details.
    /// </summary>
    public GenericHandler SetNodeCalStage(ClientDeviceWrapper node, ProtocolEnums.CalStage stage)
    {
        StatusHandler3 gh = new StatusHandler3();

        CommandMessage mut = CommandFactory.CreateSetNodeCalStage(node, stage, Session);

        SendPacket(node, mut, gh);

        return gh;
    }

    public RegionResponseHandler GetNodeCal(ClientDeviceWrapper node)
    {
        RegionResponseHandler gh = new RegionResponseHandler();
        CommandMessage mut = CommandFactory.CreateGetNodeCal(node, Session);

        SendPacket(node, mut, gh);

        return gh;
    }

    public StatusHandler3 Attach(DeviceTarget device)
    {
        StatusHandler3 gh = new StatusHandler3();

        // CreateAttach takes no Session, unlike most factory calls in this class.
        CommandMessage mut = CommandFactory.CreateAttach(device);

        SendPacket(device, mut, gh);

        return gh;
    }

    public StatusHandler3 SetFlagValue(DeviceTarget device, FixtureState state, ushort value)
    {

        StatusHandler3 gh = new StatusHandler3();
        // In this call and SetLimit, Session comes before the value arguments in the factory's
        // parameter order.
        CommandMessage mut = CommandFactory.CreateSetFlagValue(device, Session, state, value);

        SendPacket(device, mut, gh);

        return gh;
    }

    public StatusHandler3 SetLimit(DeviceTarget device, ushort limit)
    {

        StatusHandler3 gh = new StatusHandler3();
        CommandMessage mut = CommandFactory.CreateSetLimit(device, Session, limit);

        SendPacket(device, mut, gh);

        return gh;
    }

    public StatusHandler3 ResetLimit(DeviceTarget device)
    {
        StatusHandler3 gh = new StatusHandler3();
        // The timeout is set before the message is built; it only has to precede SendPacket to
        // apply.
        gh.SetCustomTimeout(10 * 1000);  //Make sure firmware has time to talk to EEPROM or Flash memory
        CommandMessage mut = CommandFactory.CreateResetLimit(device, Session);

        SendPacket(device, mut, gh);

        return gh;
    }

    public MultiPartListHandler GetFirmwareInfo(DeviceTarget device)
    {
        MultiPartListHandler gh = new MultiPartListHandler();
        CommandMessage mut = CommandFactory.CreateGetFirmwareInfo(device, Session);

        SendPacket(device, mut, gh);

        return gh;
    }
    public MultiPartXmlResponseHandler GetHardwareInfo(DeviceTarget device)
    {

        MultiPartXmlResponseHandler gh = new MultiPartXmlResponseHandler();
        CommandMessage mut = CommandFactory.CreateGetHardwareInfo(device, Session);

        SendPacket(device, mut, gh);

        return gh;
    }



    /// <summary>
    /// Any non-zero light-flags byte in the header, such as 0x01 or 0x80, turns on
    /// colour-temperature mode, and that mode skips the ramp and random checks.
    /// </summary>
    private void HandleDateTimeMessage(RuleHeader header)
    {
        bool UseColorTemp = IsNonZero(header._OblaniaLightFlags);

        ValidateDateTime(header._OblaniaCronDateTime, UseColorTemp);
    }

    /// <summary>
    /// Ensures the correct enabled values are set for the KCronDateTime structure
    /// </summary>
    private void ValidateDateTime(CronTimerEntry timer, bool useColorTemp)
    {
        //Determine if any data is set.

        bool oblaniaCronIsSet = true;

        // The date/time counts as set only if at least one byte of _DateTime is non-zero.
        if (HasNonZeroBytes(timer.OblaniaCronDateTime._DateTime) == false)
        {
            oblaniaCronIsSet = false;
        }

        //If colortemp was enabled, we don't need to check the HSV.  Otherwise check them.
        if (IsNonZero(timer.OblaniaCronDateTime._Flags) == true || HasNonZeroBytes(timer.OblaniaCronDateTime._HSV_Color) == true)
        {
            //Do nothing, OblaniaCronDateTime is set
        }
        else
        {
            // This is reached only when the flags byte is zero and every HSV byte is zero.
            oblaniaCronIsSet = false;
        }

        if (useColorTemp == false)
        {
            // Without colour temperature, both ramp and random time need at least one non-zero
            // byte. For example, ramp {0,5} with random {0,0} fails, because the second check is
            // false.
            if (HasNonZeroBytes(timer._RampTime) == false || HasNonZeroBytes(timer._RandomTime) == false)
            {
                oblaniaCronIsSet = false;
            }

        }

        if (oblaniaCronIsSet == false)
        {
            // The checks accumulate into one flag, so any failing check leads to this single plain
            // Exception, which reaches the caller synchronously.
            throw new Exception("KCronDateTime is set incorrectly!");
        }
    }

    /// <summary>
    /// Returns true at the first non-zero byte. An empty array gives false, and a null array throws
    /// NullReferenceException at bytes.Length.
    /// </summary>
    private bool HasNonZeroBytes(byte[] bytes)
    {
        for (int i = 0; i < bytes.Length; i++)
        {
            if (bytes[i] != 0)
            {
                return true;
            }
        }

        return false;
    }

    private bool IsNonZero(byte value)
    {
        if (value != 0)
        {
            return true;
        }

        return false;
    }

    public GenericHandler RunAnalogIoTest(DeviceAddress address, ushort[] values, bool[] states, bool enable)
    {
        GenericHandler gh = new GenericHandler();

        // On a length mismatch the mismatch is logged and a handler that was never dispatched is
        // returned, so the caller gets no device reply.
        if (values.Length != states.Length)
        {
            Logger.Trace("AnalogIOTestPacket error!");
            return gh;
        }
        // This message is built without Session and dispatched through OnResponse with the
        // address's IOMessage, not through SendPacket.
        CommandMessage mut = CommandFactory.CreateAnalogIoTest(address, values, states, enable);
        OnResponse(mut, address.IOMessage, gh);


        return gh;
    }

    public NeighborTableEntryResponseHandler GetIdInfo(DeviceAddress address, byte index)
    {
        NeighborTableEntryResponseHandler gh = new NeighborTableEntryResponseHandler();
        CommandMessage mut = CommandFactory.CreateGetIdInfo(address, index, Session);
        // This uses the same OnResponse path as RunAnalogIoTest, but the message carries Session.
        OnResponse(mut, address.IOMessage, gh);

        return gh;
    }
    public ReadResponseHandler GetAnalogOutput(DeviceAddress address, byte channel)
    {
        ReadResponseHandler gh = new ReadResponseHandler();
        CommandMessage mut = CommandFactory.CreateGetAnalogOutput(address, channel, Session);
        OnResponse(mut, address.IOMessage, gh);

        return gh;
    }
    public RecordResponseHandler2 GetAnalogStatus(DeviceAddress address, byte channel)
    {
        RecordResponseHandler2 gh = new RecordResponseHandler2();
        CommandMessage mut = CommandFactory.CreateGetAnalogStatus(address, channel, Session);
        OnResponse(mut, address.IOMessage, gh);

        return gh;
    }
    public GenericHandler RunDiagnosticTest(DeviceTarget device, ProtocolEnums.DiagnosticTestName testName, byte count = 1)
    {

        GenericHandler gh = new GenericHandler();

        // A null payload is sent, and count defaults to 1.
        CommandMessage mut = CommandFactory.CreateDiagnosticTest(device, testName, count, null, Session);

        SendPacket(device, mut, gh);


        return gh;
    }

    public LastResponseHandler RunDiagnosticWithData(DeviceTarget device, DiagnosticPayload payload)
    {
        LastResponseHandler gh = new LastResponseHandler();

        // The test name is fixed and the count is 0; only the supplied payload varies between
        // calls.
        CommandMessage mut = CommandFactory.CreateDiagnosticTest(device, ProtocolEnums.DiagnosticTestName._3ChannelFade, 0, payload, Session);

        SendPacket(device, mut, gh);

        return gh;
    }

    public GenericHandler Restart(DeviceAddress address)
    {

        GenericHandler gh = new GenericHandler();
        // Restart builds its message from the address alone, with no Session, and goes through
        // OnResponse.
        CommandMessage mut = CommandFactory.CreateRestart(address);

        OnResponse(mut, address.IOMessage, gh);
        return gh;
    }

    public GenericHandler RestartController(DeviceTarget device)
    {
        GenericHandler gh = new GenericHandler();

        // RestartController, unlike Restart, uses Session and SendPacket.
        CommandMessage mut = CommandFactory.CreateRestartController(device, Session);

        SendPacket(device, mut, gh);
        return gh;
    }

    public GenericHandler SetControllerValue(DeviceTarget device, ushort value)
    {
        GenericHandler gh = new GenericHandler();

        CommandMessage mut = CommandFactory.CreateSetControllerValue(device, value, Session);

        SendPacket(device, mut, gh);
        return gh;
    }

    public ValueResponseHandler GetControllerInfo(DeviceTarget device)
    {

        ValueResponseHandler gh = new ValueResponseHandler();
        CommandMessage mut = CommandFactory.CreateGetControllerInfo(device, Session);

        SendPacket(device, mut, gh);

        return gh;
    }


    [Obsolete("Don't await this! Use the async edition")]
    public MultiPartResponseHandler Resolve(ClientDeviceWrapper device, MultiPartResponseHandler previous = null)
    {
        // With a previous handler the new one is built from it, so a follow-up call can keep
        // collecting parts of the same multipart reply.
        MultiPartResponseHandler gh;
        if (previous != null)
        {
            gh = new MultiPartResponseHandler(previous);
        }
        else
        {
            gh = new MultiPartResponseHandler();
        }

        // The 6000 ms timeout is set before any send, for both the full request and continuation
        // calls.
        gh.SetCustomTimeout(6000);
        // Only a first call (previous null) sends the full Resolve request and blocks until it
        // completes. Continuation calls skip straight to the missing-part check.
        if (previous == null)
        {
            CommandMessage mut = CommandFactory.CreateResolve(device, Session);

            SendPacket(device, mut, gh);
            gh.WaitForComplete();
        }

        // Missing parts are checked when the full request did not succeed, and always on a
        // continuation call.
        if (gh.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success || previous != null)
        //Some responses are not complete.
        {
            // A re-request needs both missing parts and a known TotalParts greater than zero. For
            // example, if TotalParts is 5 and parts 1, 2 and 4 arrived, two parts are requested;
            // if TotalParts is 0, nothing is re-requested.
            if (gh.MissingParts().Count != 0
                && gh.TotalParts > 0)
            {
                Logger.Trace("Missing: " + gh.MissingParts().Count);
                CommandMessage mut = CommandFactory.CreateResolveMissing(device, gh.MissingParts(), Session);

                // Only one missing-parts round runs per call. Passing the returned handler back in
                // as previous requests another round.
                MultiPartResponseHandler nextGh = new MultiPartResponseHandler(gh);
                SendPacket(device, mut, nextGh);
                nextGh.WaitForComplete();
                return nextGh;
            }

        }


        // Reached on success with no missing parts, or when nothing can be re-requested.
        return gh;
    }


    /// <summary>
    /// This follows the same logic as Resolve, but awaits SendPacketAsync instead of blocking on
    /// WaitForComplete.
    /// </summary>
    public async Task<MultiPartResponseHandler> ResolveAsync(ClientDeviceWrapper device, MultiPartResponseHandler previous = null)
    {
        MultiPartResponseHandler gh;
        if (previous != null)
        {
            gh = new MultiPartResponseHandler(previous);
        }
        else
        {
            gh = new MultiPartResponseHandler();
        }

        gh.SetCustomTimeout(6000);
        if (previous == null)
        {
            CommandMessage mut = CommandFactory.CreateResolve(device, Session);

            // gh is reassigned to the handler SendPacketAsync returns, so the checks below read
            // that object.
            gh = await SendPacketAsync(device, mut, gh);
        }

        if (gh.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success || previous != null)
        //Some responses are not complete.
        {
            if (gh.MissingParts().Count != 0
                && gh.TotalParts > 0)
            {
                Logger.Trace("Missing: " + gh.MissingParts().Count);
                CommandMessage mut = CommandFactory.CreateResolveMissing(device, gh.MissingParts(), Session);

                MultiPartResponseHandler nextGh = new MultiPartResponseHandler(gh);
                nextGh = await SendPacketAsync(device, mut, nextGh);
                return nextGh;
            }

        }


        return gh;
    }
    [Obsolete("Don't await this! Use the async edition")]
    public SubtreeDataHandler SendHexMessage(ClientDeviceWrapper device, string xml)
    {
        // The initial handler is the one returned if the XML conversion fails.
        SubtreeDataHandler gh = new SubtreeDataHandler();
        byte[] newInputLED;

        // When conversion fails, the handler is marked failed and nothing is sent.
        if (XmlImageHelper.ConvertXmlToBytes(xml, out newInputLED) == false)
        {
            gh.SetFailed();
            return gh;
        }

        // The factory may split the converted bytes across several messages.
        IList<CommandMessage> muts = CommandFactory.CreateHexMessages(device, newInputLED, Session);

        foreach (var mut in muts)
        {
            // Each message gets a fresh handler and is waited on before the next is sent, which
            // keeps the messages in order.
            gh = new SubtreeDataHandler();
            SendPacket(device, mut, gh);
            gh.WaitForComplete();
            // The first non-success stops the loop. Later messages are not sent, and the failing
            // handler is returned.
            if (gh.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
            {
                return gh;
            }
        }

        // Returns the last message's handler. If the factory returned no messages, this is the
        // initial handler, which was never sent.
        return gh;
    }

    //AnlgIn Commands
    public StatusHandler3 SetAnalogInputEnabled(DeviceAddress address, ushort channel, bool enabled)
    {

        StatusHandler3 gh = new StatusHandler3();
        // The wrapper addresses the given channel on the ANALOG_INPUT interface, and both the
        // factory and SendPacket use it.
        ClientDeviceWrapper mvp = new ClientDeviceWrapper(address, channel, 0, CommandFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_INPUT);

        CommandMessage mut = CommandFactory.CreateSetAnalogInputEnabled(mvp, enabled, Session);

        SendPacket(mvp, mut, gh);

        return gh;
    }
    public EnableOrDisableHandler GetAnalogInputRange(DeviceAddress address, ushort channel)
    {

        EnableOrDisableHandler gh = new EnableOrDisableHandler();
        ClientDeviceWrapper mvp = new ClientDeviceWrapper(address, channel, 0, CommandFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_INPUT);

        CommandMessage mut = CommandFactory.CreateGetAnalogInputRange(mvp, Session);

        SendPacket(mvp, mut, gh);

        return gh;
    }

    public StatusHandler3 SetDmxTermination(DeviceAddress address, ProtocolEnums.TDMXTerminationOptions termination)
    {

        StatusHandler3 gh = new StatusHandler3();
        // The DMX termination and link calls wrap the bare address, with no channel or interface.
        ClientDeviceWrapper mvp = new ClientDeviceWrapper(address);
        CommandMessage mut = CommandFactory.CreateSetDmxTermination(mvp, termination, Session);

        SendPacket(mvp, mut, gh);

        return gh;
    }

    public DmxTerminationHandler GetDmxTermination(DeviceAddress address)
    {
        DmxTerminationHandler gh = new DmxTerminationHandler();
        ClientDeviceWrapper mvp = new ClientDeviceWrapper(address);
        CommandMessage mut = CommandFactory.CreateGetDmxTermination(mvp, Session);

        SendPacket(mvp, mut, gh);

        return gh;
    }

    public InfoHandler2 GetTerminationStatus(DeviceAddress address)
    {

        InfoHandler2 gh = new InfoHandler2();
        ClientDeviceWrapper mvp = new ClientDeviceWrapper(address);

        CommandMessage mut = CommandFactory.CreateGetTerminationStatus(mvp, Session);

        SendPacket(mvp, mut, gh);

        return gh;
    }

    public DetailsHandler4 SetDcOutSense(ClientDeviceWrapper device, uint start, uint end)
    {
        DetailsHandler4 gh = new DetailsHandler4();

        // The SetDirect opcode carries a DcOutSenseRange built from start and end.
        DcOutSenseCommand msd = new DcOutSenseCommand(ProtocolEnums.TSetDCOutSenseOpcode.SetDirect, new DcOutSenseRange(start, end));
        CommandMessage mut = CommandFactory.CreateDcOutSense(device, msd, Session);

        SendPacket(device, mut, gh);

        return gh;
    }

    public DetailsHandler4 EnableDcOutSense(ClientDeviceWrapper device)
    {
        DetailsHandler4 gh = new DetailsHandler4();

        DcOutSenseCommand msd = new DcOutSenseCommand();
        // This is a default-constructed command with only the opcode set, so no range is supplied.
        msd.Opcode = ProtocolEnums.TSetDCOutSenseOpcode.SetSenseStartConfigStart;
        CommandMessage mut = CommandFactory.CreateDcOutSense(device, msd, Session);

        SendPacket(device, mut, gh);

        return gh;
    }
    public NoticeHandler GetDcOutSense(ClientDeviceWrapper device)
    {
        NoticeHandler gh = new NoticeHandler();

        CommandMessage mut = CommandFactory.CreateGetDcOutSense(device, Session);

        SendPacket(device, mut, gh);

        return gh;
    }

    public DetailsHandler4 DisableDcOutSense(ClientDeviceWrapper device)
    {
        DetailsHandler4 gh = new DetailsHandler4();

        DcOutSenseCommand msd = new DcOutSenseCommand();
        // This is the same shape as EnableDcOutSense; only the opcode differs.
        msd.Opcode = ProtocolEnums.TSetDCOutSenseOpcode.SetSenseStart;
        CommandMessage mut = CommandFactory.CreateDcOutSense(device, msd, Session);

        SendPacket(device, mut, gh);

        return gh;
    }

    /// <summary>
    /// Output enable and output state are separate commands, each sending one bool.
    /// </summary>
    public StatusHandler3 SetOutputEnabled(ClientDeviceWrapper device, bool enabled)
    {
        StatusHandler3 gh = new StatusHandler3();

        CommandMessage mut = CommandFactory.CreateSetOutputEnabled(device, enabled, Session);

        SendPacket(device, mut, gh);

        return gh;
    }

    public StatusHandler3 SetOutputState(ClientDeviceWrapper device, bool state)
    {
        StatusHandler3 gh = new StatusHandler3();

        CommandMessage mut = CommandFactory.CreateSetOutputState(device, state, Session);

        SendPacket(device, mut, gh);

        return gh;
    }
    public DeviceInfoHandler SetAnalogSettings(DeviceAddress address, uint frequency)
    {
        DeviceInfoHandler gh = new DeviceInfoHandler();

        ClientDeviceWrapper mvp = new ClientDeviceWrapper(address);
        // The frequency travels as a uint value alongside the SetAnalogOutFreq command code.
        var newFreq = new AnalogSettings(ProtocolEnums.TAnalogSettingsCommand.SetAnalogOutFreq, frequency);
        var mut = CommandFactory.CreateAnalogSettings(mvp, newFreq, Session);


        SendPacket(mvp, mut, gh);

        return gh;
    }

    public DeviceInfoHandler ResetAnalogSettings(DeviceAddress address)
    {
        DeviceInfoHandler gh = new DeviceInfoHandler();

        ClientDeviceWrapper mvp = new ClientDeviceWrapper(address);
        // The analog settings methods all go through CreateAnalogSettings and reply into
        // DeviceInfoHandler. They differ only in the command code and value; the reset and
        // read-style calls pass 0 as a ushort.
        var mut = CommandFactory.CreateAnalogSettings(mvp, new AnalogSettings(ProtocolEnums.TAnalogSettingsCommand.AnalogOutFrequencyUseExternalSlave, (ushort)0), Session);

        SendPacket(mvp, mut, gh);

        return gh;
    }
    public DeviceInfoHandler SetAnalogGain(DeviceAddress address, ushort gain)
    {
        DeviceInfoHandler gh = new DeviceInfoHandler();

        ClientDeviceWrapper mvp = new ClientDeviceWrapper(address);
        var mut = CommandFactory.CreateAnalogSettings(mvp, new AnalogSettings(ProtocolEnums.TAnalogSettingsCommand.AnalogOutputLevel, gain), Session);

        SendPacket(mvp, mut, gh);

        return gh;
    }
    public DeviceInfoHandler GetAnalogGain(DeviceAddress address)
    {
        DeviceInfoHandler gh = new DeviceInfoHandler();

        ClientDeviceWrapper mvp = new ClientDeviceWrapper(address);
        var mut = CommandFactory.CreateAnalogSettings(mvp, new AnalogSettings(ProtocolEnums.TAnalogSettingsCommand.AnalogSetToLowerLimit, (ushort)0), Session);

        SendPacket(mvp, mut, gh);

        return gh;
    }
    public DeviceInfoHandler SetAnalogFilter(ClientDeviceWrapper device, AnalogFilterSettings filter)
    {
        DeviceInfoHandler gh = new DeviceInfoHandler();

        // This variant passes an AnalogFilterSettings object instead of a number.
        var mut = CommandFactory.CreateAnalogSettings(device, new AnalogSettings(ProtocolEnums.TAnalogSettingsCommand.PhysicalLowerLimit, filter), Session);

        SendPacket(device, mut, gh);

        return gh;
    }
    public DeviceInfoHandler ClearAnalogFilter(ClientDeviceWrapper device)
    {
        DeviceInfoHandler gh = new DeviceInfoHandler();

        var mut = CommandFactory.CreateAnalogSettings(device, new AnalogSettings(ProtocolEnums.TAnalogSettingsCommand.SetPhysicalLowerLimit, (ushort)0), Session);

        SendPacket(device, mut, gh);

        return gh;
    }
    public DeviceInfoHandler SetAnalogOffset(ClientDeviceWrapper device, uint offset)
    {
        DeviceInfoHandler gh = new DeviceInfoHandler();

        // Here the settings object is filled through property setters, with the uint offset as
        // Value.
        var newFreq = new AnalogSettings();
        newFreq.Command = ProtocolEnums.TAnalogSettingsCommand.SetOutputFreqResponse;
        newFreq.Value = offset;
        var mut = CommandFactory.CreateAnalogSettings(device, newFreq, Session);


        SendPacket(device, mut, gh);

        return gh;
    }
    public DeviceInfoHandler GetAnalogOffset(ClientDeviceWrapper device)
    {
        DeviceInfoHandler gh = new DeviceInfoHandler();

        var mut = CommandFactory.CreateAnalogSettings(device, new AnalogSettings(ProtocolEnums.TAnalogSettingsCommand.AnalogWriteIndividually, (ushort)0), Session);

        SendPacket(device, mut, gh);

        return gh;
    }

    public StatusHandler3 SetPairValue(ClientDeviceWrapper device, byte first, byte second)
    {
        StatusHandler3 gh = new StatusHandler3();

        // The two bytes are forwarded in the given order.
        CommandMessage mut = CommandFactory.CreateSetPairValue(device, first, second, Session);

        SendPacket(device, mut, gh);

        return gh;
    }

    public PrimaryResultHandler GetPairValue(ClientDeviceWrapper device)
    {
        PrimaryResultHandler gh = new PrimaryResultHandler();

        CommandMessage mut = CommandFactory.CreateGetPairValue(device, Session);

        SendPacket(device, mut, gh);

        return gh;
    }

    public LevelResponseHandler GetTimingInfo(ClientDeviceWrapper device, TimingInfo timing)
    {
        LevelResponseHandler gh = new LevelResponseHandler();

        // GetTimingInfo and SetTimingInfo build the same message from the same TimingInfo. Only
        // the handler type that parses the reply differs.
        CommandMessage mut = CommandFactory.CreateTimingInfo(device, timing, Session);

        SendPacket(device, mut, gh);

        return gh;
    }
    public StatusHandler3 SetTimingInfo(ClientDeviceWrapper device, TimingInfo timing)
    {
        StatusHandler3 gh = new StatusHandler3();

        CommandMessage mut = CommandFactory.CreateTimingInfo(device, timing, Session);

        SendPacket(device, mut, gh);

        return gh;
    }

    public AnnouncementHandler GetLinkStatus(DeviceAddress address)
    {
        AnnouncementHandler gh = new AnnouncementHandler();
        ClientDeviceWrapper mvp = new ClientDeviceWrapper(address);
        CommandMessage mut = CommandFactory.CreateGetLinkStatus(mvp, Session);

        SendPacket(mvp, mut, gh);

        return gh;
    }
    public SettingsResponseHandler GetLinkDetails(DeviceAddress address)
    {
        SettingsResponseHandler gh = new SettingsResponseHandler();
        ClientDeviceWrapper mvp = new ClientDeviceWrapper(address);
        CommandMessage mut = CommandFactory.CreateGetLinkDetails(mvp, Session);

        SendPacket(mvp, mut, gh);

        return gh;
    }

    public StatusHandler3 SetNodeFlag(ClientDeviceWrapper node, bool flag)
    {
        StatusHandler3 gh = new StatusHandler3();
        CommandMessage mut = CommandFactory.CreateSetNodeFlag(node, flag, Session);

        SendPacket(node, mut, gh);

        return gh;
    }

    public StatusHandler3 SetErrorColor(ClientDeviceWrapper node, ProtocolEnums.TErrorColor color)
    {
        StatusHandler3 gh = new StatusHandler3();
        CommandMessage mut = CommandFactory.CreateSetErrorColor(node, color, Session);

        SendPacket(node, mut, gh);

        return gh;
    }

    /// <summary>
    /// start and end are passed as uints with no ordering check here.
    /// </summary>
    public StatusHandler3 SetNodeRange(ClientDeviceWrapper node, uint start, uint end)
    {
        StatusHandler3 gh = new StatusHandler3();
        CommandMessage mut = CommandFactory.CreateSetNodeRange(node, start, end, Session);

        SendPacket(node, mut, gh);

        return gh;
    }

    public StatusHandler3 SetNodeEnabled(ClientDeviceWrapper node, bool enabled)
    {
        StatusHandler3 gh = new StatusHandler3();
        CommandMessage mut = CommandFactory.CreateSetNodeEnabled(node, enabled, Session);

        SendPacket(node, mut, gh);

        return gh;
    }

    public HeartbeatResponseHandler GetPollingStatus(ClientDeviceWrapper node)
    {
        HeartbeatResponseHandler gh = new HeartbeatResponseHandler();
        CommandMessage mut = CommandFactory.CreateGetPollingStatus(node, Session);

        SendPacket(node, mut, gh);

        return gh;
    }
    public TimestampStatusHandler CreateName(ClientDeviceWrapper node, string name, string previousName = "")
    {
        bool logresults = false;
        // logresults is true only when previousName is exactly the empty string, which is the
        // default. CreateName(node, "A") logs; CreateName(node, "B", "A") does not, and neither
        // does a null previousName.
        if (previousName == "")
            logresults = true;

        TimestampStatusHandler gh = new TimestampStatusHandler();

        var mut = CommandFactory.CreateName(node, name, previousName, logresults, Session);


        SendPacket(node, mut, gh);
        return gh;
    }

    public NameHandler GetName(ClientDeviceWrapper node)
    {
        NameHandler gh = new NameHandler();

        CommandMessage mut = CommandFactory.CreateGetName(node, Session);

        SendPacket(node, mut, gh);

        return gh;
    }
    /// <summary>
    /// The command string is forwarded as given.
    /// </summary>
    public NamedCommandHandler SendNamedCommand(ClientDeviceWrapper node, string command)
    {
        NamedCommandHandler gh = new NamedCommandHandler();

        CommandMessage mut = CommandFactory.CreateNamedCommand(node, command, Session);

        SendPacket(node, mut, gh);

        return gh;
    }

    public async Task<StatusHandler3> SetIdsAsync(ClientDeviceWrapper node, List<Guid> ids)
    {
        StatusHandler3 gh = new StatusHandler3();

        CommandMessage mut = CommandFactory.CreateSetIds(node, ids, Session);

        // A null message from the factory means the IDs could not be encoded. The status is set to
        // MissingRequestedLightID and nothing is sent.
        if (mut == null)
        {
            gh.Status.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.MissingRequestedLightID;
            return gh;
        }

        // Nothing here is awaited, so the returned task is already complete. The caller must wait
        // on the handler itself for the device reply.
        SendPacket(node, mut, gh);
        return gh;
    }
}
