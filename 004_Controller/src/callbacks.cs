/*
 * Response handlers that check a reply against an expectation before they report a result.
 * TypedResponseHandler accepts only payloads of one exact runtime type. ByteSequenceMatcher
 * compares reply bytes with an expected sequence. CommandResponseHandler checks that the reply
 * echoes its command. StatusResponseHandler2 and its subclasses copy transfer status codes, and
 * extra reply fields, into properties.
 */
using System;
using System.Linq;

using Oblania.Generated;

/// <summary>
/// Waits for a payload whose runtime type equals the type given at construction, among eight
/// payload kinds. Payloads of any other type are ignored and leave the status unchanged.
/// </summary>
public class TypedResponseHandler : ResponseHandler
{
    private Type m_responsePayloadType;
    private CommandTag m_response;

    public CommandTag LastResponse
    {
        get { return m_response; }
    }
    /// <summary>
    /// Each typed view uses an as-cast, so it is null unless the stored response is of that type.
    /// All views are null until a match arrives.
    /// </summary>
    public RangeData ResponseAsFirst
    {
        get { return m_response as RangeData; }
    }
    public RecordData ResponseAsSecond
    {
        get { return m_response as RecordData; }
    }
    public RawPayload ResponseAsThird
    {
        get { return m_response as RawPayload; }
    }
    public SecurePayload ResponseAsFourth
    {
        get { return m_response as SecurePayload; }
    }
    public KeyChallenge ResponseAsFifth
    {
        get { return m_response as KeyChallenge; }
    }
    public mnpsnfkbxx ResponseAsSixth
    {
        get { return m_response as mnpsnfkbxx; }
    }
    public mnpsnfkccb ResponseAsSeventh
    {
        get { return m_response as mnpsnfkccb; }
    }
    public mnpsnfkccd ResponseAsEighth
    {
        get { return m_response as mnpsnfkccd; }
    }

    public TypedResponseHandler(Type t)
    {
        this.m_responsePayloadType = t;
    }

    internal override void HandleResponse(ResponseHeader header, RangeData response)
    {
        // The match is by exact type, so an instance of a subclass of the expected type does not
        // match.
        if (response.GetType() == this.m_responsePayloadType)
        {
            this.m_response = response;
            UpdateStatus(DeviceReplyHandler.Success);
        }
    }

    internal override void HandleResponse(ResponseHeader header, RecordData response)
    {
        if (response.GetType() == this.m_responsePayloadType)
        {
            this.m_response = response;
            UpdateStatus(DeviceReplyHandler.Success);
        }
    }

    internal override void HandleResponse(ResponseHeader header, RawPayload response)
    {
        if (response.GetType() == this.m_responsePayloadType)
        {
            this.m_response = response;
            UpdateStatus(DeviceReplyHandler.Success);
        }
    }

    internal override void HandleResponse(ResponseHeader header, SecurePayload response)
    {
        if (response.GetType() == this.m_responsePayloadType)
        {
            this.m_response = response;
            UpdateStatus(DeviceReplyHandler.Success);
        }
    }

    internal override void HandleResponse(ResponseHeader header, KeyChallenge response)
    {
        if (response.GetType() == this.m_responsePayloadType)
        {
            this.m_response = response;
            UpdateStatus(DeviceReplyHandler.Success);
        }
    }

    internal override void HandleResponse(ResponseHeader header, mnpsnfkbxx response)
    {
        if (response.GetType() == this.m_responsePayloadType)
        {
            this.m_response = response;
            UpdateStatus(DeviceReplyHandler.Success);
        }
    }

    internal override void HandleResponse(ResponseHeader header, mnpsnfkccb response)
    {
        if (response.GetType() == this.m_responsePayloadType)
        {
            this.m_response = response;
            UpdateStatus(DeviceReplyHandler.Success);
        }
    }

    internal override void HandleResponse(ResponseHeader header, mnpsnfkccd response)
    {
        if (response.GetType() == this.m_responsePayloadType)
        {
            this.m_response = response;
            UpdateStatus(DeviceReplyHandler.Success);
        }
    }
}


public class ByteSequenceMatcher : ResponseHandler
{
    private byte[] m_actual;
    public readonly byte[] ExpectedBytes;

    public byte[] ActualBytes
    {
        get { return m_actual; }
        private set { m_actual = value; }
    }

    public ByteSequenceMatcher(byte[] expected)
    {
        this.ExpectedBytes = expected;
    }

    /// <summary>
    /// ActualBytes is null until a reply arrives, and SequenceEqual throws on a null argument, so
    /// read this only after HandleResponse has run.
    /// </summary>
    public bool BytesMatch
    {
        get { return this.ExpectedBytes.SequenceEqual(this.ActualBytes); }
    }

    internal override void HandleResponse(ResponseHeader header, ByteSequenceReply response)
    {
        // Only the first Count bytes count, so any padding past that length is dropped before
        // the comparison.
        this.ActualBytes = response.Bytes.Take(response.Count).ToArray();
        // For example, if the expected bytes are {1, 2} and the reply has Bytes {1, 2, 0, 0} with
        // Count 2, the actual bytes are {1, 2} and the result is success. On a mismatch, both
        // sequences are written to the console and Failure is set.
        if (this.ExpectedBytes.SequenceEqual(this.ActualBytes))
        {
            UpdateStatus(DeviceReplyHandler.Success);
            return;
        }
        Console.WriteLine(StringTable.Resolve(1942) + string.Join(StringTable.Resolve(24299), this.ActualBytes)
            + StringTable.Resolve(1995) + string.Join(StringTable.Resolve(24299), this.ExpectedBytes));
        UpdateStatus(DeviceReplyHandler.Failure);
    }
}

/// <summary>
/// Waits for the reply to one PCAL command. A reply that echoes a different command throws an
/// exception that names both commands. A device status reply instead completes the handler with the
/// device's own status.
/// </summary>
public class CommandResponseHandler : ResponseHandler
{
    private ProtocolEnums.TPCALCommand m_cmd;
    private bool m_gotInitializationResponse = false;
    private PcalCommandReply m_response;

    public PcalCommandReply Response
    {
        get { return m_response; }
    }

    public CommandResponseHandler(ProtocolEnums.TPCALCommand cmd)
    {
        m_cmd = cmd;
    }

    /// <summary>
    /// This lets a caller store a reply directly, outside the reply path.
    /// </summary>
    public void SetResponse(PcalCommandReply response)
    {
        m_response = response;
    }

    internal override void HandleResponse(ResponseHeader header, PcalCommandReply response)
    {
        if (response.Command != m_cmd)
        {
            throw new Microsoft.CSharp.RuntimeBinder.RuntimeBinderException(String.Format(StringTable.Resolve(1991), this.m_cmd.ToString(), response.Command.ToString()));
        }
        this.m_response = response;
        UpdateStatus(DeviceReplyHandler.Success);
        this.m_gotInitializationResponse = true;
    }

    internal override void HandleResponse(ResponseHeader data, OblaniaStatusResponsePayload response)
    {
        // An empty reply is stored here, so Response is not null after a status reply.
        this.m_response = new PcalCommandReply();
        UpdateStatus(response.status);
    }
}

/// <summary>
/// Base class for transfer status replies. It holds the last status code and the setup command it
/// applies to. Every reply completes the handler through Complete2 with Success, whatever the code,
/// so the device's result can be read only from StatusCode.
/// </summary>
public class StatusResponseHandler2 : ResponseHandler
{
    public enum STATUS_CODE
    {
        SUCCESS = 0,
        UNEXPECTED_PAGE = 1,
        MISSING_BLOCKS = 2,
        MISSING_PAGE = 3,
        CRC_MISMATCH = 4,
        INVALID_IMAGE = 5,
        NO_TRANSFER = 6,
        DUPLICATE = 7,
        VERIFICATION_IN_PROGRESS = 8,
        INVALID_TARGET_HARDWARE = 9,
        K3150_TRANSFER_IN_PROGRESS = 10,
        K3150_TRANSFER_FAILED = 11,
        K3150_OTP_CHECK_FAILED = 12,
        K3150_OTP_CHECK_IN_PROGRESS = 13,
        AUXBOARD_TRANSFER_IN_PROGRESS = 16,
        /// <summary>
        /// NO_RESPONSE is the starting value, so a handler that never receives a reply still
        /// reports this code.
        /// </summary>
        NO_RESPONSE = 0xFF
    }

    private STATUS_CODE m_statusCode;
    private ProtocolEnums.SetupCommand m_cmd;

    public STATUS_CODE StatusCode
    {
        get { return m_statusCode; }
        set { m_statusCode = value; }
    }

    public ProtocolEnums.SetupCommand SetupCommand
    {
        get { return m_cmd; }
        set { m_cmd = value; }
    }

    public StatusResponseHandler2() : base()
    {
        this.m_statusCode = STATUS_CODE.NO_RESPONSE;
    }

    internal override void HandleResponse(ResponseHeader header, TransferPageStatusReply response)
    {
        this.SetupCommand = ProtocolEnums.SetupCommand.SetupPageStatus;
        // Casting to an enum does not check the value, so a status that is not listed, such as 14,
        // is kept as its number.
        this.StatusCode = (STATUS_CODE)response.Status;

        Complete2(DeviceReplyHandler.Success);
    }

    internal override void HandleResponse(ResponseHeader header, TransferStatusReply response)
    {
        // Unlike the page status reply, this reply leaves SetupCommand unchanged.
        this.StatusCode = (STATUS_CODE)response.Status;

        Complete2(DeviceReplyHandler.Success);
    }
}

/// <summary>
/// Counts the set bits in a page-end block map and also records the status code. For example,
/// BlockMap {0xFF, 0x03} gives 8 + 2 = 10.
/// </summary>
public class PopulationCountHandler : StatusResponseHandler2
{
    private byte[] m_data;
    private byte m_bitCount;

    public byte[] Data
    {
        get { return m_data; }
    }

    public byte BitCount
    {
        get { return m_bitCount; }
        set { m_bitCount = value; }
    }

    public PopulationCountHandler() : base()
    {
    }

    internal override void HandleResponse(ResponseHeader header, TransferPageEndReply response)
    {
        this.SetupCommand = ProtocolEnums.SetupCommand.SetupFirmwareVersion;
        this.StatusCode = (STATUS_CODE)response.Status;
        m_data = response.BlockMap;

        // The total is a byte, so a map with more than 255 set bits overflows it.
        m_bitCount = 0;
        foreach (byte b in m_data)
        {
            m_bitCount += CountBits(b);
        }
        Complete2(DeviceReplyHandler.Success);
    }

    private byte CountBits(byte x)
    {
        byte count = 0;
        for (int i = 0; i < 8; i++)
            if ((x & (1 << i)) != 0)
                count++;
        return count;
    }
}

public class ImageStatusHandler : StatusResponseHandler2
{
    public ImageStatusHandler() : base()
    {
    }

    internal override void HandleResponse(ResponseHeader header, ImageStatusReply response)
    {
        this.SetupCommand = ProtocolEnums.SetupCommand.SetupAction;
        this.StatusCode = (STATUS_CODE)response.Status;

        Complete2(DeviceReplyHandler.Success);
    }

    /// <summary>
    /// IsSucceeded becomes true only when the status code is SUCCESS, and false for every other
    /// code.
    /// </summary>
    public override void ApplyStatus(OblaniaStatus status)
    {
        IsSucceeded = status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.SUCCESS;
    }
}

/// <summary>
/// Records a status code, a flag and an offset from one reply. SetupCommand is left as it was.
/// </summary>
public class FlagAndOffsetHandler : StatusResponseHandler2
{
    private bool m_flagged;
    private UInt16 m_offset;

    public bool Flagged
    {
        get { return m_flagged; }
        set { m_flagged = value; }
    }

    public UInt16 Offset
    {
        get { return m_offset; }
        set { m_offset = value; }
    }

    internal override void HandleResponse(ResponseHeader header, FlagAndOffsetReply response)
    {
        this.StatusCode = (STATUS_CODE)response.Status;
        // Any nonzero flag byte counts as set.
        this.Flagged = (response.Flag != 0);
        this.Offset = response.Offset;

        Complete2(DeviceReplyHandler.Success);
    }

    public FlagAndOffsetHandler() : base()
    {
    }
}
