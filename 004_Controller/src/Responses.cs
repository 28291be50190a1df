/*
 * Response handlers each take one decoded device reply through an overridden HandleResponse, copy
 * the field they need into a property that only the handler can set, and finish the request with
 * the shared success status. ConfigurationDataHandler is the only one that keeps state across
 * calls. It sizes a buffer from the first chunk's overall length, copies each chunk into that
 * buffer at the chunk's offset, and counts distinct offsets. When the count reaches the reply's
 * message total, it decodes the buffer as UTF-8 and parses it as XML. Failures there finish with
 * an unknown status instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Oblania.Types;
using Oblania.Controller;
using Oblania.Controller.Response;


public class SerialResponseHandler : GenericHandlerWithResponse
{
    private string _serial;

    public string Text
    {
        get { return _serial; }
        private set
        {
            _serial = value;
        }
    }

    public SerialResponseHandler()
    {
        Text = "";
    }

    internal override void HandleResponse(MessageHeader data, StringResponse response)
    {
        // The declared length is checked rather than the data array, so an empty serial gives an
        // empty Text without decoding anything.
        if (response.serialNumber.length == 0)
        {
            Text = "";
        }
        else
        {
            // Leading and trailing NUL characters are trimmed after decoding, so a zero-padded
            // field such as "AB12\0\0\0" becomes "AB12".
            string sn = System.Text.Encoding.UTF8.GetString(response.serialNumber.data);
            Text = sn.Trim('\0');
        }

        // Both branches mark completion with success, so an empty serial is not treated as an
        // error.
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

/// <summary>
/// Collects a chunked XML reply across several HandleResponse calls; one instance holds the state
/// for a single transfer.
/// </summary>
public class ConfigurationDataHandler : GenericHandlerWithResponse
{
    /// <summary>
    /// Null until the first counted chunk arrives, then sized to the overall length that chunk
    /// reports.
    /// </summary>
    private byte[] _receivedData;
    /// <summary>
    /// Counts distinct chunk offsets; while it is zero, the next chunk is treated as the first and
    /// allocates the buffer.
    /// </summary>
    private int messageRcv;
    /// <summary>
    /// Records which offsets have already been counted, so a resent chunk is copied again but not
    /// counted twice.
    /// </summary>
    private HashSet<long> segmentOffsets = new HashSet<long>();


    /// <summary>
    /// Assigned just before parsing, so after a parse failure it is non-null but not a loaded
    /// document.
    /// </summary>
    public System.Xml.XmlDocument Document;

    /// <summary>
    /// Holds the decoded text once all chunks are counted, even when that text then fails to parse.
    /// </summary>
    public string xmlText;

    /// <summary>
    /// Holds the device's status for the last chunk, or INVALID_FROM_PATH when the assembled text
    /// does not parse.
    /// </summary>
    public ProtocolEnums.GetXMLSubtreeFromConfigurationResponseStatus Status4;

    public ConfigurationDataHandler()
    {
        messageRcv = 0;
        new System.Xml.XmlDocument();
    }

    internal override void HandleResponse(MessageHeader header, ChunkResponse response)
    {
        Status4 = response.getXMLSubtreeFromConfigurationResponseStatus;

        // A non-success status ends the request at once with an unknown status, before any data is
        // read.
        if (Status4 != ProtocolEnums.GetXMLSubtreeFromConfigurationResponseStatus.GET_XML_SUBTREE_FROM_CONFIGURATION_RESPONSE_STATUS_SUCCESS)
        {
            MarkResponseReceived(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_UNKNOWN, 0));
            return;
        }
        // A negative overall length is rejected because it cannot size an array; a length of zero
        // gives an empty buffer.
        if (messageRcv == 0)
        {
            Diagnostics2.Logger.Verbose("Length: " + response.dataWithOffsetAndLength.overallLength);
            if (response.dataWithOffsetAndLength.overallLength < 0)
            {
                MarkResponseReceived(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_UNKNOWN, 0));
                return;
            }
            _receivedData = new byte[response.dataWithOffsetAndLength.overallLength];
        }

        var segment = response.dataWithOffsetAndLength.segment;
        long segmentOffset = segment.offset;
        long segmentLength = segment.length;
        // The checks use long so that offset plus length cannot overflow. For example, with a
        // 100-byte buffer, offset 90 and length 20 give 110, which is rejected. A length larger
        // than the bytes actually supplied is also rejected.
        if (_receivedData == null || segment.data == null
            || segmentOffset < 0 || segmentLength < 0
            || segmentOffset + segmentLength > _receivedData.Length
            || segmentLength > segment.data.Length)
        {
            MarkResponseReceived(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_UNKNOWN, 0));
            return;
        }

        int j = 0;
        // Copies from the start of the chunk's data into the buffer at the chunk's offset; offset
        // 40 with length 3 writes buffer[40..42] from data[0..2].
        for (int i = response.dataWithOffsetAndLength.segment.offset; i < response.dataWithOffsetAndLength.segment.offset + response.dataWithOffsetAndLength.segment.length; i++, j++)
        {
            _receivedData[i] = response.dataWithOffsetAndLength.segment.data[j];
        }

        // A repeated chunk offset does not count again, so it cannot finish the transfer early.
        if (segmentOffsets.Add(segmentOffset))
            messageRcv++;


        // The total comes from the current chunk. With numberOfMessages 3 and offsets 0, 512, 512,
        // 1024, the count runs 1, 2, 2, 3, so parsing happens on the fourth call.
        if (messageRcv >= response.numberOfMessages)
        {
            xmlText = System.Text.Encoding.UTF8.GetString(_receivedData, 0, _receivedData.Length);
            try
            {
                Document = new System.Xml.XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities referenced by
                // the text.
                Document.XmlResolver = null;
                Document.LoadXml(xmlText);
                MarkResponseReceived(GenericHandler.SuccessStatus);
            }
            catch (Exception e)
            {
                // A parse error is logged and turned into a status, so the caller sees an unknown
                // status instead of an exception.
                Diagnostics2.Logger.Verbose(e.ToString());
                Status4 = ProtocolEnums.GetXMLSubtreeFromConfigurationResponseStatus.GET_XML_SUBTREE_FROM_CONFIGURATION_RESPONSE_STATUS_INVALID_FROM_PATH;
                MarkResponseReceived(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_UNKNOWN, 0));
            }
            
        }
    }
}

public class SunriseTimeResponseHandler : GenericHandlerWithResponse
{
    private byte _value;

    public byte Version
    {
        get { return _value; }
        private set
        {
            _value = value;
        }
    }

    public SunriseTimeResponseHandler()
    {
        // Version reads 1 until a reply replaces it with the reply's sunriseHour.
        this.Version = 1;
    }

    internal override void HandleResponse(MessageHeader header, ByteResponse response)
    {
        ResponseReceived = true;
        // The stored byte is the reply's sunriseHour field, exposed under the Version name.
        Version = response.sunriseHour;

        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

public class DetailedResponseHandler : GenericHandlerWithResponse
{
    private DetailData _data;
    private DetailResponse _response;

    public DetailData Detail
    {
        get { return _data; }
        private set
        {
            _data = value;
        }
    }

    public DetailResponse Source
    {
        get { return _response; }
        private set
        {
            _response = value;
        }
    }

    public DetailedResponseHandler()
    {
        // Detail starts as an empty DetailData, so readers get a non-null value before any reply.
        this.Detail = new DetailData();
    }

    internal override void HandleResponse(MessageHeader header, DetailResponse response)
    {
        // Keeps the whole reply in Source alongside the extracted energyData.
        this._response = response;
        this.Detail = response.energyData;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

public class EthernetSettingsResponseHandler : GenericHandlerWithResponse
{
    private InfoData2 _settings;
    private SourceResponse _response;

    public InfoData2 Info
    {
        get { return _settings; }
        private set
        {
            _settings = value;
        }
    }

    public SourceResponse Source
    {
        get { return _response; }
        private set
        {
            _response = value;
        }
    }

    public EthernetSettingsResponseHandler()
    {
        // Info starts as an empty InfoData2 so it is non-null before a reply arrives.
        this.Info = new InfoData2();
    }

    internal override void HandleResponse(MessageHeader header, SourceResponse response)
    {
        this._response = response;
        this.Info = response.settings;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

public class NumberOfConfigurationElementsResponse : GenericHandlerWithResponse
{
    private ushort _value;
    private UShortResponse _response;

    public ushort Index
    {
        get { return _value; }
        private set
        {
            _value = value;
        }
    }

    public UShortResponse Source
    {
        get { return _response; }
        private set
        {
            _response = value;
        }
    }

    public NumberOfConfigurationElementsResponse()
    {
        this.Index = 0;
    }

    internal override void HandleResponse(MessageHeader header, UShortResponse response)
    {
        Source = response;
        // Index takes the reply's configurationElementCount, a count rather than a position.
        Index = response.configurationElementCount;

        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

public class ContainerResponseHandler : GenericHandlerWithResponse
{
    private ContainerData _container;
    private ContainerResponse _response;

    public ContainerData Container
    {
        get { return _container; }
        private set
        {
            _container = value;
        }
    }

    public ContainerResponse Source
    {
        get { return _response; }
        private set
        {
            _response = value;
        }
    }

    public ContainerResponseHandler()
    {
        // Container is non-null from construction; a reply replaces it with the reply's payload.
        Container = new ContainerData();
    }

    internal override void HandleResponse(MessageHeader header, ContainerResponse response)
    {
        Source = response;
        Container = response.payload;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

public class UIntResponseHandler : GenericHandlerWithResponse
{
    private uint _count;
    private RecordInfo _response;

    public uint Count
    {
        get { return _count; }
        private set
        {
            _count = value;
        }
    }

    public RecordInfo Source
    {
        get { return _response; }
        private set
        {
            _response = value;
        }
    }

    public UIntResponseHandler()
    {
        Count = 0;
    }

    internal override void HandleResponse(MessageHeader header, RecordInfo response)
    {
        Source = response;
        // Count takes the reply's chipID field; it stays 0 until a reply arrives.
        Count = response.chipID;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

public class IndexedResponseHandler : GenericHandlerWithResponse
{
    private ushort _position;
    private IndexedResponse _response;

    public ushort Position
    {
        get { return _position; }
        private set
        {
            _position = value;
        }
    }

    public IndexedResponse Source
    {
        get { return _response; }
        private set
        {
            _response = value;
        }
    }

    public IndexedResponseHandler()
    {
        Position = 0;
    }

    internal override void HandleResponse(MessageHeader header, IndexedResponse response)
    {
        Source = response;
        // Position takes the reply's index field; Source keeps the full reply.
        Position = response.index;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

/// <summary>
/// Accepts the chip ID from either of two reply shapes and stores it in Counter; whichever reply
/// arrives completes the request.
/// </summary>
public class ChipIDResponse : GenericHandlerWithResponse
{
    private uint _value;

    public uint Counter
    {
        get { return _value; }
        private set
        {
            _value = value;
        }
    }

    public ChipIDResponse()
    {
        this.Counter = 0;
    }

    internal override void HandleResponse(MessageHeader header, RecordInfo response)
    {
        Counter = response.chipID;

        MarkResponseReceived(GenericHandler.SuccessStatus);
    }

    internal override void HandleResponse(MessageHeader header, NestedUIntResponse notification)
    {
        // The nested reply carries the value one level deeper, in chipID.chipID.
        Counter = notification.chipID.chipID;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

public class RecordResponseHandler3 : GenericHandlerWithResponse
{
    private RecordData3 _record;
    private RecordResponse _response;

    public RecordData3 Record
    {
        get { return _record; }
        private set
        {
            _record = value;
        }
    }

    public RecordResponse Source
    {
        get { return _response; }
        private set
        {
            _response = value;
        }
    }

    public RecordResponseHandler3()
    {
        // Record is non-null from construction; a reply replaces it with the reply's payload.
        Record = new RecordData3();
    }

    internal override void HandleResponse(MessageHeader header, RecordResponse response)
    {
        Source = response;
        Record = response.payload;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}

public class FlagResponseHandler : GenericHandlerWithResponse
{
    private byte _flag;

    public byte Flag
    {
        get { return _flag; }
        private set
        {
            _flag = value;
        }
    }

    public FlagResponseHandler()
    {
        // Flag reads 1 until a reply overwrites it with the reply's flag byte.
        Flag = 1;
    }

    internal override void HandleResponse(MessageHeader header, FlagResponse response)
    {
        ResponseReceived = true;
        Flag = response.flag;
        MarkResponseReceived(GenericHandler.SuccessStatus);
    }
}


/// <summary>
/// No constructor sets Data, so it stays null until a reply arrives.
/// </summary>
public class DataResponseHandler4 : GenericHandlerWithResponse
{
    private DataBody _data;

    public DataBody Data
    {
        get { return _data; }
        private set
        {
            _data = value;
        }
    }

    internal override void HandleResponse(MessageHeader header, DataResponse2 response)
    {
        Data = response.data;
        // Completion goes through SignalComplete here rather than MarkResponseReceived, which the
        // other handlers use.
        SignalComplete(GenericHandler.SuccessStatus);
    }
}

