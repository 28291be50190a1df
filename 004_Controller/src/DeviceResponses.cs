using System.Collections.Generic;
using System.Linq;
using Oblania.Generated;

/// <summary>
/// A reply the device facade waits for: it completes when the device's reply arrives, with the
/// status the reply carries (the status record of an OblaniaStatusResponse, else the status on the
/// link), or at once when the request could not be sent (a failed send status or serial ack), or
/// on its timeout. A successful send status alone does not complete it.
/// </summary>
public class DeviceResponse : DeviceReplyHandler
{
    public DeviceResponse()
    {
    }

    /// <summary>
    /// A response that is already over, carrying only the given status.
    /// </summary>
    public DeviceResponse(OblaniaStatus status)
    {
        Complete2(status);
    }

    public override void ApplyStatus(OblaniaStatus status)
    {
        if (status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.kStatus_Success)
        {
            IsSucceeded = true;
        }
        else
        {
            base.ApplyStatus(status);
        }
    }

    /// <summary>
    /// A query of the link's own device (the hub itself, a local transaction) waits for the device's reply as a
    /// unicast does, rather than ending on the link's ack.
    /// </summary>
    public bool AwaitsReply { get; set; }

    public override void SetReady(bool ready)
    {
        if (ready && AwaitsReply && MessageType == TransactionType.Local)
        {
            IsReady2 = true;
            return;
        }
        base.SetReady(ready);
    }

    public override void HandleResponse(ResponseHeader response)
    {
        OblaniaStatusResponsePayload statusRecord = ReplyPacket != null ? ReplyPacket.Payload as OblaniaStatusResponsePayload : null;
        Complete2(statusRecord != null && statusRecord.status != null ? statusRecord.status : response.Status);
    }
}

public class AckResponse : DeviceResponse
{
    public AckResponse()
    {
    }

    public AckResponse(OblaniaStatus status) : base(status)
    {
    }
}

public class AsyncResponse : DeviceResponse { }
public class BoolResponse : DeviceResponse { }
public class BlockInfoResponse : DeviceResponse { }
public class DataResponseHandler3 : DeviceResponse { }
public class ErrorResponse : DeviceResponse { }
public class BlockResponse2 : DeviceResponse { }
public class BodyResponse : DeviceResponse { }
public class MaxPowerResponse : DeviceResponse { }
public class ErrorInfoResponse : DeviceResponse { }
public class MulticastReadResponse : DeviceResponse { }
public class ClearI2cErrorResponse : DeviceResponse { }
public class DatapointQueryResponse : DeviceResponse { }
public class MsppResponse : DeviceResponse { }
public class FlickerTestResponse : DeviceResponse { }
public class IvtSummaryResponse : DeviceResponse { }
public class IvtSummaryByAddrResponse : DeviceResponse { }
public class StatusResponseHandler3 : DeviceResponse { }
public class LongRunningResponse : DeviceResponse { }
public class ArgsResponse : DeviceResponse { }
public class ActionResponse : DeviceResponse { }
public class PendingResponse : DeviceResponse { }
public class QueryResponse : DeviceResponse { }

/// <summary>
/// The payload-property query as its caller sees it: the request that reads the property.
/// </summary>
public class StatusView
{
    public StatusView(DataResponseHandler3 request)
    {
        Request = request;
    }

    public DataResponseHandler3 Request { get; private set; }
}

/// <summary>
/// Collects a status that the device sends in numbered parts (each reply: part index, part count,
/// then the part's bytes, 16-bit big-endian). It completes on the last part; GetMissing names the
/// parts not received, which a follow-up request asks for again. An assembler built from a previous
/// one keeps its parts and has one retry less.
/// </summary>
public class ResponseAssembler : DeviceResponse
{
    public const int Retries = 3;

    private readonly SortedDictionary<ushort, byte[]> parts;

    public ResponseAssembler()
    {
        parts = new SortedDictionary<ushort, byte[]>();
        RetriesLeft = Retries;
    }

    public ResponseAssembler(ResponseAssembler previous)
    {
        parts = new SortedDictionary<ushort, byte[]>(previous.parts);
        PartCount = previous.PartCount;
        RetriesLeft = previous.RetriesLeft - 1;
    }

    public int RetriesLeft { get; private set; }

    public ushort PartCount { get; private set; }

    public IEnumerable<byte[]> Parts { get { return parts.Values; } }

    public List<ushort> GetMissing()
    {
        return Enumerable.Range(0, PartCount).Select(i => (ushort)i).Where(i => !parts.ContainsKey(i)).ToList();
    }

    public override void HandleResponse(ResponseHeader response)
    {
        byte[] body = Reply.Reply.Payload;
        if (ReplyPacket != null)
            body = body.Skip(EnumCodec.GetOpcodeLength(ReplyPacket.Opcode)).ToArray();
        if (body.Length >= 4)
        {
            ushort index = (ushort)((body[0] << 8) | body[1]);
            PartCount = (ushort)((body[2] << 8) | body[3]);
            parts[index] = body.Skip(4).ToArray();
        }
        if (GetMissing().Count == 0)
            Complete2(response.Status);
    }
}
