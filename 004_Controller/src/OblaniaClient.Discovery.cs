/*
 * Commands are built with CommandFactory and sent through SendPacket or SendCommand together with
 * a handler, which each method returns so the caller can await the reply and read its Status. The
 * RGB, response and error paths send one packet each. The discovery paths first call Wait, then
 * send a discovery command that may be retried and await its completion. ConnectAsync and
 * SetConnectionAsync share the connection field, and GetAddressBitsAsync and RefreshAddressAsync
 * both read AddressBits from the handler returned by GetSettingsA.
 */
using System;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Types;

public partial class OblaniaClient : IDeviceController, IDisposable
{
    public StatusHandler3 SetRgb(ClientDeviceWrapper device, byte red, byte green, byte blue)
    {
        var handler = new StatusHandler3();
        var udpPacket = CommandFactory.uulndyhgsp(device, Session, red, green, blue);
        SendPacket(device, udpPacket, handler);
        return handler;
    }

    public GenericHandler Respond(MessageTarget request, CommandPacket packet,
        GenericHandler handler)
    {
        // The packet's runtime type picks the branch: a PublishCommand gets a normal reply, and
        // any other packet is treated as a RouteAddress and gets an error reply.
        return (packet as PublishCommand) != null 
            ? RespondWith(request, packet as PublishCommand, handler) 
            : RespondWithError(request, packet as RouteAddress, handler);
    }

    public GenericHandler RespondWith(MessageTarget request, PublishCommand command, GenericHandler handler)
    {
        var udpPacket = CommandFactory.uulndyhgid(
            request, command.ucusuvdlak, command.ucusuvdlal, Session);

        // The handler gets a custom timeout only when ebeasttkiz.ssmcunrfiz accepts the command;
        // otherwise it keeps its current timeout.
        if (ebeasttkiz.ssmcunrfiz(command)) handler.SetCustomTimeout(ebeasttkiz.ssmcunrfjb(command));
        SendPacket(request, udpPacket, handler);
        return handler;
    }

    public GenericHandler RespondWithError(MessageTarget request, RouteAddress route,
        GenericHandler handler)
    {
        var udpPacket = CommandFactory.uulndyhgck(route.ptxwgycwby, route.ptxwgycwbz);
        // Same rule as in RespondWith, but it is checked against the route instead of a command.
        if(ebeasttkiz.ssmcunrfja(route)) handler.SetCustomTimeout(ebeasttkiz.ssmcunrfjc(route));
        SendPacket(request, udpPacket, handler);
        return handler;
    }

    private static
        PairedValue<DeviceInfo, byte> MakeRoutePair(DeviceInfo device, byte value)
    {
        var met = new PairedValue<DeviceInfo, byte>(device, value);
        return met;
    }

    private async Task ConnectAsync() {

        try {

            // A null connection selects the parameterless overload; a dongle set through
            // SetConnectionAsync is passed to the other overload.
            if (connection is null) {
                await transport.pjlxcsktnr();
            }
            else {
                await transport.pjlxcsktnr(connection);
            }

            connected = transport.gnnkentfsu;
        } catch (Exception) {
            connected = false;
        }
    }

    public async Task SetConnectionAsync(UsbDongleConnection dongle)
    {
        // The dongle is stored before FlushAsync is awaited.
        connection = dongle;
        await FlushAsync();
    }

    public async Task RefreshAddressAsync()
    {
        var settings = (SignalHandler)await GetSettingsA(new DeviceAddress());
        var address = new DeviceAddress();
        // AddressBits is copied without checking the handler's status, unlike GetAddressBitsAsync.
        address.tvtiittqqf = settings.AddressBits;
        Configure(address);
    }

    public async Task<ulong> GetAddressBitsAsync()
    {
        var address = new DeviceAddress();
        address.tvtiittqqf = 0ul;
        SignalHandler settings = GetSettingsA(address);
        await settings.Task;

        ulong bits;
        // Any status other than SUCCESS gives 0, so a failed settings request and an address of 0
        // return the same value.
        if (settings.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.SUCCESS)
            bits = settings.AddressBits;
        else
            bits = 0ul;
        return bits;
    }

    public async Task<GenericHandler> Wait(int retries)
    {
        Diagnostics2.Logger.InfoFormat("ForceMTORR!");
        var handler = new GenericHandler();
        CommandMessage message = CommandFactory.uulndyhgdh();
        SendCommand(message, handler);
        // The handler is returned only after the ForceMtorrSleepMs delay. The reply itself may
        // still be pending.
        await Task.Delay(ForceMtorrSleepMs);
        return handler;
    }

    public async Task<DeviceDiscovery> DiscoverAsync(byte retries, ushort address,
        CacheType cache, RouteOptions options,
        RuleAction action, RuleSchedule schedule,
        int duration, Action<DeviceAddress> callback)
    {
        // Awaiting Wait covers only its fixed delay. The handler it returns is not checked here.
        await Wait(retries);

        var discovery = new DeviceDiscovery(duration, callback);
        CommandMessage message = CommandFactory.uulndyhgcm(
            address, false, cache, options, action, schedule);
        // The discovery timeout is set before SendCommandWithRetries is called.
        discovery.SetCustomTimeout(100);

        SendCommandWithRetries(message, discovery, retries);
        GenericHandler result = await discovery;
        // Awaiting the discovery gives a GenericHandler, so it is cast back to DeviceDiscovery.
        return (DeviceDiscovery)result;
    }

    public async Task<DeviceDiscovery> ReestablishAndScanAsync(byte retries, ushort address,
        CacheType cache, RouteOptions options,
        RuleAction action, RuleSchedule schedule,
        int duration, Action<DeviceAddress> callback, int routeParameter)
    {
        GenericHandler routes = await Wait(routeParameter);
        await routes;

        // If the route step fails, a new DeviceDiscovery is completed at once with that failed
        // status, and no scan is sent.
        if (routes.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.SUCCESS)
        {
            Diagnostics2.Logger.InfoFormat(
                "ReestablishRoutes Failed. Stopping discovery...");
            var failed = new DeviceDiscovery();
            failed.SignalComplete(routes.Status);
            return failed;
        }

        GenericHandler result = await ScanWithCallback(retries, address, cache, options,
            action, schedule, duration, callback);

        return (DeviceDiscovery)result;
    }

    public async Task<DeviceDiscovery> ReestablishAndDiscoverAsync(byte retries, ushort address,
        CacheType cache, RouteOptions options,
        RuleAction action, RuleSchedule schedule,
        int duration, Action<DeviceAddress> callback, int routeParameter)
    {
        GenericHandler routes = await Wait(routeParameter);
        await routes;

        // Same early exit as ReestablishAndScanAsync, but success continues into Discover instead
        // of ScanWithCallback.
        if (routes.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.SUCCESS)
        {
            Diagnostics2.Logger.InfoFormat(
                "ReestablishRoutes Failed. Stopping discovery...");
            var failed = new DeviceDiscovery();
            failed.SignalComplete(routes.Status);
            return failed;
        }

        GenericHandler result = await Discover(retries, address, cache, options,
            action, schedule, duration, callback);

        return (DeviceDiscovery)result;
    }
}
