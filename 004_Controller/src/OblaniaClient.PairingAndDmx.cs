/*
 * Builds device commands for pairing, activation, analog and DMX I/O, fixture levels and route
 * memory, and hands them to the shared request pipeline of OblaniaClient. Nearly every public
 * method has the same shape: create a response handler, optionally give it a custom timeout, have
 * CommandFactory build a CommandMessage (most builders also take the shared Session), pass both to
 * SendPacket or, for a few DeviceAddress-based requests, to OnResponse, and return the handler to
 * the caller. The colour and intensity helpers all funnel into ConfigureDmx, and fixture
 * assignment goes through BuildDmxFixtureMessage, which uses the same trait lookup as
 * SendDmxFixtureFrame. Pair and Unpair share one private sender, and Activate, Deactivate, Wake
 * and SendToAddress share another. RunAsync is the only method that takes a lock and runs its work
 * on the thread pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceEndpoint = Oblania.Types.UDP.DeviceEndpoint;
using SendFlags = Oblania.Types.UDP.SendFlags;
using DmxFixtureFrame = Oblania.Types.UDP.DmxFixtureFrame;
using CommandMessage = Oblania.Types.UDP.CommandMessage;
using ProtocolEnums = Oblania.Types.UDP.ProtocolEnums;
using SendOptions = Oblania.Types.UDP.SendOptions;
using System.Threading.Tasks;
using ChannelValues = Oblania.Types.UDP.ChannelValues;
using Oblania;
using Oblania.Utils;
using Oblania.Controller.Response;
using CommandArgument = Oblania.Types.Common.CommandArgument;
using Helpers = Oblania.Controller.Helpers;
using Oblania.Pool;

public partial class OblaniaClient : IDeviceController, IDisposable{

    /// <summary>
    /// Sends one command built from target, linkId and Session. The handler gets a 5500 ms timeout,
    /// a little above the 5 s cycle in the note, so the wait outlasts one full cycle.
    /// </summary>
    public StatusHandler3 ClearInputLinks(MessageTarget target, ushort linkId)
    {
        StatusHandler3 response = new StatusHandler3();
        response.SetCustomTimeout(5500);// max breath cycle = 5s
        CommandMessage newControllerCommand = CommandFactory.uulndyhgle(target, linkId, Session);

        SendPacket(target, newControllerCommand, response);
        return response;
    }



    public StatusHandler3 ClearCredentials(MessageTarget target)
    {
        StatusHandler3 response = new StatusHandler3();
        response.SetCustomTimeout(45000);// 45 seconds here: this can take awhile. 
        CommandMessage newControllerCommand = CommandFactory.uulndyhgvw(target, Session);

        SendPacket(target, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// No custom timeout is set, so the ShortListResponseHandler keeps its own default. The
    /// interface type goes to the builder unchanged.
    /// </summary>
    public ShortListResponseHandler SendInterfaceQuery  (MessageTarget target, ProtocolEnums.InterfaceType interfaceType)
    {
        ShortListResponseHandler response = new ShortListResponseHandler();
        CommandMessage newControllerCommand = CommandFactory.uulndyhgvk(target, interfaceType, Session);

        SendPacket(target, newControllerCommand, response);
        return response;
    }


    /// <summary>
    /// The address is wrapped in a ClientDeviceWrapper on the DMX interface, with zero for the two
    /// middle arguments. That wrapper, not target, is both builder input and SendPacket
    /// destination, so target is only handed to the builder while the packet goes to the wrapped
    /// address.
    /// </summary>
    public StatusHandler3 Assign(DeviceAddress address, MessageTarget target)
    {
        StatusHandler3 response = new StatusHandler3();
        ClientDeviceWrapper fullControllerAddress = new ClientDeviceWrapper(address,0,0,CommandFactory.OBLANIA_MESSAGE_INTERFACE.DMX);
        CommandMessage newControllerCommand = CommandFactory.uulndyhgik(fullControllerAddress, target, Session);

        SendPacket(fullControllerAddress, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// Keys and values are passed to the builder as two parallel lists, over the SATELLITE
    /// interface. This method does not check that the lists have the same length.
    /// </summary>
    public StatusHandler3 SetKeys(DeviceAddress address, List<ushort> keys, List<byte> values)
    {
        StatusHandler3 response = new StatusHandler3();
        ClientDeviceWrapper fullControllerAddress = new ClientDeviceWrapper(address, 0, 0, CommandFactory.OBLANIA_MESSAGE_INTERFACE.SATELLITE);
        CommandMessage newControllerCommand = CommandFactory.uulndyhgil(fullControllerAddress, keys, values, Session);

        SendPacket(fullControllerAddress, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// Uses the same builder as Assign, but the wrapper is on ANALOG_IO and the interface field
    /// inside the message is then replaced.
    /// </summary>
    public StatusHandler3 Reassign(DeviceAddress address, MessageTarget target)
    {
        StatusHandler3 response = new StatusHandler3();
        ClientDeviceWrapper fullControllerAddress = new ClientDeviceWrapper(address, 0, 0, CommandFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO);
        CommandMessage newControllerCommand = CommandFactory.uulndyhgik(fullControllerAddress, target, Session);
        // The message only exists after the factory call, so the override has to come after it and
        // before SendPacket; without this line the sent message keeps whatever interface the
        // builder wrote.
        newControllerCommand.jhuthlupvi.kfcrbhrdhr = ProtocolEnums.InterfaceType.Sync01; 
        SendPacket(fullControllerAddress, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// Uses the same builder as RequestDmxStatus; the only difference between the two is the
    /// interface on the wrapper (ANALOG_IO here, DMX there), so any difference in what comes back
    /// follows from that value.
    /// </summary>
    public DetailsHandler3 RequestIoStatus(DeviceAddress address)
    {
        DetailsHandler3 response = new DetailsHandler3();
        ClientDeviceWrapper fullControllerAddress = new ClientDeviceWrapper(address, 0, 0, CommandFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO);
        CommandMessage newControllerCommand = CommandFactory.uulndyhgio(fullControllerAddress, Session);
        SendPacket(fullControllerAddress, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// Channel, mode, direction and interface are passed through without range checks, so any byte
    /// value for channel or mode reaches the builder.
    /// </summary>
    public StatusHandler3 SetAnalogChannel(DeviceAddress address, byte channel, byte mode, ProtocolEnums.TAIOChannelDirection direction, ProtocolEnums.TAIOChannelInterface channelInterface)
    {
        StatusHandler3 response = new StatusHandler3();
        ClientDeviceWrapper fullControllerAddress = new ClientDeviceWrapper(address, 0, 0, CommandFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO);
        CommandMessage newControllerCommand = CommandFactory.uulndyhgim(fullControllerAddress, channel, mode, direction, channelInterface, Session);

        SendPacket(fullControllerAddress, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// Same ANALOG_IO wrapper as the other analog requests, but the reply is collected by a
    /// DataHandler2.
    /// </summary>
    public DataHandler2 RequestAnalogInput(DeviceAddress address)
    {
        DataHandler2 response = new DataHandler2();
        ClientDeviceWrapper fullControllerAddress = new ClientDeviceWrapper(address, 0, 0, CommandFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO);
        CommandMessage newControllerCommand = CommandFactory.uulndyhgin(fullControllerAddress, Session);
        SendPacket(fullControllerAddress, newControllerCommand, response);
        return response;
    }






    public DetailsHandler3 RequestDmxStatus(DeviceAddress address)
    {
        DetailsHandler3 response = new DetailsHandler3();
        ClientDeviceWrapper fullControllerAddress = new ClientDeviceWrapper(address, 0, 0, CommandFactory.OBLANIA_MESSAGE_INTERFACE.DMX);
        CommandMessage newControllerCommand = CommandFactory.uulndyhgio(fullControllerAddress, Session);
        SendPacket(fullControllerAddress, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// Unlike most methods here, the message is built from the bare DeviceAddress with no wrapper
    /// and is dispatched through OnResponse with address.tvtiittqqf instead of SendPacket. The
    /// StatusHandler3 is returned through the GenericHandler return type.
    /// </summary>
    public GenericHandler SetKeypadMode(DeviceAddress address, ushort mode, byte option)
    {
        StatusHandler3 response = new StatusHandler3();
        CommandMessage newControllerCommand = CommandFactory.uulndyhgip(address, Session, mode, option);
        // As in Reassign, the interface is overwritten after building and before dispatch, so
        // OnResponse sees DiagnosticIn.
        newControllerCommand.jhuthlupvi.kfcrbhrdhr = ProtocolEnums.InterfaceType.DiagnosticIn;
        OnResponse(newControllerCommand, address.tvtiittqqf, response);
        return response;
    }

    /// <summary>
    /// The builder takes only target and Session; the 6 s timeout is set before the handler is
    /// handed to SendPacket.
    /// </summary>
    public StatusHandler3 ClearInput(MessageTarget target)
    {
        StatusHandler3 response = new StatusHandler3();
        response.SetCustomTimeout(6000); // 6 seconds, this is the max interval on the fixture
        CommandMessage newControllerCommand = CommandFactory.uulndyhglj(target, Session);
        SendPacket(target, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// This builder takes no Session, unlike most commands here, and the handler keeps its default
    /// timeout.
    /// </summary>
    public GenericHandler SetSpeed(MessageTarget target, ushort speed)
    {
        GenericHandler response = new GenericHandler();
        CommandMessage newControllerCommand = CommandFactory.uulndyhglg(target, speed);
        SendPacket(target, newControllerCommand, response);
        return response;
    }

    public GenericHandler SendPollRequestBytes(MessageTarget target, byte low, byte high)
    {
        // Joins the two bytes low byte first. Example: low 0x34, high 0x12 gives 0x34 | 0x1200 =
        // 0x1234. The shift happens on an int, so no bits are lost before the cast, and the result
        // is always within 0..0xFFFF.
        ushort value = (ushort)(low | (high << 8));
        return SetSpeed(target, value);
    }

    /// <summary>
    /// The 16-bit register and 32-bit value go to the builder unchanged; no Session is passed and
    /// no timeout is set.
    /// </summary>
    public GenericHandler SendExtendedPoll(MessageTarget target, ushort register, uint value)
    {
        GenericHandler response = new GenericHandler();
        CommandMessage newControllerCommand = CommandFactory.uulndyhglf(target, register, value);
        SendPacket(target, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// This will send the given Payload bytes to the given register.
    /// </summary>
    public GenericHandler SendTestPacket(MessageTarget target, ushort register, List<byte> payload)
    {
        GenericHandler response = new GenericHandler();
        // Payloads of 51 bytes or more are refused before any message is built:
        // REQUEST_DATA_OUT_OF_RANGE is written to the handler's status and the handler is returned
        // without sending. Exactly 50 bytes is allowed. A null payload throws at Count.
        if(payload.Count > 50) {
            Diagnostics2.Logger.InfoFormat("the test Packet is too big!");
            response.Status.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.REQUEST_DATA_OUT_OF_RANGE;
            return response;
        }

        CommandMessage newControllerCommand = CommandFactory.uulndyhglh(target, register, payload);
        SendPacket(target, newControllerCommand, response);
        return response;
    }




    /// <summary>
    /// The builder takes only the target, so nothing from Session goes into this request.
    /// </summary>
    public GenericHandler SendIdentifyRequest(MessageTarget target)
    {
        GenericHandler response = new GenericHandler();
        CommandMessage newControllerCommand = CommandFactory.uulndyhgli(target);
        SendPacket(target, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// The four limits are passed to the builder in the same order, first to fourth.
    /// GetControllerLimits reads them back through a SettingsResponseHandler2.
    /// </summary>
    public GenericHandler SetControllerLimits(MessageTarget target, CommandArgument firstLimit, CommandArgument secondLimit, CommandArgument thirdLimit, CommandArgument fourthLimit)
    {
        GenericHandler response = new GenericHandler();
        CommandMessage newControllerCommand = CommandFactory.uulndyhgmd(target, firstLimit, secondLimit, thirdLimit, fourthLimit);
        SendPacket(target, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// Unlike SetControllerLimits, the builder here also takes Session.
    /// </summary>
    public SettingsResponseHandler2 GetControllerLimits(MessageTarget target)
    {
        SettingsResponseHandler2 response = new SettingsResponseHandler2();
        CommandMessage newControllerCommand = CommandFactory.uulndyhglv(target, Session);
        SendPacket(target, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// Sends the fixture layout in one of two encodings. With useRawFrame it fills a
    /// DmxFixtureFrame locally; without it, it passes only the fixture code and start address to a
    /// different builder.
    /// </summary>
    public GenericHandler SendDmxFixtureFrame(MessageTarget target, Helpers.DmxFixtureTypes fixtureType, ushort startAddress, bool useRawFrame, ProtocolEnums.DmxOptions options = 0)
    {
        GenericHandler response = new GenericHandler();

        ProtocolEnums.DmxBitSize bitmodeFFF;
        ProtocolEnums.DmxFixtureType fixtureFFF;
        ProtocolEnums.DmxOptions fixtureOpts;
        // The fixture type decides the bit size, fixture code and base options. Callers pick
        // the type and may add options.
        ebeasttkit.ResolveFixtureTraits(fixtureType, out bitmodeFFF, out fixtureFFF, out fixtureOpts);

        //Create the ControllerCommand object to send this information to the KI Fixture
        CommandMessage newControllerCommand;

        //Send as normal serial array, or custom DMX bitshift
        if (useRawFrame) {
            DmxFixtureFrame newKiDmxPack = new DmxFixtureFrame();
            newKiDmxPack.bhpruyhgnb.tyxqgrfbfx = bitmodeFFF;
            // Caller options are ORed onto the fixture type's base options. Callers can add flags
            // but cannot clear any that the type sets; with the default options = 0 the base
            // options go out unchanged.
            newKiDmxPack.bhpruyhgnb.tyxqgrfbfy = fixtureOpts | options;
            newKiDmxPack.bhpruyhgnb.tyxqgrfbfz = fixtureFFF;

            // Fills 12 consecutive slots starting at startAddress. The sum is cast to byte, so
            // values wrap at 256. Example: startAddress 250 gives 250..255 and then 0..5.
            for (int i = 0; i < 12; i++) {
                newKiDmxPack.bhpruyhgnc[i].jajueunici = (byte)(i + startAddress);
            }
            newControllerCommand = CommandFactory.uulndyhglk(target, newKiDmxPack);
        }
        else {
            // This branch passes only the fixture code and startAddress. The resolved bit size and
            // the options, including the caller's, are not used on this path.
            newControllerCommand = CommandFactory.uulndyhgll(target, fixtureFFF, startAddress, Session);
        }

        SendPacket(target, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// Builds the assignment through BuildDmxFixtureMessage with the proxy included, then sets
    /// LongTimeoutMs2 on the handler before handing it to SendPacket.
    /// </summary>
    public StatusHandler3 SetDmxFixture(MessageTarget target,Helpers.DmxFixtureTypes fixtureType,ushort startAddress , MessageTarget proxy, ProtocolEnums.DmxOptions options = 0)
    {
        StatusHandler3 response = new StatusHandler3();
        CommandMessage newControllerCommand = BuildDmxFixtureMessage(target, fixtureType, startAddress, proxy, options);
        response.SetCustomTimeout(LongTimeoutMs2);
        SendPacket(target, newControllerCommand, response);

        return response;
    }

    /// <summary>
    /// Pair and Unpair both go through SendInternalWithAck; the only difference is the enable flag
    /// (true here, false in Unpair).
    /// </summary>
    public StatusHandler3 Pair(MessageTarget target, MessageTarget peer)
    {
        StatusHandler3 response = SendInternalWithAck(target, peer);
        return response;
    }

    /// <summary>
    /// Activate sends the short form with enable true; Deactivate, Wake and SendToAddress send the
    /// same form with enable false.
    /// </summary>
    public StatusHandler3 Activate(MessageTarget target)
    {
        StatusHandler3 response = SendInternalShort(target);
        return response;
    }

    /// <summary>
    /// Blocks the calling thread for ForceMtorrSleepMs milliseconds. It is purely time-based and
    /// does not ask the device whether it is ready.
    /// </summary>
    public void WaitForDeviceReady()
    {
        System.Threading.Thread.Sleep(ForceMtorrSleepMs);
    }

    /// <summary>
    /// Runs on a thread-pool task. The returned Task completes when clearing and the SetKeys call
    /// have returned, not when a device reply arrives.
    /// </summary>
    public Task RunAsync()
    {
        return Task.Run(() =>
        {
            // Clearing and the key write run under one lock on bhpbslyeep of the session entry at
            // yfnabjsrx. Other code that locks the same object cannot interleave between the two
            // steps.
            lock(Session[Session.yfnabjsrx].bhpbslyeep) {
                Session[Session.yfnabjsrx].clearFixtureIps();
                // Writes key 0x2000 to the address taken from Session.gyhmkpxdx. The value holds
                // six bytes copied from the session's wzwadckgnc array, followed by six fixed
                // bytes. The returned handler is not kept, so nothing in this task looks at the
                // reply.
                SetKeys(new DeviceAddress(Session.gyhmkpxdx), new List<ushort> { 0x2000 }, new ChannelValues(
                    Session.mnagoyxkg.Bytes.world.mac.wzwadckgnc[0], Session.mnagoyxkg.Bytes.world.mac.wzwadckgnc[1],
                    Session.mnagoyxkg.Bytes.world.mac.wzwadckgnc[2], Session.mnagoyxkg.Bytes.world.mac.wzwadckgnc[3],
                    Session.mnagoyxkg.Bytes.world.mac.wzwadckgnc[4], Session.mnagoyxkg.Bytes.world.mac.wzwadckgnc[5],
                    0x00, 0x00, 0x00, 0x00,
                    0x00, 0x01).erbsofbfib);
            }
        });
    }

    /// <summary>
    /// Same command as Pair with enable false, so it shares Pair's 6 s timeout.
    /// </summary>
    public StatusHandler3 Unpair(MessageTarget target, MessageTarget peer)
    {
        return SendInternalWithAck(target, peer, false);
    }

    public StatusHandler3 Deactivate(MessageTarget target)
    {
        return SendInternalShort(target, false);
    }

    /// <summary>
    /// Wraps the address with its own tvtiittqqi and tvtiittqqj values and then calls Deactivate,
    /// so the packet is the short command with enable false.
    /// </summary>
    public StatusHandler3 Wake(DeviceAddress address)
    {
        MessageTarget allFixtures = new ClientDeviceWrapper(address, address.tvtiittqqi, address.tvtiittqqj);
        return Deactivate(allFixtures);
    }

    /// <summary>
    /// Takes the same path as Deactivate, but for a caller-built wrapper, so the caller chooses the
    /// interface and the wrapper values.
    /// </summary>
    public StatusHandler3 SendToAddress(ClientDeviceWrapper device)
    {
        return Deactivate(device);
    }

    /// <summary>
    /// Shared sender for Pair (enable true) and Unpair (false). The timeout is set on the handler
    /// before SendPacket receives it.
    /// </summary>
    private StatusHandler3 SendInternalWithAck(MessageTarget target, MessageTarget peer, bool enable = true)
    {
        StatusHandler3 response = new StatusHandler3();
        CommandMessage newControllerCommand = CommandFactory.uulndyhglq(target, peer, Session, enable);
        response.SetCustomTimeout(6000); // 6 seconds, this is the max interval on the fixture
        SendPacket(target, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// Shared sender for Activate, Deactivate, Wake and SendToAddress, with a fixed 5000 ms
    /// timeout.
    /// </summary>
    private StatusHandler3 SendInternalShort(MessageTarget target, bool enable = true)
    {
        StatusHandler3 response = new StatusHandler3();
        CommandMessage newControllerCommand = CommandFactory.uulndyhglr(target, Session, enable);
        response.SetCustomTimeout(5000);
        SendPacket(target, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// Performs the same trait lookup and option merge as the raw branch of SendDmxFixtureFrame,
    /// but fills the ushort array bhpruyhgna and builds with uulndyhglo, which also takes the
    /// proxy.
    /// </summary>
    private CommandMessage BuildDmxFixtureMessage(MessageTarget target, Helpers.DmxFixtureTypes fixtureType, ushort startAddress, MessageTarget proxy, ProtocolEnums.DmxOptions extraOptions = 0)
    {
        ProtocolEnums.DmxBitSize bitmode;
        ProtocolEnums.DmxFixtureType fixture;
        ProtocolEnums.DmxOptions fixtureOpts;
        ebeasttkit.ResolveFixtureTraits(fixtureType, out bitmode, out fixture, out fixtureOpts);

        //Create the DMX DATA from the given Raw Data
        DmxFixtureFrame newKiDmxPack = new DmxFixtureFrame();

        newKiDmxPack.bhpruyhgnb.tyxqgrfbfx = bitmode;
        newKiDmxPack.bhpruyhgnb.tyxqgrfbfy = fixtureOpts | extraOptions;
        newKiDmxPack.bhpruyhgnb.tyxqgrfbfz = fixture;

        // Fills 12 ushort slots starting at startAddress. Example: startAddress 100 gives
        // 100..111. Wrapping happens only at 65536: 65530 gives 65530..65535 and then 0..5.
        for (int i = 0; i < 12; i++){
            newKiDmxPack.bhpruyhgna[i] = (ushort)(i + startAddress);
        }

        return CommandFactory.uulndyhglo(target, proxy, newKiDmxPack, Session);
    }

    /// <summary>
    /// Both the active flag and the value go to the builder; the handler keeps its default timeout.
    /// </summary>
    public StatusHandler3 SetActive(MessageTarget target, bool active, ushort value)
    {
        StatusHandler3 response = new StatusHandler3();
        CommandMessage newControllerCommand = CommandFactory.uulndyhglt(target, Session, active, value);
        SendPacket(target, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// Gets an 8000 ms timeout, the same as SendWithFlags.
    /// </summary>
    public StatusHandler3 SetEnabledFlag(MessageTarget target, bool enabled)
    {
        StatusHandler3 response = new StatusHandler3();
        response.SetCustomTimeout(8000);
        CommandMessage newControllerCommand = CommandFactory.uulndyhgls(target, Session, enabled);
        SendPacket(target, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// RequestStatusBlock, RequestSettings, RequestCounters and RequestLogs differ only in builder
    /// and handler type; each builder takes target and Session.
    /// </summary>
    public ResultHandler2 RequestStatusBlock(MessageTarget target)
    {
        ResultHandler2 response = new ResultHandler2();
        CommandMessage newControllerCommand = CommandFactory.uulndyhglu(target, Session);
        SendPacket(target, newControllerCommand, response);
        return response;
    }

    public DmxOutputBufferQuery RequestSettings(MessageTarget target)
    {
        DmxOutputBufferQuery response = new DmxOutputBufferQuery();
        CommandMessage newControllerCommand = CommandFactory.uulndyhglw(target, Session);
        SendPacket(target, newControllerCommand, response);
        return response;
    }

    public InputBufferHandler RequestCounters(MessageTarget target)
    {
        InputBufferHandler response = new InputBufferHandler();
        CommandMessage newControllerCommand = CommandFactory.uulndyhglx(target, Session);
        SendPacket(target, newControllerCommand, response);
        return response;
    }

    public MappingHandler RequestLogs(MessageTarget target)
    {
        MappingHandler response = new MappingHandler();
        CommandMessage newControllerCommand = CommandFactory.uulndyhgly(target, Session);
        SendPacket(target, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// SendWithOptions, SendWithFlags, SendRaw and RequestFirmwareInfo take a ClientDeviceWrapper
    /// directly, so the caller sets the interface and the other wrapper values that other methods
    /// fill in themselves.
    /// </summary>
    public StatusHandler3 SendWithOptions(ClientDeviceWrapper device, SendOptions options)
    {
        StatusHandler3 response = new StatusHandler3();
        CommandMessage newControllerCommand = CommandFactory.uulndyhglz(device, options, Session);
        SendPacket(device, newControllerCommand, response);
        return response;
    }

    public StatusHandler3 SendWithFlags(ClientDeviceWrapper device, SendFlags flags)
    {
        StatusHandler3 response = new StatusHandler3();
        response.SetCustomTimeout(8000);
        CommandMessage newControllerCommand = CommandFactory.uulndyhgma(device, flags, Session);
        SendPacket(device, newControllerCommand, response);
        return response;
    }

    public StatusHandler3 SendRaw(ClientDeviceWrapper device)
    {
        StatusHandler3 response = new StatusHandler3();
        CommandMessage newControllerCommand = CommandFactory.uulndyhgmb(device, Session);
        SendPacket(device, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// Replies are gathered by a PartCollectingHandler instead of a single-reply handler.
    /// </summary>
    public PartCollectingHandler RequestFirmwareInfo(ClientDeviceWrapper device)
    {
        PartCollectingHandler response = new PartCollectingHandler();
        CommandMessage newControllerCommand = CommandFactory.uulndyhgmc(device, Session);
        SendPacket(device, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// Each level helper fills the 12-slot ChannelValues by fixed position: 0 red, 1 green, 2 blue,
    /// 3 white, 5 intensity or level, 6 CCT, 7 Duv, 8 transition. Slots 4 and 9–11 are always zero.
    /// Here the level goes in slot 5 and the transition in slot 8.
    /// </summary>
    public GenericHandler SendScaledLevel(MessageTarget target, ushort level, ushort transition)
    {
        GenericHandler response = new GenericHandler();
        Helpers.DmxFixtureTypes fixtureType = Helpers.DmxFixtureTypes.scaledIf16bit;
        var channels = new ChannelValues(0, 0, 0x00, 0x00, 0x00,level, 0x00, 0x00, transition, 0x00, 0x00, 0x00);
        return ConfigureDmx(target, fixtureType, channels);
    }

    public GenericHandler SendRgbLevels8(MessageTarget target, byte red, byte green, byte blue, byte transition)
    {
        GenericHandler response = new GenericHandler();
        Helpers.DmxFixtureTypes fixtureType = Helpers.DmxFixtureTypes.rgb8bit;
        // The 8-bit inputs are widened to ushort. Example: red 255, green 128, blue 0, transition
        // 10 gives (255,128,0,0,0,0,0,0,10,0,0,0); the rgb8bit fixture type tells the receiver to
        // read them as 8-bit.
        var channels = new ChannelValues((ushort)red, (ushort)green, (ushort)blue, 0x00, 0x00, 0x00, 0x00, 0x00, (ushort)transition, 0x00, 0x00, 0x00);
        return ConfigureDmx(target, fixtureType, channels);
    }

    public GenericHandler SendRgbiLevels8(MessageTarget target, byte red, byte green, byte blue, byte intensity, byte transition)
    {
        GenericHandler response = new GenericHandler();
        Helpers.DmxFixtureTypes fixtureType = Helpers.DmxFixtureTypes.rgbi8bit;
        // Same layout as SendRgbLevels8, plus intensity in slot 5.
        var channels = new ChannelValues((ushort)red, (ushort)green, (ushort)blue, 0x00, 0x00, (ushort)intensity, 0x00, 0x00, (ushort)transition, 0x00, 0x00, 0x00);
        return ConfigureDmx(target, fixtureType, channels);
    }

    public GenericHandler SendRgbLevels16(MessageTarget target, ushort red, ushort green, ushort blue, ushort transition)
    {
        GenericHandler response = new GenericHandler();
        Helpers.DmxFixtureTypes fixtureType = Helpers.DmxFixtureTypes.rgb16bit;
        // Same slot layout as the 8-bit version, but each value can span the full 0..65535 range.
        var channels = new ChannelValues((ushort)red, (ushort)green, (ushort)blue, 0x00, 0x00, 0x00, 0x00, 0x00, (ushort)transition, 0x00, 0x00, 0x00);
        return ConfigureDmx(target, fixtureType, channels);
    }

    public GenericHandler SendRgbiLevels16(MessageTarget target, ushort red, ushort green, ushort blue, ushort intensity, ushort transition)
    {
        GenericHandler response = new GenericHandler();
        Helpers.DmxFixtureTypes fixtureType = Helpers.DmxFixtureTypes.rgbi16bit;
        var channels = new ChannelValues((ushort)red, (ushort)green, (ushort)blue, 0x00, 0x00, (ushort)intensity, 0x00, 0x00, (ushort)transition, 0x00, 0x00, 0x00);
        return ConfigureDmx(target, fixtureType, channels);
    }

    public GenericHandler SendRgbwLevels8(MessageTarget target, byte red, byte green, byte blue, byte white, byte transition)
    {
        GenericHandler response = new GenericHandler();
        Helpers.DmxFixtureTypes fixtureType = Helpers.DmxFixtureTypes.rgbw8bit;
        // White goes in slot 3; SendRgbwiLevels8 adds intensity in slot 5.
        var channels = new ChannelValues((ushort)red, (ushort)green, (ushort)blue, (ushort)white, 0x00, 0x00, 0x00, 0x00, (ushort)transition, 0x00, 0x00, 0x00);
        return ConfigureDmx(target, fixtureType, channels);
    }

    public GenericHandler SendRgbwiLevels8(MessageTarget target, byte red, byte green, byte blue, byte white, byte intensity, byte transition)
    {
        GenericHandler response = new GenericHandler();
        Helpers.DmxFixtureTypes fixtureType = Helpers.DmxFixtureTypes.rgbwi8bit;
        var channels = new ChannelValues((ushort)red, (ushort)green, (ushort)blue, (ushort)white, 0x00, (ushort)intensity, 0x00, 0x00, (ushort)transition, 0x00, 0x00, 0x00);
        return ConfigureDmx(target, fixtureType, channels);
    }

    public GenericHandler SendRgbwLevels16(MessageTarget target, ushort red, ushort green, ushort blue, ushort white, ushort transition)
    {
        GenericHandler response = new GenericHandler();
        Helpers.DmxFixtureTypes fixtureType = Helpers.DmxFixtureTypes.rgbw16bit;
        var channels = new ChannelValues(red, green, blue, white, 0x00, 0x00, 0x00, 0x00, transition, 0x00, 0x00, 0x00);
        return ConfigureDmx(target, fixtureType, channels);
    }

    public GenericHandler SendRgbwiLevels16(MessageTarget target, ushort red, ushort green, ushort blue, ushort white, ushort intensity, ushort transition)
    {
        GenericHandler response = new GenericHandler();
        Helpers.DmxFixtureTypes fixtureType = Helpers.DmxFixtureTypes.rgbwi16bit;
        var channels = new ChannelValues(red, green, blue, white, 0x00, intensity, 0x00, 0x00, transition, 0x00, 0x00, 0x00);
        return ConfigureDmx(target, fixtureType, channels);
    }

    public GenericHandler SendCctDuvLevels8(MessageTarget target, byte cct, byte duv, byte intensity, byte transition)
    {
        GenericHandler response = new GenericHandler();
        Helpers.DmxFixtureTypes fixtureType = Helpers.DmxFixtureTypes.cctDuvI8bit;
        // CCT goes in slot 6, Duv in slot 7 and intensity in slot 5; the colour slots 0–3 stay
        // zero.
        var channels = new ChannelValues(0x00, 0x00, 0x00, 0x00, 0x00, (ushort)intensity, (ushort)cct, (ushort)duv, (ushort)transition, 0x00, 0x00, 0x00);
        return ConfigureDmx(target, fixtureType, channels);
    }

    public GenericHandler SendCctDuvLevels16(MessageTarget target, ushort cct, ushort duv, ushort intensity, ushort transition)
    {
        GenericHandler response = new GenericHandler();
        Helpers.DmxFixtureTypes fixtureType = Helpers.DmxFixtureTypes.cctDuvI16bit;
        var channels = new ChannelValues(0x00, 0x00, 0x00, 0x00, 0x00, (ushort)intensity, (ushort)cct, (ushort)duv, (ushort)transition, 0x00, 0x00, 0x00);
        return ConfigureDmx(target, fixtureType, channels);
    }

    public GenericHandler SendIntensity8(MessageTarget target, byte intensity, byte transition)
    {
        GenericHandler response = new GenericHandler();
        Helpers.DmxFixtureTypes fixtureType = Helpers.DmxFixtureTypes.I8bit;
        // Only slots 5 and 8 are set; the I8bit fixture type tells the receiver to read them as
        // 8-bit.
        var channels = new ChannelValues(0x00, 0x00, 0x00, 0x00, 0x00, (ushort)intensity, 0x00, 0x00, (ushort)transition, 0x00, 0x00, 0x00);
        return ConfigureDmx(target, fixtureType, channels);
    }

    public GenericHandler SendIntensity16(MessageTarget target, ushort intensity, ushort transition)
    {
        GenericHandler response = new GenericHandler();
        Helpers.DmxFixtureTypes fixtureType = Helpers.DmxFixtureTypes.If16bit;
        var channels = new ChannelValues(0x00, 0x00, 0x00, 0x00, 0x00, intensity, 0x00, 0x00, transition, 0x00, 0x00, 0x00);
        return ConfigureDmx(target, fixtureType, channels);
    }

    public GenericHandler SendCct8(MessageTarget target, byte cct, byte transition)
    {
        GenericHandler response = new GenericHandler();
        Helpers.DmxFixtureTypes fixtureType = Helpers.DmxFixtureTypes.cct8bit;
        // Intensity slot 5 stays zero here, unlike SendCctIntensity8, which fills it.
        var channels = new ChannelValues(0x00, 0x00, 0x00, 0x00, 0x00, 0x00, (ushort)cct, 0x00, (ushort)transition, 0x00, 0x00, 0x00);
        return ConfigureDmx(target, fixtureType, channels);
    }

    public GenericHandler SendCct16(MessageTarget target, ushort cct, ushort transition)
    {
        GenericHandler response = new GenericHandler();
        Helpers.DmxFixtureTypes fixtureType = Helpers.DmxFixtureTypes.cct16bit;
        var channels = new ChannelValues(0x00, 0x00, 0x00, 0x00, 0x00, 0x00, cct, 0x00, transition, 0x00, 0x00, 0x00);
        return ConfigureDmx(target, fixtureType, channels);
    }

    public GenericHandler SendCctIntensity8(MessageTarget target, byte cct, byte intensity, byte transition)
    {
        GenericHandler response = new GenericHandler();
        Helpers.DmxFixtureTypes fixtureType = Helpers.DmxFixtureTypes.cctI8bit;
        var channels = new ChannelValues(0x00, 0x00, 0x00, 0x00, 0x00, (ushort)intensity, (ushort)cct, 0x00, (ushort)transition, 0x00, 0x00, 0x00);
        return ConfigureDmx(target, fixtureType, channels);
    }

    public GenericHandler SendCctIntensity16(MessageTarget target, ushort cct, ushort intensity, ushort transition)
    {
        GenericHandler response = new GenericHandler();
        Helpers.DmxFixtureTypes fixtureType = Helpers.DmxFixtureTypes.cctI16bit;
        var channels = new ChannelValues(0x00, 0x00, 0x00, 0x00, 0x00, intensity, cct, 0x00, transition, 0x00, 0x00, 0x00);
        return ConfigureDmx(target, fixtureType, channels);
    }

    /// <summary>
    /// Common end point for every level helper. DescribeFixture turns the fixture type into the
    /// description passed with the channels, and no Session is passed. Public callers can send any
    /// channel layout this way.
    /// </summary>
    public GenericHandler ConfigureDmx(MessageTarget target, Helpers.DmxFixtureTypes fixtureType, ChannelValues channels)
    {
        GenericHandler response = new GenericHandler();
        CommandMessage newControllerCommand = CommandFactory.uulndyhgme(target, ebeasttkit.DescribeFixture(fixtureType), channels);
        SendPacket(target, newControllerCommand, response);
        return response;
    }



    /// <summary>
    /// Length is a byte, so one read covers at most 255 bytes from address.
    /// </summary>
    public FingerprintHandler ReadRoutes(MessageTarget target, ushort address, byte length)
    {
        FingerprintHandler response = new FingerprintHandler();
        CommandMessage newControllerCommand = CommandFactory.uulndyhgmf(target, address, length, Session);
        SendPacket(target, newControllerCommand, response);
        return response;
    }



    public GenericHandler WriteRouteData(MessageTarget target, ushort address, byte[] data)
    {
        GenericHandler response = new GenericHandler();
        // The length argument is data.Length cast to byte. Arrays over 255 bytes give a wrapped
        // length (300 gives 44), while the full array is still passed. A null array throws here.
        CommandMessage newControllerCommand = CommandFactory.uulndyhgmg(target, address, (byte)data.Length, data, Session);
        SendPacket(target, newControllerCommand, response);
        return response;
    }

    /// <summary>
    /// Uses the same builder as WriteRouteData, but sends to a device wrapper and returns a
    /// StatusHandler3.
    /// </summary>
    public StatusHandler3 SendAddressedDataBlock(ClientDeviceWrapper device, ushort address, byte[] data)
    {
        StatusHandler3 response = new StatusHandler3();
        CommandMessage newControllerCommand = CommandFactory.uulndyhgmg(device, address, (byte)data.Length, data, Session);
        SendPacket(device, newControllerCommand, response);
        return response;
    }

    public ReceiptView GetRouteInfo(MessageTarget target)
    {
        // Reads ebeasttkss.Size bytes at 0x290 and wraps the handler in a ReceiptView.
        // SetRouteOptions writes to the same address, so if one is changed the other has to change
        // with it.
        FingerprintHandler spoolResp = ReadRoutes(target, 0x290, ebeasttkss.Size);
        return new ReceiptView(spoolResp);
    }

    public GenericHandler SetRouteOptions(MessageTarget target, ebeasttkss options)
    {
        return WriteRouteData(target, 0x290, options.Data);
    }

    /// <summary>
    /// ebeasttkun is itself the response handler passed to SendPacket.
    /// </summary>
    public ebeasttkun GetRoutes(MessageTarget target)
    {
        ebeasttkun response = new ebeasttkun();
        CommandMessage newControllerCommand = CommandFactory.uulndyhgjw(target, Session);
        SendPacket(target, newControllerCommand, response);
        return response;
    }
    
    /// <summary>
    /// Like SetKeypadMode, this dispatches through OnResponse with address.tvtiittqqf.
    /// RequestModuleDataByIndex differs only by passing an index byte to its builder.
    /// </summary>
    public EntryCollectionHandler RequestModuleData(DeviceAddress address)
    {
        EntryCollectionHandler response = new EntryCollectionHandler();
        CommandMessage newControllerCommand = CommandFactory.uulndyhgni(address, Session);
        OnResponse(newControllerCommand, address.tvtiittqqf, response);
        return response;
    }

    public EntryCollectionHandler RequestModuleDataByIndex(DeviceAddress address, byte index)
    {
        EntryCollectionHandler response = new EntryCollectionHandler();
        CommandMessage newControllerCommand = CommandFactory.uulndyhgnj(address, index, Session);
        OnResponse(newControllerCommand, address.tvtiittqqf, response);
        return response;
    }
}
