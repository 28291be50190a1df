using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Per-device connector: opens a command channel and a status channel to the broker, confirms the
/// device answers a status request, then stores both clients with the session result in the
/// registry.
/// </summary>
public class MqttMessageSender : DeviceRegistry
{
    private string brokerHost;

    public MqttMessageSender(BridgeSettings settings) : base(settings)
    {
        brokerHost = settings.Configuration.Broker.Host;
    }

    protected override async Task<IEnumerable<DeviceModel>> LoadItemsAsync(IList<DeviceItem> items)
    {
        // No items are loaded here; callers always receive an empty sequence.
        return new DeviceModel[0];
    }

    protected override async Task RegisterNameAsync(DeviceItem request, IEnumerable<DeviceModel> models)
    {
        var record = new DeviceRecord();
        // The device name serves as the request id; the record goes to ConnectAsync with rethrow
        // false.
        record.RequestId = ((Device)request).Name;
        record.TenantId = ((AccountInfo)((Device)request).Account).TenantId;
        await ConnectAsync(request, record, false);
    }

    public override async Task ConnectAsync(DeviceItem request, DeviceModel device, bool rethrow)
    {
        var target = (Device)request;
        // Holds 16 zero bytes unless the device is secure and its account has a key, in which case
        // the account key is used as given.
        byte[] keyBytes = new byte[16];
        if (target.IsSecure && target.Account.EncryptionKey != null)
        {
            keyBytes = target.Account.EncryptionKey;
        }
        Exception failure = null;
        // Stays Ok unless a failure path sets it; each failure path assigns a code before
        // throwing, and the finally block writes it with SetStatus.
        DeviceStatusCode.N4StatusCode statusCode = DeviceStatusCode.N4StatusCode.Ok;
        try
        {
            TransportOptions connectionOptions = new DefaultTransportOptions();
            if (connection.Configuration.TransportMode == ResourceStrings.Get(24890))
            {
                connectionOptions = new TlsTransportOptions();
            }
            if (connection.Configuration.TransportMode == ResourceStrings.Get(24885))
            {
                var mqttOptions = new LocalBrokerOptions();
                mqttOptions.Host = ResourceStrings.Get(24847);
                mqttOptions.Port = 1883;
                mqttOptions.UseTls = false;
                connectionOptions = mqttOptions;
            }

            var primaryClient = new DeviceClient(new CommandChannelConfiguration(((AccountInfo)target.Account).TenantId, target.Name, keyBytes, brokerHost, connectionOptions));
            primaryClient.ClientName = ResourceStrings.Get(25334) + target.Name;
            await primaryClient.ConnectAsync();
            // The address is assigned after ConnectAsync returns, so it is not available while the
            // connection is being made.
            primaryClient.DeviceAddress = target.Address;
            if (!primaryClient.IsConnected)
            {
                primaryClient.Disconnect();
                LogManager.Default.Error(ResourceStrings.Get(25290), target.Name);
                statusCode = DeviceStatusCode.N4StatusCode.ConnectionFailed;
                throw new ServiceException(new DeviceError<DeviceItem>(request, ResourceStrings.Get(25146)));
            }
            // The command channel subscribes only after the connection check passes.
            primaryClient.Subscribe(DeviceProtocolHelpers.ToDeviceKey(target));

            var secondaryClient = new DeviceClient(new StatusChannelConfiguration(((AccountInfo)target.Account).TenantId, target.Name, keyBytes, brokerHost, connectionOptions));
            secondaryClient.ClientName = ResourceStrings.Get(25088) + target.Name;
            await secondaryClient.ConnectAsync();
            secondaryClient.Subscribe(new DeviceChannel(target.SerialNumber, 0ul), target.SerialNumber, LampProtocol.InterfaceType.Mqtt);
            secondaryClient.DeviceAddress = target.Address;
            var response = await secondaryClient.RequestAsync(secondaryClient.StatusRequest);
            if (!secondaryClient.IsConnected || ResponseHelper.IsError(response))
            {
                secondaryClient.Disconnect();
                primaryClient.Disconnect();
                // Disconnect runs first, so the connection state is read afterwards; this branch
                // picks ConnectionFailed versus NoResponse for the status.
                if (!secondaryClient.IsConnected)
                {
                    LogManager.Default.Error(ResourceStrings.Get(25109), target.Name);
                    statusCode = DeviceStatusCode.N4StatusCode.ConnectionFailed;
                    throw new ServiceException(new DeviceError<DeviceItem>(request, ResourceStrings.Get(25159)));
                }
                LogManager.Default.Error(ResourceStrings.Get(25006), target.Name);
                statusCode = DeviceStatusCode.N4StatusCode.NoResponse;
                throw new ServiceException(new DeviceError<DeviceItem>(request, ResourceStrings.Get(24960)));
            }

            try
            {
                var result = await OpenSessionAsync(device);
                var entry = new RegistryEntry(primaryClient, secondaryClient, result, DeviceStatusCode.N4StatusCode.Ok);
                // A repeat connect for the same request replaces the stored entry and disposes the
                // previous one, so its two clients are not left open alongside the new pair.
                entries.AddOrUpdate(request, entry, (key, existing) =>
                {
                    existing.Dispose();
                    return entry;
                });
            }
            catch (Exception ex)
            {
                // A ProtocolException keeps its own status code and is rewrapped as a
                // ServiceException with the same message; anything else is recorded as Unknown.
                if (ex is ProtocolException)
                {
                    statusCode = ((ProtocolException)ex).StatusCode;
                    ex = new ServiceException(new DeviceError<DeviceItem>(request, ex.Message));
                }
                else
                {
                    statusCode = DeviceStatusCode.N4StatusCode.Unknown;
                }
                // Both channels are closed before rethrowing so a failed session leaves no open
                // clients.
                secondaryClient.Disconnect();
                primaryClient.Disconnect();
                throw ex;
            }
        }
        catch (Exception ex)
        {
            LogManager.Default.Error(ResourceStrings.Get(25073), target.Name, ex.Message);
            failure = ex;
        }
        finally
        {
            if (failure != null)
            {
                SetStatus(request, statusCode);
                if (rethrow)
                {
                    // Reached only when the catch above captured an error and the caller asked for
                    // it, so background registration (rethrow false) records a status without
                    // propagating.
                    throw failure;
                }
            }
        }
    }

    protected override async Task<DeliveryResult> OpenSessionAsync(DeviceModel device)
    {
        // Without a connection the session result is null, and that null is still stored in the
        // registry entry.
        if (connection == null)
        {
            return null;
        }
        return await connection.QueryDeviceAsync(device, default(CancellationToken), true);
    }

    internal class DeviceRecord : DeviceModel
    {
        public DateTime Timestamp { get; set; }
        public bool IsActive { get; set; }
        public bool IsManaged { get; set; }
        public bool IsEnrolled { get; set; }
        public bool IsCompliant { get; set; }
        public string DeviceName { get; set; }
        public string RequestId { get; set; }
        public Guid DeviceGuid { get; set; }
        public string OwnerName { get; set; }
        public Guid TenantId { get; set; }
        public bool IsSupervised { get; set; }
        public LampProtocol.DeviceFamilyType FamilyType { get; private set; }
        public string Model { get; set; }
        public string Manufacturer { get; set; }
    }
}
