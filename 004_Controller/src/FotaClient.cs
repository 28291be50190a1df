/*
 * Queries the target size of the device with a given MAC address, first by reading it through the
 * device connection and then from responses received on the FOTA channel. The constructor
 * subscribes HandleSatelliteResponse to FOTA messages for that address, so the latest parsed
 * Response is kept in _hrMessageStatus and _hrGotResponse marks that one has arrived.
 * GetTargetSize caches the first result of QueryTargetSize. QueryTargetSize reads the size up to
 * three times, sends a FINISH message and reads once more, and finally checks the last channel
 * response.
 */
using System;

/// <summary>
/// Firmware agent class responsible with over-the-air firmware updates.
/// </summary>
public class FotaClient
{
    /// <summary>
    /// To store <see cref="FotaMessageSender"></see> object that form and send FOTA messages.
    /// </summary>
    private FotaMessageSender _linuxMessageSender;
    private MacAddress _hardwareMacAddress;
    private MessageChannel _channel;
    private DeviceConnection _client;
    /// <summary>
    /// Set once the first FOTA response has been stored; from then on _hrMessageStatus is non-null
    /// and can be locked.
    /// </summary>
    private bool _hrGotResponse;
    private Response _hrMessageStatus;
    private bool _isGetSatelliteApiVersion;
    private uint _satelliteApiVersion;

    /// <summary>
    /// FotaClient constructor.
    /// </summary>
    /// <param name="hardwareMacAddress">Hardware mac address.</param>
    /// <param name="rrChannel">Request and response channel.</param>
    /// <param name="ksdk">Connection to the hardware.</param>
    public FotaClient(MacAddress hardwareMacAddress, MessageChannel rrChannel, DeviceConnection ksdk)
    {
        _hardwareMacAddress = hardwareMacAddress;
        _hrGotResponse = false;
        _channel = rrChannel;
        _client = ksdk;
        _linuxMessageSender = new FotaMessageSender(_channel, _hardwareMacAddress);
        _isGetSatelliteApiVersion = false;
        // Connect the message handling callback for FOTA responses.
        _channel.Subscribe(ProtocolEnums.ChannelType.FOTA, hardwareMacAddress, new MessageChannel.MessageHandler(HandleSatelliteResponse));
    }

    /// <summary>
    /// Returns the cached size after the first call; the flag is set before QueryTargetSize runs,
    /// so later calls reuse that first result without querying again.
    /// </summary>
    public uint GetTargetSize()
    {
        if (_isGetSatelliteApiVersion)
        {
            return _satelliteApiVersion;
        }
        _isGetSatelliteApiVersion = true;
        _satelliteApiVersion = QueryTargetSize();
        return _satelliteApiVersion;
    }

    public uint QueryTargetSize()
    {
        DeviceAddress2 message = new DeviceAddress2();
        message.Address = MacConverter.ToMacValue(_hardwareMacAddress);
        // Makes up to three direct reads, moving to the next attempt while the status is not
        // Success; a Success with zero Flags throws instead of retrying.
        for (int index = 0; index < 3; ++index)
        {
            CapturingResponseHandler oblaniaStatus = _client.ReadTargetSize(message);
            oblaniaStatus.WaitForCompletion();
            if (oblaniaStatus.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.Success)
            {
                if (oblaniaStatus.CapturedValue.Flags != 0u)
                {
                    return oblaniaStatus.CapturedValue.Size;
                }
                throw new Exception(StringTable.Resolve(31698));
            }
        }
        // After three unsuccessful reads, FINISH is sent over the FOTA channel before one last
        // read, which is accepted when its status is pending.
        _linuxMessageSender.SendFinish();
        CapturingResponseHandler oblaniaStatus2 = _client.ReadTargetSize(message);
        oblaniaStatus2.WaitForCompletion();
        if (oblaniaStatus2.IsStatusPending)
        {
            if (oblaniaStatus2.CapturedValue.Flags != 0u)
            {
                return oblaniaStatus2.CapturedValue.Size;
            }
            throw new Exception(StringTable.Resolve(31698));
        }
        // Falls back to the last channel response: a TARGET_SIZE reply gives its Value, and a
        // NOT_SUPPORTED error gives 0.
        if (_hrGotResponse)
        {
            lock (_hrMessageStatus)
            {
                if (_hrMessageStatus.RespType == FotaTypes.FotaRespType.TARGET_SIZE)
                {
                    return _hrMessageStatus.Value;
                }
                if (_hrMessageStatus.RespType == FotaTypes.FotaRespType.ERROR && _hrMessageStatus.RespCode == FotaTypes.FotaRespCode.NOT_SUPPORTED)
                {
                    return 0;
                }
            }
        }
        // Any other outcome is logged and reported as 0.
        Logger.Instance.Write(StringTable.Resolve(1038));
        return 0;
    }

    private void HandleSatelliteResponse(object sender, MessageEventArgs e)
    {
        Response message = Response.Parse(e.Payload, e.Length);

        // The first response is stored without locking, because locking the still-null field would
        // throw; later ones are swapped in under the same lock that QueryTargetSize takes.
        if (_hrGotResponse)
        {
            lock (_hrMessageStatus)
            {
                _hrMessageStatus = message;
            }
        }
        else
        {
            _hrMessageStatus = message;
            _hrGotResponse = true;
        }
    }
}
