/// <summary>
/// Finds the bootloader version of one device identified by its MAC address. The constructor
/// creates a FotaCommandSender and subscribes OnFotaResponse to Fota packets from that MAC, so raw
/// FOTA replies arrive asynchronously into lastResponse. QueryBootloaderVersion asks the controller
/// up to three times, then sends a FOTA check packet and asks once more. If that fails, it falls
/// back to the last raw reply, and otherwise to 0. GetBootloaderVersion caches the first result.
/// </summary>
public class FirmwareVersionProbe
{
    private FotaCommandSender sender;
    private MacAddress2 macAddress;
    private MessageBus messageBus;
    private IDeviceController controller;
    /// <summary>
    /// Set by the first bus reply; until then lastResponse is null.
    /// </summary>
    private bool hasResponse;
    private FotaResponse lastResponse;
    private bool versionCached;
    private uint cachedVersion;

    public FirmwareVersionProbe(MacAddress2 macAddress, MessageBus messageBus, IDeviceController controller)
    {
        this.macAddress = macAddress;
        hasResponse = false;

        this.messageBus = messageBus;
        this.controller = controller;

        sender = new FotaCommandSender(this.messageBus, this.macAddress);

        versionCached = false;

        // Register for the responses.
        this.messageBus.Subscribe(ProtocolEnums.PacketType.Fota, macAddress, this.OnFotaResponse);
    }

    public uint GetBootloaderVersion()
    {
        if (versionCached)
        {
            return cachedVersion;
        }

        // The flag is set before querying. If the query throws, later calls return the earlier
        // cachedVersion (0 on first use) without querying again.
        versionCached = true;
        cachedVersion = QueryBootloaderVersion();
        return cachedVersion;
    }

    public uint QueryBootloaderVersion()
    {
        //********TRY TO CONNECT THREE TIMES IN A ROW********//
        DeviceAddress msg = new DeviceAddress();
        msg.DeviceId = ImageKeyFactory.ToDeviceId(macAddress);

        const int maxFotaCheckRetries = 3;
        // Only a non-Success status retries. A Success reply without a bootloader throws at once.
        for (int chk = 0; chk < maxFotaCheckRetries; chk++)
        {
            ValueResponseHandler3 resp = controller.GetPreset(
                msg);
            resp.WaitForComplete();

            if (resp.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.Success)
            {
                if (resp.Value.BootloaderPresent == 0)
                {
                    throw new System.Exception(
                        "Device doesn't have a bootloader installed!");
                }
                else
                {
                    return resp.Value.BootloaderVersion;
                }
            }
        }

        //********IF THREE TIMES FAILED, TAKE DEVICE INTO FOTA MODE********//
        this.sender.SendResetRequest();

        // After the FOTA check packet, one more query is judged by ResponseReceived rather than by
        // status.
        ValueResponseHandler3 resp2 = controller.GetPreset(
                msg);
        resp2.WaitForComplete();

        //********TRY USING NEW FOTA MODE********//
        if (resp2.ResponseReceived)
        {
            if (resp2.Value.BootloaderPresent == 0)
            {
                throw new System.Exception(
                            "Device doesn't have a bootloader installed!");
            }
            else
            {
                return resp2.Value.BootloaderVersion;
            }
        }
        else
        {
            //********WE'RE ON AN EXTREMELY OLD BOOTLOADER!********//
            if (this.hasResponse)
            {
                // This falls back to the raw reply stored by OnFotaResponse. An ErrorResp has its
                // Value returned as the version, and a QueryResp with FotaInvalidResp yields 0.
                lock (this.lastResponse)
                {
                    if (this.lastResponse.RespType == FotaProtocol.FotaRespType.ErrorResp)
                    {
                        return this.lastResponse.Value;
                    }
                    else if (this.lastResponse.RespType ==
                        FotaProtocol.FotaRespType.QueryResp &&
                        this.lastResponse.RespCode ==
                        FotaProtocol.FotaRespCode.FotaInvalidResp)
                    {
                        return 0;
                    }
                }
            }
        }

        // Other reply types, or no reply at all, also end here with 0.
        Diagnostics2.Logger.Info("Unable to detect bootloader version, assuming 0");
        return 0;
    }

    private void OnFotaResponse(object source, BusEventArgs args)
    {
        FotaResponse resp = FotaResponse.Parse(
            args.Payload, args.Length);

        // The first reply is stored without a lock because locking a null lastResponse would
        // throw. Later replies swap the reference under a lock on the previous object.
        if (this.hasResponse)
        {
            lock (this.lastResponse)
            {
                this.lastResponse = resp;
            }
        }
        else
        {
            this.lastResponse = resp;
            this.hasResponse = true;
        }
    }
}
