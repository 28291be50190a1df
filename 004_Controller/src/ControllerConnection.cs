/*
 * Builds request packets for a controller and its devices and dispatches them; each public method
 * pairs one MessageFactory packet with a new reply handler and returns that handler to the caller.
 * Most methods pass the destination message, the packet and the handler to SendRequest, while
 * those addressed by a DeviceAddress2 go through Send with the device's Address. Callers read or
 * wait on the returned handler, but ClearKeys, GetAssembledResponse and SendXml call
 * WaitForCompletion themselves so they can chain several requests in order. Address arguments are
 * checked by ValidateBounds before anything is sent, and key arrays are length-checked and have
 * their last byte changed in place. The Task-returning methods only start the state machines that
 * do the work.
 */
using Oblania.Types;
using Oblania.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

public partial class ControllerConnection : unnshajbsc, IDisposable
{
    /// <summary>
    /// The handler is created before the packet so that the same object can be registered with
    /// SendRequest. The method returns without waiting, and the reply arrives on the handler later.
    /// Unlike most builders here, this factory call takes no Config.
    /// </summary>
    public DeviceReplyHandler SendBasicRequest(IMessage message)
    {
        DeviceReplyHandler handler = new DeviceReplyHandler();
        Packet2 item = MessageFactory.vfeycwylwv(message);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud SetByteValue(IMessage message, byte value)
    {
        unnshajbud handler = new unnshajbud();
        // The byte goes to the factory as it is, with no range check here, so any value from 0 to
        // 255 is encoded.
        Packet2 item = MessageFactory.vfeycwymdi(message, value, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud SendCommand(IMessage message)
    {
        unnshajbud handler = new unnshajbud();
        Packet2 item = MessageFactory.vfeycwymdn(message, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajblo RequestListing(IMessage message)
    {
        unnshajblo handler = new unnshajblo();
        Packet2 item = MessageFactory.vfeycwymdj(message, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud SetSecondaryByteValue(IMessage message, byte value)
    {
        unnshajbud handler = new unnshajbud();
        // The flow matches SetByteValue. Only the factory method differs, so the two differ only
        // in the packet they build.
        Packet2 item = MessageFactory.vfeycwymdk(message, value, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajblp RequestSummary(IMessage message)
    {
        unnshajblp handler = new unnshajblp();
        Packet2 item = MessageFactory.vfeycwymdl(message, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public DeviceReplyHandler SetEnabled(IMessage message, bool enabled)
    {
        DeviceReplyHandler handler = new DeviceReplyHandler();
        Packet2 item = MessageFactory.vfeycwymdm(message, enabled, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud SetTimeAndLocation(IMessage message, HeaderExtension extension, double time, double latitude = 30.25, double longitude = -97.75)
    {
        unnshajbud handler = new unnshajbud();
        // When a caller passes only the time, the latitude and longitude defaults are used. All
        // values go straight into the packet.
        Packet2 item = MessageFactory.vfeycwylvd(message, extension, time, latitude, longitude, this.Config);
        this.SendRequest(message, item, handler);
        // The 0x1F40 (8000) timeout is applied after SendRequest has been called, whereas the
        // other timed methods below set their timeout before dispatch.
        handler.SetTimeout(0x1f40);
        return handler;
    }

    public unnshajbud SetBoundsRange(IMessage message, Bounds start, Bounds end, double value)
    {
        // Both ends are validated with hasState false. Each Bounds therefore needs a nonzero byte
        // in dsgnsdrhny and in dsgnsdrhnz as well as a valid filter. The first end that fails
        // throws, and nothing is sent.
        this.ValidateBounds(start, false);
        this.ValidateBounds(end, false);
        unnshajbud handler = new unnshajbud();
        Packet2 item = MessageFactory.vfeycwylve(message, start, end, value, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud SetBoundsSteps(IMessage message, Bounds start, Bounds end, int first, int second)
    {
        // The checks are the same as in SetBoundsRange. first and second are passed on as ints
        // without any bounds check here.
        this.ValidateBounds(start, false);
        this.ValidateBounds(end, false);
        unnshajbud handler = new unnshajbud();
        Packet2 item = MessageFactory.vfeycwylvf(message, start, end, first, second, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud SendClear(IMessage message)
    {
        unnshajbud handler = new unnshajbud();
        Packet2 item = MessageFactory.vfeycwylvg(message, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    [AsyncStateMachine(typeof(podaurscwf)), DebuggerStepThrough]
    public Task<unnshajbud> SetAreaLevelAsync(IMessage address, ushort targetId, Window lampArea, Range firstBlock, Range secondBlock, IMessage sourceAddress, AreaLevel areaLevel = null, ColorSettings color = null, FadeSettings fade = null, Attenuation attenuation = null)
    {
        // Every argument, including optional ones left null, is stored in the state machine. State
        // -1 marks it as not yet started, and the request itself is built and sent inside
        // podaurscwf.
        var stateMachine = new podaurscwf()
        {
            rhrlwwckjg = this,
            rhrlwwckjh = address,
            rhrlwwckji = targetId,
            rhrlwwckjj = lampArea,
            rhrlwwckjk = firstBlock,
            rhrlwwckjl = secondBlock,
            rhrlwwckjm = sourceAddress,
            rhrlwwckjn = areaLevel,
            rhrlwwckjo = color,
            rhrlwwckjp = fade,
            rhrlwwckjq = attenuation,
            rhrlwwckjf = AsyncTaskMethodBuilder<unnshajbud>.Create(),
            rhrlwwckje = -1
        };
        AsyncTaskMethodBuilder<unnshajbud> builder = stateMachine.rhrlwwckjf;
        // Start runs the state machine on the calling thread until its first await that does not
        // complete at once. An exception thrown in the body therefore surfaces through the
        // returned Task rather than from this call.
        builder.Start<podaurscwf>(ref stateMachine);
        return stateMachine.rhrlwwckjf.Task;
    }

    [AsyncStateMachine(typeof(podaurscwg)), DebuggerStepThrough]
    public Task<unnshajbud> SetLampStateAsync(IMessage address, ushort targetId, Window lampArea, Range firstBlock, Range secondBlock, IMessage sourceAddress, LampState lampState, ProtocolEnums.SetLampStateOptions options = (ProtocolEnums.SetLampStateOptions)15, uint fadeTime = 0u, ByteData data = null, LampState previousState = null)
    {
        // If omitted, options default to enum value 15 and fadeTime to 0, and data and
        // previousState stay null. podaurscwg receives all of them unchanged.
        var stateMachine = new podaurscwg()
        {
            bfnsvehntr = this,
            bfnsvehnts = address,
            bfnsvehntt = targetId,
            bfnsvehntu = lampArea,
            bfnsvehntv = firstBlock,
            bfnsvehntw = secondBlock,
            bfnsvehntx = sourceAddress,
            bfnsvehnty = lampState,
            bfnsvehntz = options,
            bfnsvehnua = fadeTime,
            bfnsvehnub = data,
            bfnsvehnuc = previousState,
            bfnsvehntq = AsyncTaskMethodBuilder<unnshajbud>.Create(),
            bfnsvehntp = -1
        };
        AsyncTaskMethodBuilder<unnshajbud> builder = stateMachine.bfnsvehntq;
        builder.Start<podaurscwg>(ref stateMachine);
        return stateMachine.bfnsvehntq.Task;
    }

    [DebuggerStepThrough, AsyncStateMachine(typeof(podaurscwh))]
    public Task<unnshajbud> SetAreaLevelWithDelayAsync(IMessage address, ushort targetId, Window lampArea, Range firstBlock, Range secondBlock, IMessage sourceAddress, uint delay, AreaLevel areaLevel = null, ColorSettings color = null, FadeSettings fade = null, Attenuation attenuation = null)
    {
        // This has the same shape as SetAreaLevelAsync with an extra delay field, and the work
        // runs in podaurscwh.
        var stateMachine = new podaurscwh()
        {
            rdnisnfjtz = this,
            rdnisnfjua = address,
            rdnisnfjub = targetId,
            rdnisnfjuc = lampArea,
            rdnisnfjud = firstBlock,
            rdnisnfjue = secondBlock,
            rdnisnfjuf = sourceAddress,
            rdnisnfjug = delay,
            rdnisnfjuh = areaLevel,
            rdnisnfjui = color,
            rdnisnfjuj = fade,
            rdnisnfjuk = attenuation,
            rdnisnfjty = AsyncTaskMethodBuilder<unnshajbud>.Create(),
            rdnisnfjtx = -1
        };
        AsyncTaskMethodBuilder<unnshajbud> builder = stateMachine.rdnisnfjty;
        builder.Start<podaurscwh>(ref stateMachine);
        return stateMachine.rdnisnfjty.Task;
    }

    [DebuggerStepThrough, AsyncStateMachine(typeof(podaurscwi))]
    public Task<unnshajbud> SetLevelAsync(IMessage address, ushort targetId, Window lampArea, Range firstBlock, Range secondBlock, IMessage sourceAddress, ushort levelValue, DeviceId lampOptions = null, ushort fadeTime = 0xffff, ByteData lampState = null)
    {
        // Here fadeTime defaults to 0xFFFF (65535) rather than 0 as in SetLampStateAsync.
        // podaurscwi receives every value exactly as given.
        var stateMachine = new podaurscwi()
        {
            owner = this,
            address = address,
            targetId = targetId,
            lampArea = lampArea,
            firstBlock = firstBlock,
            secondBlock = secondBlock,
            sourceAddress = sourceAddress,
            levelValue = levelValue,
            lampOptions = lampOptions,
            fadeTime = fadeTime,
            lampState = lampState,
            builder = AsyncTaskMethodBuilder<unnshajbud>.Create(),
            state = -1
        };
        AsyncTaskMethodBuilder<unnshajbud> builder = stateMachine.builder;
        builder.Start<podaurscwi>(ref stateMachine);
        return stateMachine.builder.Task;
    }

    [AsyncStateMachine(typeof(KeypadCommandStateMachine)), DebuggerStepThrough]
    public Task<unnshajbud> SendKeypadCommandAsync(IMessage address, ushort targetId, Window lampArea, Range firstBlock, Range secondBlock, IMessage sourceAddress, ProtocolEnums.TKeypadCommand command, int commandIndex)
    {
        // commandIndex is an int carried unchanged beside command, and KeypadCommandStateMachine
        // performs the send.
        var stateMachine = new KeypadCommandStateMachine()
        {
            owner = this,
            address = address,
            targetId = targetId,
            lampArea = lampArea,
            firstBlock = firstBlock,
            secondBlock = secondBlock,
            sourceAddress = sourceAddress,
            command = command,
            commandIndex = commandIndex,
            builder = AsyncTaskMethodBuilder<unnshajbud>.Create(),
            state = -1
        };
        AsyncTaskMethodBuilder<unnshajbud> builder = stateMachine.builder;
        builder.Start<KeypadCommandStateMachine>(ref stateMachine);
        return stateMachine.builder.Task;
    }

    public unnshajbud SelectItem(IMessage message, ushort id)
    {
        unnshajbud handler = new unnshajbud();
        Packet2 item = MessageFactory.vfeycwylvi(message, id, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud RunLongOperation(IMessage message)
    {
        unnshajbud handler = new unnshajbud();
        Packet2 item = MessageFactory.vfeycwylvj(message, this.Config);
        // The 0xAFC8 (45000) timeout is the largest literal set in this class. It is applied
        // before SendRequest, so it is in place from the moment of dispatch.
        handler.SetTimeout(0xafc8);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud SetKeys(IMessage message, byte[] primaryKey, byte[] secondaryKey, ByteData options)
    {
        // Both arrays must pass ValidateKeyLength before index 15 is touched. Arrays are passed by
        // reference, so the two writes below change the caller's own arrays.
        this.ValidateKeyLength(primaryKey);
        this.ValidateKeyLength(secondaryKey);
        // These lines force on the top bit of the primary key's last byte and force it off in the
        // secondary key, so the two keys always differ in that bit. For example, a last byte of
        // 0x05 becomes 0x85 in the primary, and 0xFF becomes 0x7F in the secondary.
        primaryKey[15] = (byte)(primaryKey[15] | 0x80);
        secondaryKey[15] = (byte)(secondaryKey[15] & 0x7f);
        unnshajbud handler = new unnshajbud();
        Packet2 item = MessageFactory.vfeycwylvl(message, primaryKey, secondaryKey, options, this.Config);
        // The timeout is 0x2328 (9000), set before dispatch.
        handler.SetTimeout(0x2328);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud SetMasterKey(IMessage message, byte[] key)
    {
        this.ValidateKeyLength(key);
        // The option value 0 is wrapped in ByteData as the options block of the packet.
        CommandSpec mask = new CommandSpec
        {
            uqydbikpqn = (ProtocolEnums.SetMasterOptions)0
        };
        // As in SetKeys, the top bit of the key's last byte is set in the caller's array. The
        // second key slot gets a new 16-byte array of zeros.
        key[15] = (byte)(key[15] | 0x80);
        unnshajbud handler = new unnshajbud();
        byte[] array = new byte[0x10];
        Packet2 item = MessageFactory.vfeycwylvk(message, key, array, new ByteData(mask), this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    [Obsolete("Don't await this! Use the async edition", false)]
    public unnshajbud ClearKeys(IMessage message)
    {
        // The SetMasterKey call below builds its own mask and does not use this one; this mask
        // becomes the options of the later SetKeys request.
        CommandSpec mask = new CommandSpec
        {
            uqydbikpqn = (ProtocolEnums.SetMasterOptions)0
        };
        // The calling thread blocks until the first request completes, so SetKeys is sent only
        // afterwards, whatever the first reply was.
        unnshajbud handler = this.SetMasterKey(message, new byte[0x10]);
        handler.WaitForCompletion();
        // The secondary key is all 0xFF bytes. SetKeys clears its top bit, so its last byte goes
        // out as 0x7F, while the last byte of the zero primary key becomes 0x80.
        byte[] fullKey = new byte[0x10];
        for (int i = 0; i < 0x10; i++)
        {
            fullKey[i] = 0xff;
        }
        return this.SetKeys(message, new byte[0x10], fullKey, new ByteData(mask));
    }

    public LatestValueHandler GetLatestValue(IMessage message)
    {
        LatestValueHandler handler = new LatestValueHandler();
        Packet2 item = MessageFactory.vfeycwylvn(message, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud SetMode(IMessage message, byte mode)
    {
        unnshajbud handler = new unnshajbud();
        Packet2 item = MessageFactory.vfeycwylvp(message, mode, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public ConfigHandler GetConfig(IMessage message)
    {
        ConfigHandler handler = new ConfigHandler();
        Packet2 item = MessageFactory.vfeycwylvo(message, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbug RequestStatus(IMessage message)
    {
        unnshajbug handler = new unnshajbug();
        Packet2 item = MessageFactory.vfeycwylwg(message, this.Config);
        // This uses the class's DefaultTimeout rather than a literal, set before the request is
        // dispatched.
        handler.SetTimeout(DefaultTimeout);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud SetFilter(IMessage message, byte index, Filter filter)
    {
        // The filter is wrapped in an otherwise default Bounds so that ValidateBounds can check
        // it. Passing hasState true skips the dsgnsdrhny and dsgnsdrhnz checks, so those unset
        // fields are never read.
        Bounds addr = new Bounds
        {
            dsgnsdrhnx = filter
        };
        this.ValidateBounds(addr, true);
        unnshajbud handler = new unnshajbud();
        Packet2 item = MessageFactory.vfeycwylvq(message, index, filter, this.Config);
        // The timeout is 0x2710 (10000).
        handler.SetTimeout(0x2710);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud SetChannel(IMessage message, byte channel)
    {
        unnshajbud handler = new unnshajbud();
        Packet2 item = MessageFactory.vfeycwylvr(message, channel, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud RequestRefresh(IMessage message)
    {
        unnshajbud handler = new unnshajbud();
        Packet2 item = MessageFactory.vfeycwylvs(message, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud ConfigureEntry(IMessage message, bool enabled, ushort id, mnpsnfkcsm entry)
    {
        unnshajbud handler = new unnshajbud();
        Packet2 item = MessageFactory.vfeycwymde(message, enabled, id, entry, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud ClearEntries(IMessage message)
    {
        unnshajbud handler = new unnshajbud();
        Packet2 item = MessageFactory.vfeycwymdf(message, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public ObjectResponse2 GetObject(IMessage message, ushort id)
    {
        ObjectResponse2 handler = new ObjectResponse2();
        Packet2 item = MessageFactory.vfeycwymdh(message, id, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud CommitChanges(IMessage message)
    {
        unnshajbud handler = new unnshajbud();
        Packet2 item = MessageFactory.vfeycwymdg(message, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public ConfigurationHandler3 GetConfiguration(IMessage message)
    {
        ConfigurationHandler3 handler = new ConfigurationHandler3();
        Packet2 item = MessageFactory.vfeycwylvt(message, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public ConfigurationHandler3 GetExtendedConfiguration(IMessage message)
    {
        // This shares the ConfigurationHandler3 handler type with GetConfiguration; only the
        // factory call differs.
        ConfigurationHandler3 handler = new ConfigurationHandler3();
        Packet2 item = MessageFactory.vfeycwylvu(message, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public InfoHandler2 GetInfo(IMessage message, ushort id)
    {
        InfoHandler2 handler = new InfoHandler2();
        Packet2 item = MessageFactory.vfeycwylvv(message, id, this.Config);
        // The timeout is 0x1770 (6000).
        handler.SetTimeout(0x1770);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public ParameterHandler GetParameter(IMessage message, byte parameter)
    {
        ParameterHandler handler = new ParameterHandler();
        Packet2 item = MessageFactory.vfeycwylvw(message, parameter, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud SetFlags(IMessage message, bool first, bool second = false)
    {
        unnshajbud handler = new unnshajbud();
        Packet2 item = MessageFactory.vfeycwylvx(message, first, second, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud SetPeripheralState(RoutedMessage destination, ProtocolEnums.OblaniaPeripheralState state)
    {
        unnshajbud handler = new unnshajbud();
        // The peripheral methods take a RoutedMessage, which serves both as input to the factory
        // and as the SendRequest target.
        Packet2 item = MessageFactory.vfeycwylzy(destination, state, this.Config);
        this.SendRequest(destination, item, handler);
        return handler;
    }

    public ConfigurationResponseHandler GetPeripheralConfiguration(RoutedMessage destination)
    {
        ConfigurationResponseHandler handler = new ConfigurationResponseHandler();
        Packet2 item = MessageFactory.vfeycwylzz(destination, this.Config);
        this.SendRequest(destination, item, handler);
        return handler;
    }

    public DeviceReplyHandler SetCalibrationStage(RoutedMessage destination, ProtocolEnums.CalStage stage)
    {
        // A unnshajbud handler is created but returned as DeviceReplyHandler.
        unnshajbud handler = new unnshajbud();
        Packet2 item = MessageFactory.vfeycwymab(destination, stage, this.Config);
        this.SendRequest(destination, item, handler);
        return handler;
    }

    public DeviceResponseHandler GetPeripheralDevice(RoutedMessage destination)
    {
        DeviceResponseHandler handler = new DeviceResponseHandler();
        Packet2 item = MessageFactory.vfeycwymaa(destination, this.Config);
        this.SendRequest(destination, item, handler);
        return handler;
    }

    public unnshajbud SendUnconfiguredRequest(IMessage message)
    {
        unnshajbud handler = new unnshajbud();
        // As with SendBasicRequest, the factory takes no Config.
        Packet2 item = MessageFactory.vfeycwylwa(message);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud SetFixtureValues(IMessage message, FixtureValues values, ushort index)
    {
        unnshajbud handler = new unnshajbud();
        // Unlike the other builders, this factory takes Config as its second argument, before the
        // values and the index.
        Packet2 item = MessageFactory.vfeycwylwb(message, this.Config, values, index);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud SetFixtureIndex(IMessage message, ushort index)
    {
        unnshajbud handler = new unnshajbud();
        Packet2 item = MessageFactory.vfeycwylwc(message, this.Config, index);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbud RunTimedOperation(IMessage message)
    {
        unnshajbud handler = new unnshajbud();
        // The 0x2710 (10000) timeout is set before the packet is even built.
        handler.SetTimeout(0x2710);
        Packet2 item = MessageFactory.vfeycwylwd(message, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public EntryCollector GetEntries(IMessage message)
    {
        EntryCollector handler = new EntryCollector();
        Packet2 item = MessageFactory.vfeycwylwe(message, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public XmlResponseAssembler GetXml(IMessage message)
    {
        XmlResponseAssembler handler = new XmlResponseAssembler();
        Packet2 item = MessageFactory.vfeycwylwf(message, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    private void ValidateWindow(Window window)
    {
        // A nonzero uvahqkjbry byte counts as state. That relaxes ValidateBounds, so the window's
        // dsgnsdrhny and dsgnsdrhnz arrays may then be all zero.
        bool hasState = this.IsNonZero(window.uvahqkjbry);
        this.ValidateBounds(window.uvahqkjbrv, hasState);
    }

    private void ValidateBounds(Bounds bounds, bool hasState)
    {
        // The flag starts true and each failed rule clears it, so all rules are evaluated before
        // the single throw, whose message comes from StringTable. The filter's ubvduthpmz must
        // have a nonzero byte, and either ubvduthpnb is nonzero or ubvduthpna has a nonzero byte.
        // For example, ubvduthpnb = 0 with ubvduthpna all zero fails even when everything else is
        // set.
        bool flag = true;
        if (!this.HasNonZeroByte(bounds.dsgnsdrhnx.ubvduthpmz))
        {
            flag = false;
        }
        if (!this.IsNonZero(bounds.dsgnsdrhnx.ubvduthpnb) && !this.HasNonZeroByte(bounds.dsgnsdrhnx.ubvduthpna))
        {
            flag = false;
        }
        // Because of the short-circuit on !hasState, the two arrays are not read at all when state
        // is present. Without state, both must have a nonzero byte.
        if (!hasState && (!this.HasNonZeroByte(bounds.dsgnsdrhny) || !this.HasNonZeroByte(bounds.dsgnsdrhnz)))
        {
            flag = false;
        }
        if (!flag)
        {
            throw new Exception(StringTable.Resolve(0x62d4));
        }
    }

    private bool HasNonZeroByte(byte[] bytes)
    {
        // An empty array returns false, so it fails validation just as an all-zero array does.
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

    public DeviceReplyHandler SetOutputs(DeviceAddress2 device, ushort[] outputs, bool[] states, bool latched)
    {
        DeviceReplyHandler handler = new DeviceReplyHandler();
        // Outputs and states are matched by index, so unequal lengths are refused. The mismatch is
        // only logged and nothing is sent, so the returned handler has no request behind it. For
        // example, with 3 outputs and 2 states no packet is built.
        if (outputs.Length != states.Length)
        {
            Logger.Instance.Write(StringTable.Resolve(0x71f1), new object[0]);
        }
        else
        {
            // This goes through Send with the device's Address rather than through SendRequest,
            // and the factory takes no Config.
            Packet2 item = MessageFactory.vfeycwylxb(device, outputs, states, latched);
            this.Send(item, device.Address, handler);
        }
        return handler;
    }

    public unnshajbra ReadRawRecord(DeviceAddress2 device, byte index)
    {
        unnshajbra handler = new unnshajbra();
        // ReadRawRecord, ReadRecord and ReadData share this route; only the factory method and the
        // handler type differ.
        Packet2 item = MessageFactory.vfeycwylxo(device, index, this.Config);
        this.Send(item, device.Address, handler);
        return handler;
    }

    public RecordResponseHandler ReadRecord(DeviceAddress2 device, byte index)
    {
        RecordResponseHandler handler = new RecordResponseHandler();
        Packet2 item = MessageFactory.vfeycwylxp(device, index, this.Config);
        this.Send(item, device.Address, handler);
        return handler;
    }

    public DataResponseHandler ReadData(DeviceAddress2 device, byte index)
    {
        DataResponseHandler handler = new DataResponseHandler();
        Packet2 item = MessageFactory.vfeycwylxq(device, index, this.Config);
        this.Send(item, device.Address, handler);
        return handler;
    }

    public DeviceReplyHandler RunDiagnosticTest(IMessage message, ProtocolEnums.DiagnosticTestName test, byte count = 1)
    {
        DeviceReplyHandler handler = new DeviceReplyHandler();
        // No data block is passed here, and count, which defaults to 1, is sent as given.
        Packet2 item = MessageFactory.vfeycwylxr(message, test, count, null, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public unnshajbls RunDiagnosticTestWithData(IMessage message, mnpsnfkcdp data)
    {
        unnshajbls handler = new unnshajbls();
        // The test is fixed to enum value 8 with count 0, and the caller's data block replaces the
        // null that RunDiagnosticTest passes.
        Packet2 item = MessageFactory.vfeycwylxr(message, (ProtocolEnums.DiagnosticTestName)8, 0, data, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public DeviceReplyHandler Reset(DeviceAddress2 device)
    {
        DeviceReplyHandler handler = new DeviceReplyHandler();
        // This overload addresses the device directly through Send and builds its packet without
        // Config. The IMessage overload below uses SendRequest and Config.
        Packet2 item = MessageFactory.vfeycwylxm(device);
        this.Send(item, device.Address, handler);
        return handler;
    }

    public DeviceReplyHandler Reset(IMessage message)
    {
        DeviceReplyHandler handler = new DeviceReplyHandler();
        Packet2 item = MessageFactory.vfeycwylxn(message, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public DeviceReplyHandler SetIdentifier(IMessage message, ushort id)
    {
        DeviceReplyHandler handler = new DeviceReplyHandler();
        Packet2 item = MessageFactory.vfeycwylxv(message, id, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    public DetailsResponseHandler GetDetails(IMessage message)
    {
        DetailsResponseHandler handler = new DetailsResponseHandler();
        Packet2 item = MessageFactory.vfeycwylxw(message, this.Config);
        this.SendRequest(message, item, handler);
        return handler;
    }

    [Obsolete("Don't await this! Use the async edition", false)]
    public ResponseAssembler GetAssembledResponse(RoutedMessage destination, ResponseAssembler previous = null)
    {
        ResponseAssembler assembler;
        // When previous is given, the new assembler is constructed from it, so this call carries
        // on from the earlier state.
        if (previous != null)
        {
            assembler = new ResponseAssembler(previous);
        }
        else
        {
            assembler = new ResponseAssembler();
        }
        // The timeout is 0x1770 (6000).
        assembler.SetTimeout(0x1770);
        // Only a fresh call sends the initial request and blocks until it completes. When previous
        // is supplied, the check below runs directly on the assembler built from it.
        if (previous == null)
        {
            Packet2 item = MessageFactory.vfeycwylyd(destination, this.Config);
            this.SendRequest(destination, item, assembler);
            assembler.WaitForCompletion();
        }
        // A follow-up is considered when a fresh request ended with a nonzero status, or always
        // when continuing from previous. It is sent only if npeykexwes() is non-empty and
        // lopguacbit is positive. A fresh call with status 0 returns the first assembler at once.
        if ((assembler.Status.oblaniaStatus != (ProtocolEnums.OblaniaStatusCode)0) || (previous != null))
        {
            if ((assembler.npeykexwes().Count != 0) && (assembler.lopguacbit > 0))
            {
                Logger.Instance.Write(StringTable.Resolve(0x71df) + assembler.npeykexwes().Count, new object[0]);
                // The follow-up packet is built from the npeykexwes() collection, and a new
                // assembler built from the current one receives the reply. The call blocks again
                // and returns that assembler, so at most one follow-up is sent per call. A caller
                // can pass the result back as previous for another round.
                Packet2 item = MessageFactory.vfeycwylye(destination, assembler.npeykexwes(), this.Config);
                ResponseAssembler retry = new ResponseAssembler(assembler);
                this.SendRequest(destination, item, retry);
                retry.WaitForCompletion();
                return retry;
            }
        }
        return assembler;
    }

    [AsyncStateMachine(typeof(podaurscwk)), DebuggerStepThrough]
    public Task<ResponseAssembler> GetAssembledResponseAsync(RoutedMessage destination, ResponseAssembler previous = null)
    {
        // Only destination and previous are captured. The request sequence runs in podaurscwk and
        // returns a Task instead of blocking the caller.
        var stateMachine = new podaurscwk()
        {
            owner = this,
            address = destination,
            certcqxexx = previous,
            builder = AsyncTaskMethodBuilder<ResponseAssembler>.Create(),
            certcqxext = -1
        };
        AsyncTaskMethodBuilder<ResponseAssembler> builder = stateMachine.builder;
        builder.Start<podaurscwk>(ref stateMachine);
        return stateMachine.builder.Task;
    }

    [Obsolete("Don't await this! Use the async edition", false)]
    public XmlSubtreeResponseHandler SendXml(RoutedMessage destination, string xml)
    {
        XmlSubtreeResponseHandler handler = new XmlSubtreeResponseHandler();
        byte[] array;
        // If the XML cannot be converted to bytes, the handler is reset and returned without any
        // request being sent.
        if (!unnshajblc.TryConvertXml(xml, out array))
        {
            handler.ResetSubtree();
            return handler;
        }
        // The converted bytes may be split into several packets. They are sent strictly one at a
        // time, each with its own handler and a blocking wait, so the next part is dispatched only
        // after the previous reply.
        IList<Packet2> list = MessageFactory.vfeycwyluv(destination, array, this.Config);
        foreach (Packet2 item in list)
        {
            handler = new XmlSubtreeResponseHandler();
            this.SendRequest(destination, item, handler);
            handler.WaitForCompletion();
            // The first nonzero status stops the loop and returns that part's handler; with three
            // packets and a failure on the second, the third is never sent. If every part
            // succeeds, the last handler is returned. If the list is empty, the initial handler,
            // which carried no request, comes back.
            if (handler.Status.oblaniaStatus != (ProtocolEnums.OblaniaStatusCode)0)
            {
                return handler;
            }
        }
        return handler;
    }

    public unnshajbud SetAnalogInput(DeviceAddress2 device, ushort input, bool enabled)
    {
        unnshajbud handler = new unnshajbud();
        // The input number selects the target inside the device on the ANALOG_INPUT interface,
        // with the third argument fixed at 0. GetAnalogInput builds the same destination.
        RoutedMessage destination = new RoutedMessage(device, input, 0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_INPUT);
        Packet2 item = MessageFactory.vfeycwymaj(destination, enabled, this.Config);
        this.SendRequest(destination, item, handler);
        return handler;
    }

    public LegacyToggleHandler GetAnalogInput(DeviceAddress2 device, ushort input)
    {
        LegacyToggleHandler handler = new LegacyToggleHandler();
        RoutedMessage destination = new RoutedMessage(device, input, 0, MessageFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_INPUT);
        Packet2 item = MessageFactory.vfeycwymak(destination, this.Config);
        this.SendRequest(destination, item, handler);
        return handler;
    }

    public unnshajbud SetDmxTermination(DeviceAddress2 device, ProtocolEnums.TDMXTerminationOptions options)
    {
        unnshajbud handler = new unnshajbud();
        // Here the destination wraps the whole device, with no input index or interface given.
        RoutedMessage destination = new RoutedMessage(device);
        Packet2 item = MessageFactory.vfeycwymal(destination, options, this.Config);
        this.SendRequest(destination, item, handler);
        return handler;
    }

    public unnshajbmp GetDmxTermination(DeviceAddress2 device)
    {
        unnshajbmp handler = new unnshajbmp();
        RoutedMessage destination = new RoutedMessage(device);
        Packet2 item = MessageFactory.vfeycwymam(destination, this.Config);
        this.SendRequest(destination, item, handler);
        return handler;
    }

    public ResponseRecorder GetRecordedResponses(DeviceAddress2 device)
    {
        ResponseRecorder handler = new ResponseRecorder();
        RoutedMessage destination = new RoutedMessage(device);
        Packet2 item = MessageFactory.vfeycwyman(destination, this.Config);
        this.SendRequest(destination, item, handler);
        return handler;
    }

    public GenericResponseHandler SetDcOutSense(RoutedMessage destination, uint first, uint second)
    {
        GenericResponseHandler handler = new GenericResponseHandler();
        // Opcode 0 carries the two values. GetDcOutSense sends opcode 1 with no values through the
        // same factory method, so the two requests differ only in opcode and payload.
        mnpsnfkcjz payload = new mnpsnfkcjz((ProtocolEnums.TSetDCOutSenseOpcode)0, new mnpsnfkcjx(first, second));
        Packet2 item = MessageFactory.vfeycwymao(destination, payload, this.Config);
        this.SendRequest(destination, item, handler);
        return handler;
    }

    public GenericResponseHandler GetDcOutSense(RoutedMessage destination)
    {
        GenericResponseHandler handler = new GenericResponseHandler();
        mnpsnfkcjz payload = new mnpsnfkcjz
        {
            xgrohadobv = (ProtocolEnums.TSetDCOutSenseOpcode)1
        };
        Packet2 item = MessageFactory.vfeycwymao(destination, payload, this.Config);
        this.SendRequest(destination, item, handler);
        return handler;
    }
}
