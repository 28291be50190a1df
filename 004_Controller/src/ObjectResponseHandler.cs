using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// Object representing a response that carries a full generated-code payload
/// </summary>
public class ObjectResponseHandler3 : ResponseHandler
{
    private PayloadResponse2 responseObject;

    /// <summary>
    /// We return the full generated-code object so calling code has 
    /// access to all the data
    /// </summary>
    public PayloadResponse2 Response
    {
        get { return responseObject; }
        private set { responseObject = value; }
    }

    internal override void HandleResponse(ResponseHeader header, PayloadResponse2 response)
    {
        // Keeps the whole reply object. This handler finishes through Complete2 rather than
        // UpdateStatus.
        Response = response;

        Complete2(ObjectDefinition.SuccessStatus);
    }

}

/// <summary>
/// Returns a string read from the device
/// </summary>
public class StringResponseHandler : ResponseHandler
{
    private string text;

    /// <summary>
    /// The received string
    /// </summary>
    public string Text
    {
        get { return text; }
        private set { text = value; }
    }

    public StringResponseHandler()
    {

        // Starts as an empty string, not null, so Text can be read before a reply arrives.
        Text = "";
    }

    internal override void HandleResponse(ResponseHeader data, StringResponse response)
    {

        // A zero length means the data field is not read, so a missing array is never decoded.
        if (response.Serial.Length == 0) // The string can have 0 length, in which case the data is not read
        {
            Text = "";
        }

        else
        {
            string output = Encoding.UTF8.GetString(response.Serial.Bytes);
            // Trailing and leading NUL padding from a fixed-size field is removed. Other
            // whitespace is kept.
            Text = output.Trim('\0');

        }

        UpdateStatus(ObjectDefinition.SuccessStatus);

    }

}

/// <summary>
/// A wrapper object for a portion extracted from the SMC's xml config
/// </summary>
public class XmlSubtreeResponseHandler : ResponseHandler
{
    private byte[] buffer;
    private int chunksReceived; //number of chunks received so far
    private System.Collections.Generic.HashSet<long> chunkOffsets = new System.Collections.Generic.HashSet<long>();

    public System.Xml.XmlDocument Document;     // The received xml fragment
    public string XmlText;                      // The received xml fragment as raw data

    // A status response from the SMC.  Don't make any assumptions about the state unless this comes back as 'success'
    public ProtocolEnums.GetXMLSubtreeFromConfigurationResponseStatus ResponseStatus;

    public XmlSubtreeResponseHandler()
    {
        chunksReceived = 0;

    }

    internal override void HandleResponse(ResponseHeader header, XmlSubtreeResponse response)
    {
        ResponseStatus = response.getXMLSubtreeFromConfigurationResponseStatus;

        // Any status other than success ends the request at once. The buffer and the chunk count
        // are left as they are.
        if (ResponseStatus != ProtocolEnums.GetXMLSubtreeFromConfigurationResponseStatus.success)
        {
            UpdateStatus(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.failure, 0));
            return;
        }

        // The first chunk sizes the buffer from the declared total length. A later chunk with a
        // different total does not resize it, so every chunk must fit the size set here.
        if (chunksReceived == 0)
        {
            Logger.Instance.Write(StringTable.Resolve(26294) + response.dataWithOffsetAndLength.overallLength);
            long totalSize = response.dataWithOffsetAndLength.overallLength;
            // A negative total would make the array allocation throw, so it is rejected with a
            // status instead.
            if (totalSize < 0)
            {
                RejectChunk();
                return;
            }
            buffer = new byte[response.dataWithOffsetAndLength.overallLength];
        }

        long chunkOffset = response.dataWithOffsetAndLength.segment.offset;
        long chunkLength = response.dataWithOffsetAndLength.segment.length;
        var chunkData = response.dataWithOffsetAndLength.segment.data;

        // Rejects a chunk that would write outside the buffer or read past its own data. Example:
        // with a 100-byte buffer, offset 90 and length 20 reach 110 and are rejected. A
        // zero-length chunk is accepted even with null data and copies nothing.
        if (buffer == null || chunkOffset < 0 || chunkLength < 0 ||
            chunkOffset + chunkLength > buffer.Length ||
            (chunkLength > 0 && (chunkData == null || chunkLength > chunkData.Length)))
        {
            RejectChunk();
            return;
        }

        int srcIndex = 0;

        // Copies the chunk into its offset in the buffer. The check above keeps destIndex inside
        // the buffer and srcIndex inside the chunk data, so the copy cannot go out of range.
        for (int destIndex = response.dataWithOffsetAndLength.segment.offset; destIndex < response.dataWithOffsetAndLength.segment.offset + response.dataWithOffsetAndLength.segment.length; destIndex++)
        {
            buffer[destIndex] = response.dataWithOffsetAndLength.segment.data[srcIndex++];
        }


        // A repeated chunk offset does not count again, so it cannot finish the document early.
        if (chunkOffsets.Add(chunkOffset))
            chunksReceived++;

        if (chunksReceived >= response.numberOfMessages)
        {
            // Decodes the whole buffer, so unfilled bytes stay as NUL characters in the text that
            // is parsed.
            XmlText = System.Text.Encoding.UTF8.GetString(buffer, 0, buffer.Length);

            try
            {
                Document = new System.Xml.XmlDocument();
                // With no resolver, external entities and DTDs are not fetched while loading.
                Document.XmlResolver = null;
                Document.LoadXml(XmlText);

                UpdateStatus(ObjectDefinition.SuccessStatus);
            }

            catch (Exception ei)
            {
                Logger.Instance.Write(ei.ToString());
                ResponseStatus = ProtocolEnums.GetXMLSubtreeFromConfigurationResponseStatus.errorReadingFile;

                UpdateStatus(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.failure, 0));
            }
        }

    }

    /// <summary>
    /// Marks the request failed. Fields stored from earlier chunks stay as they were.
    /// </summary>
    private void RejectChunk()
    {
        ResponseStatus = ProtocolEnums.GetXMLSubtreeFromConfigurationResponseStatus.errorReadingFile;
        UpdateStatus(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.failure, 0));
    }
}

/// <summary>
/// Status only response.  We return no other data - user must check the OblaniaStatus of this object
/// </summary>
public class EmptyResponseHandler : ResponseHandler
{
    internal override void HandleResponse(ResponseHeader header, DeviceResponse response)
    {
        // This object is 'status only'.  We pass the status response up to the framework - there is no other data to report
        UpdateStatus(ObjectDefinition.SuccessStatus);
    }
}

/// <summary>
/// Returns a single byte value read from the device
/// </summary>
public class FlagByteResponseHandler : ResponseHandler
{
    private byte level;

    /// <summary>
    /// The byte value from the response
    /// </summary>
    public byte Level
    {
        get { return level; }
        private set { level = value; }
    }

    public FlagByteResponseHandler()
    {
        // Starts at 1 until a reply sets the value. Callers should check the status before
        // trusting it.
        Level = 1;
    }

    internal override void HandleResponse(ResponseHeader header, FlagResponse response)
    {
        // Sets the pending flag before storing the value and updating the status, which is the
        // order the base class receives them in.
        IsStatusPending = true;
        Level = response.Flag;

        UpdateStatus(ObjectDefinition.SuccessStatus);
    }
}

/// <summary>
/// Entity data read from the device
/// </summary>
public class EntityResponseHandler : ResponseHandler
{
    private EntityData entity;
    private RawPayloadResponse rawResponse;

    /// <summary>
    /// The entity data from the response
    /// </summary>
    public EntityData Entity
    {
        get { return entity; }
        private set { entity = value; }
    }

    /// <summary>
    /// The device's response packet that generated this result
    /// </summary>
    public RawPayloadResponse RawResponse
    {
        get { return rawResponse; }
        private set { rawResponse = value; }
    }

    public EntityResponseHandler()
    {
        // Starts with an empty object, so Entity is never null before a reply. A reply may still
        // replace it with its own value.
        Entity = new EntityData();
    }

    internal override void HandleResponse(ResponseHeader header, RawPayloadResponse response)
    {
        // Keeps the raw packet next to the extracted entity, so callers can read fields that are
        // not copied out.
        RawResponse = response;

        Entity = response.Entity;

        UpdateStatus(ObjectDefinition.SuccessStatus);
    }
}

/// <summary>
/// Page data read from the device
/// </summary>
public class PageResponseHandler : ResponseHandler
{
    private PageData page;
    private PageResponse pageResponse;

    /// <summary>
    /// The page data from the response
    /// </summary>
    public PageData Page
    {
        get { return page; }
        private set { page = value; }
    }

    /// <summary>
    /// The device's response packet that generated this result
    /// </summary>
    public PageResponse PageResponse
    {
        get { return pageResponse; }
        private set { pageResponse = value; }
    }

    public PageResponseHandler()
    {
        Page = new PageData();
    }

    internal override void HandleResponse(ResponseHeader header, PageResponse response)
    {
        PageResponse = response;

        Page = response.Page;

        UpdateStatus(ObjectDefinition.SuccessStatus);
    }
}

/// <summary>
/// Gets a code value from the device
/// </summary>
public class CodeResponseHandler : ResponseHandler
{
    private ushort code;
    private StatusReply statusResponse;

    /// <summary>
    /// The code value from the response
    /// </summary>
    public ushort Code
    {
        get { return code; }
        private set { code = value; }
    }

    /// <summary>
    /// Raw device response packet that generated this response
    /// </summary>
    public StatusReply StatusResponse
    {
        get { return statusResponse; }
        private set { statusResponse = value; }
    }

    public CodeResponseHandler()
    {
        Code = 0;
    }

    internal override void HandleResponse(ResponseHeader header, StatusReply response)
    {
        StatusResponse = response;

        Code = response.Code;

        UpdateStatus(ObjectDefinition.SuccessStatus);
    }
}

/// <summary>
/// Gets an item from the device.
/// </summary>
public class ItemResponseHandler : ResponseHandler
{
    private ItemData2 item;
    private ItemReply itemResponse;

    /// <summary>
    /// The item information from the device.
    /// </summary>
    public ItemData2 Item
    {
        get { return item; }
        private set { item = value; }
    }

    /// <summary>
    /// Raw device response
    /// </summary>
    public ItemReply ItemResponse
    {
        get { return itemResponse; }
        private set { itemResponse = value; }
    }

    public ItemResponseHandler()
    {
        Item = new ItemData2();
    }

    internal override void HandleResponse(ResponseHeader header, ItemReply response)
    {
        ItemResponse = response;

        Item = response.Item;

        UpdateStatus(ObjectDefinition.SuccessStatus);
    }
}

/// <summary>
/// Count value read from the device
/// </summary>
public class CountResponseHandler : ResponseHandler
{
    private uint count;
    private CountReply countResponse;

    /// <summary>
    /// The count value
    /// </summary>
    public uint Count
    {
        get { return count; }
        private set { count = value; }
    }

    /// <summary>
    /// The read response from the SMC
    /// </summary>
    public CountReply CountResponse
    {
        get { return countResponse; }
        private set { countResponse = value; }
    }

    public CountResponseHandler()
    {
        Count = 0;
    }

    internal override void HandleResponse(ResponseHeader header, CountReply response)
    {
        CountResponse = response;

        Count = response.Count;

        UpdateStatus(ObjectDefinition.SuccessStatus);
    }
}

/// <summary>
/// Gets an index value from the device
/// </summary>
public class IndexResponseHandler : ResponseHandler
{
    private ushort index;
    private IndexReply indexResponse;

    /// <summary>
    /// The index value
    /// </summary>
    public ushort Index
    {
        get { return index; }
        private set { index = value; }
    }

    /// <summary>
    /// SMC response data
    /// </summary>
    public IndexReply IndexResponse
    {
        get { return indexResponse; }
        private set { indexResponse = value; }
    }

    public IndexResponseHandler()
    {
        Index = 0;
    }

    internal override void HandleResponse(ResponseHeader header, IndexReply response)
    {
        IndexResponse = response;

        Index = response.Index;

        UpdateStatus(ObjectDefinition.SuccessStatus);
    }
}

/// <summary>
/// Takes the total from either a count reply or the count field inside an extended status report.
/// Both paths set the same property.
/// </summary>
public class TotalResponseHandler : ResponseHandler
{
    private uint total;
    public uint Total
    {
        get { return total; }
        private set { total = value; }
    }

    public TotalResponseHandler()
    {
        Total = 0;
    }

    internal override void HandleResponse(ResponseHeader header, CountReply response)
    {
        Total = response.Count;

        UpdateStatus(ObjectDefinition.SuccessStatus);
    }

    internal override void HandleResponse(ResponseHeader header, ExtendedStatusReport response)
    {
        // Reads the count that is nested inside the extended report.
        Total = response.Status.Count;

        UpdateStatus(ObjectDefinition.SuccessStatus);
    }
}

/// <summary>
/// Gets detail data from the device
/// </summary>
public class DetailResponseHandler : ResponseHandler
{
    private DetailData2 detail;
    private DetailReply detailResponse;

    /// <summary>
    /// The detail structure
    /// </summary>
    public DetailData2 Detail
    {
        get { return detail; }
        private set { detail = value; }
    }

    /// <summary>
    /// Raw device response
    /// </summary>
    public DetailReply DetailResponse
    {
        get { return detailResponse; }
        private set { detailResponse = value; }
    }

    public DetailResponseHandler()
    {
        Detail = new DetailData2();
    }

    internal override void HandleResponse(ResponseHeader header, DetailReply response)
    {
        DetailResponse = response;

        Detail = response.Detail;

        UpdateStatus(ObjectDefinition.SuccessStatus);
    }
}

/// <summary>
/// Flag read
/// </summary>

public class FlagResponseHandler2 : ResponseHandler
{
    private byte flag;

    /// <summary>
    /// Flag response
    /// </summary>
    public byte Flag
    {
        get { return flag; }
        private set { flag = value; }
    }

    public FlagResponseHandler2()
    {
        // Starts at 1 until a reply arrives, like FlagByteResponseHandler.
        Flag = 1;
    }

    internal override void HandleResponse(ResponseHeader header, FlagReply response)
    {
        // Sets the pending flag before storing the flag and updating the status, the same order as
        // FlagByteResponseHandler.
        IsStatusPending = true;
        Flag = response.Flag;

        UpdateStatus(ObjectDefinition.SuccessStatus);
    }
}

/// <summary>
/// Summary data returned by the device
/// </summary>
public class SummaryResponseHandler : ResponseHandler
{
    private SummaryData summary;

    /// <summary>
    /// Raw device response returned as a result of the request.
    /// </summary>
    public SummaryData Summary
    {
        get { return summary; }
        private set { summary = value; }
    }

    public SummaryResponseHandler()
    {
        Summary = new SummaryData();
    }

    internal override void HandleResponse(ResponseHeader header, SummaryData response)
    {
        Summary = response;

        UpdateStatus(ObjectDefinition.SuccessStatus);
    }
}



public static class ObjectDefinitionExtensions
{
    /// <summary>
    /// Extension method for Obj Defs to allow test to be awaited. Will return once the request has completed
    /// </summary>
    /// <returns>True if the request succeeded</returns>
    public static async System.Threading.Tasks.Task<bool> IsSucceededAsync(this ObjectDefinition definition)
    {
        // Waits until the request completes, then reads its final status.
        await definition;

        return definition.IsSucceeded();
    }

    /// <summary>
    /// Extension method for Obj Defs to allow test to be awaited. Will return once the request has completed
    /// </summary>
    /// <returns>True if the request failed</returns>
    public static async System.Threading.Tasks.Task<bool> IsFailedAsync(this ObjectDefinition definition)
    {
        // Waits until the request completes. Any status other than success counts as failed.
        await definition;

        return definition.IsFailed();
    }

    /// <summary>
    /// Can add this to any anonymous obj def ,and can then await for valid Oblania code
    /// </summary>
    public static bool IsSucceeded(this ObjectDefinition definition)
    {

        // Only the success code counts. Every other code, including a status that has not been set
        // yet, reads as not succeeded.
        return (definition.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.success);

    }


    /// <summary>
    /// Can add this to any anonymous obj def, and can then await for valid Oblania code
    /// </summary>
    /// <returns>True if the request failed</returns>
    public static bool IsFailed(this ObjectDefinition definition)
    {
        // This is the exact opposite of IsSucceeded, so a request that is still pending reads as
        // failed.
        return !IsSucceeded(definition);
    }

    /// <summary>
    /// Can add this to any anonymous obj def, and can then await for valid Oblania code
    /// </summary>
    [Obsolete]
    public static bool HasSucceeded(this ObjectDefinition definition)
    {
        return IsSucceeded(definition);
    }

    /// <summary>
    /// Can add this to any anonymous obj def, and can then await for valid Oblania code
    /// </summary>
    [Obsolete]
    public static bool HasNotSucceeded(this ObjectDefinition definition)
    {
        // Unlike HasSucceeded, this blocks until the request completes before checking.
        return !RefreshAndCheckSucceeded(definition);
    }

    /// <summary>
    /// Can add this to any anonymous obj def, and can then await for valid Oblania code
    /// </summary>
    [Obsolete]
    public static bool RefreshAndCheckSucceeded(this ObjectDefinition definition)
    {
        // Blocks the calling thread. Calling it on a thread the completion depends on can hang.
        definition.WaitForCompletion();

        return (definition.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.success);

    }
}
