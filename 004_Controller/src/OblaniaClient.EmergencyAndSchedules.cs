/*
 * Gives the device client one method per device command, and every method follows the same path:
 * create a response handler, have CommandFactory build a CommandMessage (usually stamped with the
 * shared Session), send the message, and return that same handler to the caller. Methods that take
 * a DeviceAddress mostly send through OnResponse, keyed by the address's numeric Address. Methods
 * that take a DeviceTarget or ClientDeviceWrapper send through SendPacket. A few methods set a
 * custom timeout on the handler or check their input first. The rule-storing methods instead fill
 * an async state machine and return its Task.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using AnalogProfile = Oblania.Controller.Controller.AnalogProfile;
using GenericHandler = Oblania.Controller.Response.GenericHandler;

public partial class OblaniaClient : IDeviceController, IDisposable
{
    #region Generic

    /// Reads the attributes selected by the header
    public AttributesHandler ReadAttributes(DeviceAddress address, CommandHeader header)
    {
        // A new handler is made on every call, so no two requests share response state; the caller
        // reads the reply from the object returned below.
        AttributesHandler handler = new AttributesHandler();

        // The header chooses which attributes the device reports; Session is passed so the message
        // carries the client's current session value.
        CommandMessage message = CommandFactory.CreateReadAttributes(address, Session, header);

        // Routed by the address's numeric Address instead of a target object, which is why this
        // method takes a DeviceAddress.
        OnResponse(message, address.Address, handler);

        // The same instance handed to OnResponse is returned, so the caller observes whatever the
        // send path writes into it.
        return handler;
    }

    public DeviceInfoHandler3 ReadAttributesWithFlag(DeviceAddress address, bool flag = false)
    {
        DeviceInfoHandler3 handler = new DeviceInfoHandler3();

        // When the caller gives no value, the flag defaults to false and is passed straight
        // through to the factory.
        CommandMessage message = CommandFactory.CreateReadAttributesWithFlag(address, Session, flag);

        OnResponse(message, address.Address, handler);

        return handler;
    }

    /// Get zone
    public ReadinessResponseHandler GetZone(DeviceTarget target)
    {
        ReadinessResponseHandler handler = new ReadinessResponseHandler();

        CommandMessage message = CommandFactory.CreateGetZone(target, Session);

        // Goes through SendPacket with the target itself, unlike the address-keyed methods above
        // that call OnResponse.
        SendPacket(target, message, handler);

        return handler;
    }

    /// <summary>
    /// Takes a DeviceStatus instead of an address or target, so the reply cannot be keyed to a
    /// device.
    /// </summary>
    public DeviceStatusHandler ScheduleCommand(DeviceStatus status)
    {
        DeviceStatusHandler handler = new DeviceStatusHandler();

        CommandMessage message = CommandFactory.CreateScheduleCommand(status, Session);

        // Passes 0ul as the routing address because this method has no device address to key the
        // response on.
        OnResponse(message, 0ul, handler);

        return handler;
    }

    public InfoHandler FadeColor(ClientDeviceWrapper device, ProtocolEnums.TFadeValueType fadeValueType)
    {
        InfoHandler handler = new InfoHandler();

        // The fade value type is forwarded unchanged; this method performs no range check on it.
        CommandMessage message = CommandFactory.CreateFadeColor(device, fadeValueType, Session);

        SendPacket(device, message, handler);

        return handler;
    }

    public ConfigResponseHandler ReadStatus(DeviceAddress address)
    {
        ConfigResponseHandler handler = new ConfigResponseHandler();

        CommandMessage message = CommandFactory.CreateReadStatus(address, Session);

        OnResponse(message, address.Address, handler);

        return handler;
    }

    public ChunkHandler GetInputInfo(DeviceAddress address, ushort input)
    {
        ChunkHandler handler = new ChunkHandler();

        // The input number goes into the message as a ushort, so callers can select inputs 0
        // through 65535.
        CommandMessage message = CommandFactory.CreateGetInputInfo(address, Session, input);

        OnResponse(message, address.Address, handler);

        return handler;
    }

    public BatchHandler ReadEui64Config(DeviceAddress address, ushort value)
    {
        BatchHandler handler = new BatchHandler();

        // The value is forwarded to the factory unchanged, together with the address and Session.
        CommandMessage message = CommandFactory.CreateReadEui64Config(address, Session, value);

        OnResponse(message, address.Address, handler);

        return handler;
    }

    public PartsCollectHandler ReadEui64Status(DeviceAddress address)
    {
        PartsCollectHandler handler = new PartsCollectHandler();

        CommandMessage message = CommandFactory.CreateReadEui64Status(address, Session);

        OnResponse(message, address.Address, handler);

        return handler;
    }

    public Eui64WriteHandler WriteEui64Config(DeviceAddress address)
    {
        Eui64WriteHandler handler = new Eui64WriteHandler();

        CommandMessage message = CommandFactory.CreateWriteEui64Config(address, Session);

        OnResponse(message, address.Address, handler);

        return handler;
    }

    public IdentifierHandler SendAddressed(DeviceTarget target, DeviceEndpoint endpoint)
    {
        IdentifierHandler handler = new IdentifierHandler();

        // Unlike most builders here, this one is given no Session, so the message depends only on
        // the target and endpoint.
        CommandMessage message = CommandFactory.CreateAddressed(target, endpoint);

        SendPacket(target, message, handler);

        return handler;
    }
    #endregion

    #region Emergency

    /// Sets Emergency State
    public GenericHandler SetEmergencyState(DeviceTarget target, ProtocolEnums.TEmergencyState state)
    {
        GenericHandler handler = new GenericHandler();

        // The third argument is 0u instead of Session, so this message does not carry the client's
        // session value.
        CommandMessage message = CommandFactory.CreateSetEmergencyState(target, state, 0u);

        SendPacket(target, message, handler);

        return handler;
    }

    /// Sets Emergency Configuration
    public StatusHandler3 SetEmergencyConfig(DeviceTarget target, ProtocolEnums.TEmergencyCfg cfg)
    {
        StatusHandler3 handler = new StatusHandler3();

        CommandMessage message = CommandFactory.CreateSetEmergencyConfig(target, cfg, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public StatusHandler3 SetEmergencyEnabled(DeviceTarget target, bool enabled)
    {
        StatusHandler3 handler = new StatusHandler3();

        // The enabled flag is passed as a bool and the factory turns it into the message payload.
        CommandMessage message = CommandFactory.CreateSetEmergencyEnabled(target, enabled, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public ResultHandler GetEmergencyConfig(ClientDeviceWrapper device, ushort value)
    {
        ResultHandler handler = new ResultHandler();

        // The device wrapper is passed straight to SendPacket below, with no address lookup.
        CommandMessage message = CommandFactory.CreateGetEmergencyConfig(device, value, Session);

        // The longest timeout set in this file; it is applied before SendPacket, so the handler
        // already holds it when the message is sent.
        handler.SetCustomTimeout(60000);

        SendPacket(device, message, handler);

        return handler;
    }

    public ListResponseHandler GetEmergencyState(DeviceTarget target)
    {
        ListResponseHandler handler = new ListResponseHandler();

        CommandMessage message = CommandFactory.CreateGetEmergencyState(target, Session);

        // Set before sending, so the handler waits with this custom value instead of its default.
        handler.SetCustomTimeout(6000);

        SendPacket(target, message, handler);

        return handler;
    }
    #endregion

    #region State

    /// Sets the startup config
    public StatusHandler3 SendStartupConfig(DeviceTarget target, ProtocolEnums.TStartupConfig cfg)
    {
        StatusHandler3 handler = new StatusHandler3();

        CommandMessage message = CommandFactory.CreateStartupConfig(target, cfg, Session);

        // The startup-config reply gets the same custom timeout value (6000) as the
        // emergency-state query.
        handler.SetCustomTimeout(6000);

        SendPacket(target, message, handler);

        return handler;
    }

    public AckHandler SendLongTimedAck(ClientDeviceWrapper device)
    {
        AckHandler handler = new AckHandler();

        CommandMessage message = CommandFactory.CreateLongTimedAck(device, Session);

        // Also 6000, matching SendSixSecondAck further down.
        handler.SetCustomTimeout(6000);

        SendPacket(device, message, handler);

        return handler;
    }

    public DescriptorHandler2 GetRawData(DeviceTarget target)
    {
        DescriptorHandler2 handler = new DescriptorHandler2();

        CommandMessage message = CommandFactory.CreateGetRawData(target, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    /// <summary>
    /// Expects nmk to be exactly 16 bytes; a null array fails at the Length check with a
    /// NullReferenceException.
    /// </summary>
    public StatusHandler3 SetRawData(DeviceTarget target, bool flag, byte[] nmk)
    {
        // The check runs before any handler or message exists, so a wrong length stops the call
        // before anything is sent. For example, a 15-byte or 32-byte array throws here.
        if (nmk.Length != 16)
        {
            throw new Exception("NMK length must be 16");
        }

        StatusHandler3 handler = new StatusHandler3();

        // The flag and the 16-byte array are handed to the factory together with Session.
        CommandMessage message = CommandFactory.CreateSetRawData(target, flag, nmk, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public GenericHandler SetRouteTimeout(DeviceTarget target, uint timeout)
    {
        GenericHandler handler = new GenericHandler();

        // The timeout is a uint and is forwarded as given; zero is not treated specially here.
        CommandMessage message = CommandFactory.CreateSetRouteTimeout(target, timeout, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public CounterHandler3 GetRouteStatus(DeviceTarget target)
    {
        CounterHandler3 handler = new CounterHandler3();

        CommandMessage message = CommandFactory.CreateGetRouteStatus(target, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public ProvisionHandler SendProvision(DeviceAddress address)
    {
        ProvisionHandler handler = new ProvisionHandler();

        CommandMessage message = CommandFactory.CreateProvision(address, Session);

        // Provisioning is keyed by the address's numeric Address, like the other
        // DeviceAddress-based requests.
        OnResponse(message, address.Address, handler);

        return handler;
    }

    /// <summary>
    /// The entries list is forwarded to the factory without any check for emptiness or duplicates.
    /// </summary>
    public StatusHandler3 SetNodeEntries(DeviceAddress address, List<NodeEntry> entries)
    {
        StatusHandler3 handler = new StatusHandler3();

        // Builds a wrapper from the address's SubnetId and NodeId on the ANALOG_IO interface, so
        // the factory addresses that interface.
        DeviceTarget target = new ClientDeviceWrapper(address, address.SubnetId, address.NodeId, CommandFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO);

        CommandMessage message = CommandFactory.CreateSetNodeEntries(target, entries, Session);

        // Set before OnResponse so the handler waits 8000 for the reply.
        handler.SetCustomTimeout(8000);

        // The message is built from the wrapper target, but the reply is still keyed by
        // address.Address.
        OnResponse(message, address.Address, handler);

        return handler;
    }

    public StatusHandler3 SendByteValue(DeviceTarget target, byte value)
    {
        StatusHandler3 handler = new StatusHandler3();

        CommandMessage message = CommandFactory.CreateByteValue(target, value, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public StatusHandler3 ClearNode(DeviceAddress address)
    {
        StatusHandler3 handler = new StatusHandler3();

        // This timeout is set before the target and message are built; what matters is that it is
        // already in place when OnResponse runs.
        handler.SetCustomTimeout(5500);

        // Uses the same ANALOG_IO wrapper pattern as SetNodeEntries, built from the address's
        // SubnetId and NodeId.
        DeviceTarget target = new ClientDeviceWrapper(address, address.SubnetId, address.NodeId, CommandFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO);

        CommandMessage message = CommandFactory.CreateClearNode(target, Session);

        OnResponse(message, address.Address, handler);

        return handler;
    }
    #endregion

    #region Analog

    /// Sets Analog Data Profile
    public StatusHandler3 SetAnalogProfile(DeviceTarget target, AnalogProfile analogProfile, int time)
    {
        StatusHandler3 handler = new StatusHandler3();

        // Converts the controller-side profile to the protocol fixture type before a message is
        // built; an unmapped profile throws here and nothing is sent.
        ProtocolEnums.DmxFixtureType fixtureType = MapAnalogProfileToFixture(analogProfile);

        // The time value is forwarded unchanged alongside the mapped fixture type.
        CommandMessage message = CommandFactory.CreateSetAnalogProfile(target, fixtureType, time, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    /// Sets Analog Data Profile
    public StatusHandler3 SetAnalogProfileEnabled(DeviceTarget target, AnalogProfile analogProfile, bool hasTunableWhite, int time)
    {
        StatusHandler3 handler = new StatusHandler3();

        // Same mapping step as SetAnalogProfile, so the same set of profiles is accepted.
        ProtocolEnums.DmxFixtureType fixtureType = MapAnalogProfileToFixture(analogProfile);

        // The literal true is always passed after hasTunableWhite, so this method can only send
        // the enabled form of the profile.
        CommandMessage message = CommandFactory.CreateSetAnalogProfileEnabled(target, fixtureType, hasTunableWhite, true, time, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public StatusHandler3 SendDmxOptions(DeviceAddress address, bool enabled)
    {
        // Wraps the plain address so SendPacket receives a device object.
        ClientDeviceWrapper device = new ClientDeviceWrapper(address);

        StatusHandler3 handler = new StatusHandler3();

        // Starts at None and changes only when enabled is true. For example, enabled = false sends
        // DmxOptions.None and enabled = true sends DmxOptions.Enabled.
        ProtocolEnums.DmxOptions options = ProtocolEnums.DmxOptions.None;

        if (enabled)
        {
            options = ProtocolEnums.DmxOptions.Enabled;
        }

        CommandMessage message = CommandFactory.CreateDmxOptions(device, options, Session);

        SendPacket(device, message, handler);

        return handler;
    }

    public ProfileResponseHandler SendProfile(DeviceAddress address)
    {
        // The wrapper is created from the address alone, so SendPacket can route to it.
        ClientDeviceWrapper device = new ClientDeviceWrapper(address);

        ProfileResponseHandler handler = new ProfileResponseHandler();

        CommandMessage message = CommandFactory.CreateProfile(device, Session);

        SendPacket(device, message, handler);

        return handler;
    }

    public StatusHandler3 SendUintValue(DeviceAddress address, uint value)
    {
        ClientDeviceWrapper device = new ClientDeviceWrapper(address);

        StatusHandler3 handler = new StatusHandler3();

        // The uint value is forwarded without range checks, so 0 through 4294967295 all reach the
        // factory.
        CommandMessage message = CommandFactory.CreateUintValue(device, value, Session);

        SendPacket(device, message, handler);

        return handler;
    }

    public StatusHandler SendLevel(DeviceAddress address)
    {
        ClientDeviceWrapper device = new ClientDeviceWrapper(address);

        StatusHandler handler = new StatusHandler();

        CommandMessage message = CommandFactory.CreateLevel(device, Session);

        SendPacket(device, message, handler);

        return handler;
    }

    /// <summary>
    /// Maps each of the fifteen listed AnalogProfile values to the DmxFixtureType of the same name.
    /// Any other value, including an undefined numeric cast, reaches the default branch and throws.
    /// Both SetAnalogProfile and SetAnalogProfileEnabled depend on this, so a profile added to
    /// AnalogProfile must also get a case here.
    /// </summary>
    private static ProtocolEnums.DmxFixtureType MapAnalogProfileToFixture(AnalogProfile analogProfile)
    {
        switch (analogProfile)
        {
            case AnalogProfile.Intensity:
                return ProtocolEnums.DmxFixtureType.Intensity;
            case AnalogProfile.RGB:
                return ProtocolEnums.DmxFixtureType.RGB;
            case AnalogProfile.RGBI:
                return ProtocolEnums.DmxFixtureType.RGBI;
            case AnalogProfile.RGBW:
                return ProtocolEnums.DmxFixtureType.RGBW;
            case AnalogProfile.Cct:
                return ProtocolEnums.DmxFixtureType.Cct;
            case AnalogProfile.Ccti:
                return ProtocolEnums.DmxFixtureType.Ccti;
            case AnalogProfile.CctDuvI:
                return ProtocolEnums.DmxFixtureType.CctDuvI;
            case AnalogProfile.Photocell:
                return ProtocolEnums.DmxFixtureType.Photocell;
            case AnalogProfile.Vibrancy:
                return ProtocolEnums.DmxFixtureType.Vibrancy;
            case AnalogProfile.IV:
                return ProtocolEnums.DmxFixtureType.IV;
            case AnalogProfile.CctV:
                return ProtocolEnums.DmxFixtureType.CctV;
            case AnalogProfile.CctIV:
                return ProtocolEnums.DmxFixtureType.CctIV;
            case AnalogProfile.CctDuvIV:
                return ProtocolEnums.DmxFixtureType.CctDuvIV;
            case AnalogProfile.XYIV:
                return ProtocolEnums.DmxFixtureType.XYIV;
            case AnalogProfile.MasterI:
                return ProtocolEnums.DmxFixtureType.MasterI;
            default:
                // Throws a plain Exception rather than a typed one, so callers cannot catch this
                // case by exception type.
                throw new Exception("Unsupported input profile type!!!");
        }
    }

    public StatusHandler3 SendSixSecondAck(DeviceAddress address)
    {
        StatusHandler3 handler = new StatusHandler3();

        CommandMessage message = CommandFactory.CreateSixSecondAck(address, Session);

        // Matches the 6000 used in SendLongTimedAck, and is set before OnResponse dispatches the
        // message.
        handler.SetCustomTimeout(6000);

        OnResponse(message, address.Address, handler);

        return handler;
    }

    public StatusHandler3 SendChannelList(DeviceTarget target, List<Tuple<int, ushort>> channels)
    {
        StatusHandler3 handler = new StatusHandler3();

        // Each tuple pairs an int with a ushort; the list is passed through as is, with no check
        // on count or order.
        CommandMessage message = CommandFactory.CreateChannelList(target, channels, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public StatusHandler3 SendByteAndShort(DeviceTarget target, byte value, ushort argument)
    {
        StatusHandler3 handler = new StatusHandler3();

        // The byte value and the ushort argument are both forwarded as given.
        CommandMessage message = CommandFactory.CreateByteAndShort(target, value, argument, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public ConfigHandler SendByte(DeviceTarget target, byte value)
    {
        ConfigHandler handler = new ConfigHandler();

        // Returns a ConfigHandler instead of StatusHandler3, so this reply is parsed as
        // configuration data.
        CommandMessage message = CommandFactory.CreateByte(target, value, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public DetailsHandler SendFixtureType(DeviceTarget target, FixtureTypeInfo fixtureType)
    {
        DetailsHandler handler = new DetailsHandler();

        // The FixtureTypeInfo object is handed to the factory without validation.
        CommandMessage message = CommandFactory.CreateFixtureType(target, fixtureType, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public StatusHandler3 SendUintWithFlag(DeviceAddress address, uint value, bool flag)
    {
        StatusHandler3 handler = new StatusHandler3();

        // Wraps the address inline for the factory but sends through OnResponse keyed by
        // address.Address.
        CommandMessage message = CommandFactory.CreateUintWithFlag(new ClientDeviceWrapper(address), value, flag, Session);

        OnResponse(message, address.Address, handler);

        return handler;
    }

    public SecurityHandler SendSecurity(DeviceAddress address)
    {
        SecurityHandler handler = new SecurityHandler();

        CommandMessage message = CommandFactory.CreateSecurity(address, Session);

        // A DeviceAddress-based request, so it is routed through OnResponse by the numeric
        // Address.
        OnResponse(message, address.Address, handler);

        return handler;
    }

    public ConfigHandler2 SendKeyState(DeviceAddress address)
    {
        ConfigHandler2 handler = new ConfigHandler2();

        CommandMessage message = CommandFactory.CreateKeyState(address, Session);

        // Dispatched the same way as SendSecurity, but read back through a ConfigHandler2.
        OnResponse(message, address.Address, handler);

        return handler;
    }

    public StatusHandler3 GetAnalogProfile(DeviceTarget target)
    {
        StatusHandler3 handler = new StatusHandler3();

        // Reads the current profile, but the reply goes to a StatusHandler3 and is not mapped back
        // to an AnalogProfile here.
        CommandMessage message = CommandFactory.CreateGetAnalogProfile(target, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public DataHandler3 SendLegacyFixture(DeviceTarget target, ProtocolEnums.TLegacyFixtureType fixtureType)
    {
        DataHandler3 handler = new DataHandler3();

        CommandMessage message = CommandFactory.CreateLegacyFixture(target, fixtureType, Session);

        // The legacy fixture request gets a 10000 timeout, set before it is sent.
        handler.SetCustomTimeout(10000);

        SendPacket(target, message, handler);

        return handler;
    }

    public GenericHandler SendHandlerOnly(DeviceTarget target)
    {
        GenericHandler handler = new GenericHandler();

        // Built with no Session, like the message in SendAddressed.
        CommandMessage message = CommandFactory.CreateHandlerOnly(target);

        SendPacket(target, message, handler);

        return handler;
    }

    public StatusHandler3 SendByteValueAck(DeviceTarget target, byte value)
    {
        StatusHandler3 handler = new StatusHandler3();

        // Sends the same kind of byte argument as SendByteValue, but through a separate factory
        // method.
        CommandMessage message = CommandFactory.CreateByteValueAck(target, value, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public StatusHandler3 SendAck(DeviceTarget target)
    {
        StatusHandler3 handler = new StatusHandler3();

        // Carries only the target and Session, with no extra payload.
        CommandMessage message = CommandFactory.CreateAck(target, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public OptionsHandler SendButton(DeviceTarget target)
    {
        OptionsHandler handler = new OptionsHandler();

        // Returns an OptionsHandler, so the reply is parsed as options data.
        CommandMessage message = CommandFactory.CreateButton(target, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public StatusHandler3 SendByteAck(DeviceTarget target, byte value)
    {
        StatusHandler3 handler = new StatusHandler3();

        // The byte value is forwarded as given, with Session.
        CommandMessage message = CommandFactory.CreateByteAck(target, value, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public ProfileHandler SendSensor(DeviceTarget target)
    {
        ProfileHandler handler = new ProfileHandler();

        // Returns a ProfileHandler, which is a different type from the ProfileResponseHandler used
        // by SendProfile.
        CommandMessage message = CommandFactory.CreateSensor(target, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public GenericHandler SendBoolHandler(DeviceTarget target, bool value)
    {
        GenericHandler handler = new GenericHandler();

        // The bool is handed to the factory unchanged; the reply goes to a generic handler.
        CommandMessage message = CommandFactory.CreateBool(target, value, Session);

        SendPacket(target, message, handler);

        return handler;
    }
    #endregion

    #region Light

    /// <summary>
    /// When the caller omits them, tint and sat default to 30.25 and -97.75, and both are passed
    /// through to the factory with payload and position.
    /// </summary>
    public StatusHandler3 SetTemperature(DeviceTarget target, PayloadData payload, double position, double tint = 30.25, double sat = -97.75)
    {
        StatusHandler3 handler = new StatusHandler3();

        // position, tint and sat are all forwarded as double values with no range check here.
        CommandMessage message = CommandFactory.CreateSetTemperature(target, payload, position, tint, sat, Session);

        SendPacket(target, message, handler);

        handler.SetCustomTimeout(8000);

        return handler;
    }

    public StatusHandler3 SetRange(DeviceTarget target, RangePoint rangeA, RangePoint rangeB, double rate)
    {
        // ValidateDateTime is run with false on both range points before the handler or message is
        // created, so both points are checked before any send.
        ValidateDateTime(rangeA, false);
        ValidateDateTime(rangeB, false);

        StatusHandler3 handler = new StatusHandler3();
        // rate is passed through unchanged along with both checked points.
        CommandMessage message = CommandFactory.CreateSetRange(target, rangeA, rangeB, rate, Session);
        SendPacket(target, message, handler);

        return handler;
    }

    public StatusHandler3 SetRangeSteps(DeviceTarget target, RangePoint rangeA, RangePoint rangeB, int stepA, int stepB)
    {
        // Same two checks as SetRange, in the same order, before the step counts are used.
        ValidateDateTime(rangeA, false);
        ValidateDateTime(rangeB, false);

        StatusHandler3 handler = new StatusHandler3();
        // stepA and stepB are ints and may be negative as far as this method is concerned; they go
        // to the factory unchanged.
        CommandMessage message = CommandFactory.CreateSetRangeSteps(target, rangeA, rangeB, stepA, stepB, Session);
        SendPacket(target, message, handler);

        return handler;
    }

    public StatusHandler3 GetRange2(DeviceTarget target)
    {
        StatusHandler3 handler = new StatusHandler3();

        // Despite the method's name, it calls CommandFactory.CreateGetRange.
        CommandMessage message = CommandFactory.CreateGetRange(target, Session);

        SendPacket(target, message, handler);

        return handler;
    }
    #endregion

    #region Rules

    /// <summary>
    /// Fills a RuleStoreMachine with every argument and runs it through AsyncTaskMethodBuilder.
    /// condition, schedule, trigger and action default to null when omitted and are stored as null
    /// on the machine. The returned Task finishes when the machine sets a result on its builder.
    /// </summary>
    public Task<StatusHandler3> SetScheduleAsync(DeviceTarget target, ushort protocolId, RuleHeader header, DateValue source, DateValue secondarySource, DeviceTarget secondaryTarget, CacheType condition = null, RuleSchedule schedule = null, RouteOptions trigger = null, RuleAction action = null)
    {
        RuleStoreMachine machine = new RuleStoreMachine();
        // Owner is set to this client so the machine can issue device requests through it.
        machine.Owner = this;
        machine.Target = target;
        machine.ProtocolId = protocolId;
        machine.Header = header;
        machine.Source = source;
        machine.SecondarySource = secondarySource;
        machine.SecondaryTarget = secondaryTarget;
        machine.Condition = condition;
        machine.Schedule = schedule;
        machine.Trigger = trigger;
        machine.Action = action;
        // Create gives a fresh builder, so each call gets its own Task.
        machine.Builder = AsyncTaskMethodBuilder<StatusHandler3>.Create();
        // A State of -1 marks the machine as not yet started before Start is called.
        machine.State = -1;
        AsyncTaskMethodBuilder<StatusHandler3> builder = machine.Builder;
        // Start runs the machine's MoveNext on the calling thread until it first awaits something
        // that has not yet completed, so part of the work can happen before this method returns.
        builder.Start(ref machine);
        // The Task is read from machine.Builder after Start, so the caller receives the task that
        // the machine completes.
        return machine.Builder.Task;
    }

    /// <summary>
    /// Follows the same builder pattern as SetScheduleAsync, but fills a RuleStoreLampMachine with
    /// lamp-specific fields. When omitted, lampOptions defaults to SetLampStateOptions.All and
    /// lampMask to 0u.
    /// </summary>
    public Task<StatusHandler3> SetLampScheduleAsync(DeviceTarget target, ushort protocolId, RuleHeader header, DateValue source, DateValue secondarySource, DeviceTarget secondaryTarget, DeviceEndpoint2 lampCondition, ProtocolEnums.SetLampStateOptions lampOptions = ProtocolEnums.SetLampStateOptions.All, uint lampMask = 0u, CommandPayload ruleFlags = null, DeviceEndpoint2 lampTarget = null)
    {
        RuleStoreLampMachine machine = new RuleStoreLampMachine();
        machine.Owner = this;
        machine.Target = target;
        machine.ProtocolId = protocolId;
        machine.Header = header;
        machine.Source = source;
        machine.SecondarySource = secondarySource;
        machine.SecondaryTarget = secondaryTarget;
        machine.LampCondition = lampCondition;
        machine.LampOptions = lampOptions;
        // The mask is stored as given, so the default 0u reaches the machine unchanged.
        machine.LampMask = lampMask;
        machine.RuleFlags = ruleFlags;
        machine.LampTarget = lampTarget;
        machine.Builder = AsyncTaskMethodBuilder<StatusHandler3>.Create();
        machine.State = -1;
        AsyncTaskMethodBuilder<StatusHandler3> builder = machine.Builder;
        builder.Start(ref machine);
        return machine.Builder.Task;
    }

    /// <summary>
    /// Uses the same builder pattern with a KeypadRuleStateMachine. The target is stored as
    /// DeviceAddress and the second trigger-like parameter as Condition2.
    /// </summary>
    public Task<StatusHandler3> SetScheduleWithDelayAsync(DeviceTarget target, ushort buttonNumber, RuleHeader header, DateValue firstLink, DateValue secondLink, DeviceTarget secondaryTarget, uint flags, CacheType condition = null, RuleSchedule schedule = null, RouteOptions condition2 = null, RuleAction action = null)
    {
        KeypadRuleStateMachine machine = new KeypadRuleStateMachine();
        machine.Owner = this;
        machine.DeviceAddress = target;
        machine.ButtonNumber = buttonNumber;
        machine.Header = header;
        machine.FirstLink = firstLink;
        machine.SecondLink = secondLink;
        machine.SecondaryTarget = secondaryTarget;
        // flags is required here, unlike the optional objects after it.
        machine.Flags = flags;
        machine.Condition = condition;
        machine.Schedule = schedule;
        machine.Condition2 = condition2;
        machine.Action = action;
        machine.Builder = AsyncTaskMethodBuilder<StatusHandler3>.Create();
        machine.State = -1;
        AsyncTaskMethodBuilder<StatusHandler3> builder = machine.Builder;
        builder.Start(ref machine);
        return machine.Builder.Task;
    }

    /// <summary>
    /// Same pattern with a LampRuleStateMachine. level defaults to 65535, the largest ushort value,
    /// when the caller does not pass one.
    /// </summary>
    public Task<StatusHandler3> SetOutputScheduleAsync(DeviceTarget target, ushort buttonNumber, RuleHeader primaryRule, DateValue firstLink, DateValue secondLink, DeviceTarget targetAddress, ushort zone, ChunkLayout lampSettings = null, ushort level = 65535, CommandPayload stateOptions = null)
    {
        LampRuleStateMachine machine = new LampRuleStateMachine();
        machine.Owner = this;
        machine.DeviceAddress = target;
        machine.ButtonNumber = buttonNumber;
        machine.PrimaryRule = primaryRule;
        machine.FirstLink = firstLink;
        machine.SecondLink = secondLink;
        machine.TargetAddress = targetAddress;
        // The zone is stored as a ushort for the machine to use.
        machine.Zone = zone;
        machine.LampSettings = lampSettings;
        machine.Level = level;
        machine.StateOptions = stateOptions;
        machine.Builder = AsyncTaskMethodBuilder<StatusHandler3>.Create();
        machine.State = -1;
        AsyncTaskMethodBuilder<StatusHandler3> builder = machine.Builder;
        builder.Start(ref machine);
        return machine.Builder.Task;
    }

    /// Stores a keypad command rule
    public Task<StatusHandler3> SendKeypadCommandAsync(DeviceTarget target, ushort buttonNumber, RuleHeader primaryRule, DateValue firstLink, DateValue secondLink, DeviceTarget targetAddress, ProtocolEnums.TKeypadCommand command, int argument)
    {
        // Same pattern with a KeypadCommandStateMachine, which carries a keypad command and its
        // int argument instead of condition or schedule objects.
        KeypadCommandStateMachine machine = new KeypadCommandStateMachine();
        machine.Owner = this;
        machine.DeviceAddress = target;
        machine.ButtonNumber = buttonNumber;
        machine.PrimaryRule = primaryRule;
        machine.FirstLink = firstLink;
        machine.SecondLink = secondLink;
        machine.TargetAddress = targetAddress;
        machine.Command = command;
        machine.Argument = argument;
        machine.Builder = AsyncTaskMethodBuilder<StatusHandler3>.Create();
        machine.State = -1;
        AsyncTaskMethodBuilder<StatusHandler3> builder = machine.Builder;
        builder.Start(ref machine);
        return machine.Builder.Task;
    }

    public StatusHandler3 SetIndex(DeviceTarget target, ushort index)
    {
        StatusHandler3 handler = new StatusHandler3();

        CommandMessage message = CommandFactory.CreateSetIndex(target, index, Session);

        SendPacket(target, message, handler);

        return handler;
    }

    public StatusHandler3 GetIndex(DeviceTarget target)
    {
        StatusHandler3 handler = new StatusHandler3();

        CommandMessage message = CommandFactory.CreateGetIndex(target, Session);

        // The index read is given a 45000 timeout, set before SendPacket.
        handler.SetCustomTimeout(45000);

        SendPacket(target, message, handler);

        return handler;
    }
    #endregion

    #region Channels

    /// <summary>
    /// Both byte arrays are checked with ValidateBitfield16 and then changed in place, so the
    /// caller's arrays keep the modified last byte after the call returns.
    /// </summary>
    public StatusHandler3 WriteChannelData(DeviceTarget target, byte[] secs, byte[] ssts, CommandPayload payload)
    {
        ValidateBitfield16(secs);
        ValidateBitfield16(ssts);

        // Sets the top bit of secs[15]; for example, 0x05 becomes 0x85, and 0x85 stays 0x85.
        secs[15] |= 0x80;
        // Clears the top bit of ssts[15]; for example, 0x85 becomes 0x05, and 0x05 stays 0x05.
        // Indexing byte 15 needs at least 16 bytes.
        ssts[15] &= 0x7F;

        StatusHandler3 handler = new StatusHandler3();
        CommandMessage message = CommandFactory.CreateWriteChannelData(target, secs, ssts, payload, Session);

        // Given a 9000 timeout before it is sent.
        handler.SetCustomTimeout(9000);

        SendPacket(target, message, handler);

        return handler;
    }

    public StatusHandler3 WriteChannelBytes(DeviceTarget target, byte[] ssts)
    {
        // Only ssts is checked because secs is created here.
        ValidateBitfield16(ssts);

        // The RuleParams option is fixed to XLTMasterOption, so callers cannot choose a different
        // master option through this method.
        RuleParams xlt = new RuleParams();
        xlt.Option = ProtocolEnums.SetMasterOptions.XLTMasterOption;

        // Sets the top bit of the caller's ssts[15] in place; for example, 0x10 becomes 0x90.
        ssts[15] |= 0x80;

        StatusHandler3 handler = new StatusHandler3();

        // A new 16-byte array, which C# zero-fills, is used as secs.
        byte[] secs = new byte[16];

        // Here ssts is passed before secs, the reverse of the order used in WriteChannelData, and
        // the RuleParams is wrapped in a new CommandPayload.
        CommandMessage message = CommandFactory.CreateWriteChannelBytes(target, ssts, secs, new CommandPayload(xlt), Session);

        SendPacket(target, message, handler);

        return handler;
    }
    #endregion
}
