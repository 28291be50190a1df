/*
 * Response handlers each take one typed protocol response, keep it in a public member, and
 * complete the request through MarkResponseReceived. The multi-part handler copies chunks of a
 * compressed XML response into one buffer by offset, then skips two leading bytes, inflates the
 * rest and parses it into an XmlDocument once enough distinct offsets have arrived. The
 * subscription handler maps publish, edit and transaction outcomes to success or a PublishFailed
 * status.
 */
using Diagnostics2;
using Oblania.Controller.Response;
using Oblania.Generated;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;

#region response handler for multi-part, compressed XML response
public class MultiPartXmlResponseHandler : GenericMultiPartResponseHandler
{
	private readonly HashSet<int> _partOffsets = new HashSet<int>();

	public MultiPartXmlResponseHandler()
	{
		_partsReceivedCount = 0;
	}

	internal override void HandleResponse(MessageHeader header, MultiPartResponse response)
	{
		// if we have received no message parts, then we should allocate sufficient memory for the entire compressed response
		if (_partsReceivedCount == 0)
		{
			Logger.DebugLogMessage("Length: " + response.Length);
			// A total under two bytes leaves nothing after the two skipped before inflation, so
			// the part is dropped, the count stays zero and the next part tries again to start the
			// buffer.
			if (response.Length < 2)
			{
				Logger.DebugLogMessage("Ignoring response part with invalid length: " + response.Length);
				return;
			}
			// Allocated only while no part is counted, sized from that part's total Length; later
			// parts are checked against this buffer, not their own Length.
			_objectModelCompressed = new byte[response.Length];
		}

		// The long cast keeps Offset plus ChunkLength from wrapping; for a 100-byte buffer, offset
		// 90 with chunk 20 gives 110 and the part is ignored.
		if (response.Offset < 0 || response.ChunkLength < 0 ||
			response.ChunkLength > response.Buffer.Length ||
			(long)response.Offset + response.ChunkLength > _objectModelCompressed.Length)
		{
			Logger.DebugLogMessage("Ignoring response part outside response bounds, offset: " + response.Offset + ", chunk length: " + response.ChunkLength);
			return;
		}

		// Read index into the part's buffer, so its first ChunkLength bytes land at Offset onward.
		int runningTotal = 0;
		for(int i = response.Offset; i < response.Offset + response.ChunkLength; ++i)
		{
			_objectModelCompressed[i] = response.Buffer[runningTotal++];
		}
		// A repeated part offset does not count again, so it cannot finish the response early.
		if (_partOffsets.Add(response.Offset))
			_partsReceivedCount++;

		// we have received all the message parts
		if (_partsReceivedCount >= response.NumberOfChunks)
		{
			// Completion counts distinct offsets against the latest part's NumberOfChunks; bytes
			// of any chunk not yet copied stay zero in the buffer.
			using (MemoryStream inputStream = new MemoryStream(_objectModelCompressed, 2, _objectModelCompressed.Length - 2))
			{
				using (DeflateStream decompressionStream = new DeflateStream(inputStream, CompressionMode.Decompress))
				{
					using (StreamReader outputStream = new StreamReader(decompressionStream))
					{
						XmlText = outputStream.ReadToEnd();

						XmlDocument doc = new XmlDocument();
						// With no resolver, entities and DTDs referenced by the XML are not
						// fetched during loading.
						doc.XmlResolver = null;
						doc.LoadXml(XmlText);
						Document = doc;

						// If inflation or parsing throws, this call is not reached and the handler
						// stays incomplete.
						MarkResponseReceived(SuccessStatus);
					}
				}
			}
		}
	}

	private byte[] _objectModelCompressed;
	private int _partsReceivedCount;

	public XmlDocument Document;
	public string XmlText;
}
#endregion

#region response handler for a single response value
public class PayloadResponseHandler2 : GenericHandlerWithResponse
{

	internal override void HandleResponse(MessageHeader header, ResponseValue response)
	{
		Values = response;

		MarkResponseReceived(SuccessStatus);
	}

	// getters / setters
	public ResponseValue Values { get; private set; }

}
#endregion

#region response handler for address or combined response
public class StateResponseHandler2 : GenericHandlerWithResponse
{
	public StateResponseHandler2()
	{
		Data = new ConfigData2();
		// 0xFFFF stands until a combined response supplies RefId; an address response replaces
		// Data only.
		Identifier = 0xFFFF;
		IsEnabled = false;
	}

	internal override void HandleResponse(MessageHeader header, AddressResponse2 response)
	{
		Data = response.DevEdRespPl;

		MarkResponseReceived(SuccessStatus);
	}

	internal override void HandleResponse(MessageHeader header, CombinedResponse response)
	{
		Data = response.ReadbackPl.Values;
		Identifier = response.ReadbackPl.RefId;

		MarkResponseReceived(SuccessStatus);
	}

	public ConfigData2 Data { get; private set; }
	public ushort Identifier { get; private set; }
	public bool IsEnabled { get; private set; }

}
#endregion

#region response handler for result payload
public class ValueResponseHandler2 : GenericHandlerWithResponse
{
	public ValueResponseHandler2()
	{
		// Stays null until a result arrives, unlike the handlers here that start with an empty
		// payload.
		Result = null;
	}

	internal override void HandleResponse(MessageHeader header, ResultPayload response)
	{
		Result = response;

		MarkResponseReceived(SuccessStatus);
	}

	// getters
	public ResultPayload Result { get; private set; }
}
#endregion

#region response handler for object payload
public class ResultResponseHandler4 : GenericHandlerWithResponse
{

	internal override void HandleResponse(MessageHeader header, ObjectPayload response)
	{
		Value = response;

		MarkResponseReceived(SuccessStatus);
	}

	// getters / setters
	public ObjectPayload Value { get; private set; }
}
#endregion

#region response handler for tristimulus data
#endregion

#region response handler for detail payload
public class DetailsResponseHandler : GenericHandlerWithResponse
{
	public DetailsResponseHandler()
	{
		Details = new DetailPayload();
	}

	internal override void HandleResponse(MessageHeader header, DetailPayload response)
	{
		Details = response;

		MarkResponseReceived(SuccessStatus);
	}

	public DetailPayload Details { get; private set; }
}
#endregion

#region response handler for any message pub/sub operation
public class SubscriptionResponseHandler : GenericHandlerWithResponse
{
	/// <summary>
	/// any decides whether an OK edit response ends the request; when true the handler returns
	/// without marking and keeps waiting.
	/// </summary>
	public SubscriptionResponseHandler(bool any = true)
	{
		Status5 = new PropagationResponse();
		Entries = new List<PropagationEntry>();
		_any = any;
	}

	/// <summary>
	/// Entries is only appended to, here and in AppendEntry; no handler in this class reads or
	/// clears it.
	/// </summary>
	public void AddEntry(PropagationEntry att)
	{
		Entries.Add(att);
	}

	internal override void HandleResponse(MessageHeader header, PropagationResponse response)
	{
		// Kept for every opcode, including responses that end in failure.
		Status5 = response;

		// Either publish opcode completes as success without its status being checked.
		if (response.Opcode == ProtocolEnums.PublishingPropagatorResponseOpcode.PubResp ||
            response.Opcode == ProtocolEnums.PublishingPropagatorResponseOpcode.PubRespWithFileSelectionReq)
		{
			MarkResponseReceived(SuccessStatus);
		}
		else if (response.Opcode == ProtocolEnums.PublishingPropagatorResponseOpcode.EditResp)
		{
			if (response.Status != ProtocolEnums.PublishingPropagatorStatus.OK)
			{
				// The edit status becomes the detail code of PublishFailed.
				MarkResponseReceived(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.PublishFailed, (ushort)response.Status));
				return;
			}

			if (!_any)
			{
				MarkResponseReceived(SuccessStatus);
				return;
			}
		}
		else
		{
			// Any other opcode fails with detail code zero.
			MarkResponseReceived(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.PublishFailed, 0));
		}
	}

	internal void AppendEntry(PropagationEntry childEntry)
	{
		Entries.Add(childEntry);
	}

	internal override void HandleResponse(MessageHeader header, TxResponse response)
	{
		// Only an operation status of 1 is success; every other value fails with detail zero.
		if (response.OperationStatus == 1)
		{
			MarkResponseReceived(SuccessStatus);
		}
		else
		{
			MarkResponseReceived(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.PublishFailed, 0));
		}
	}

	// getters / setters
	public PropagationResponse Status5 { get; private set; }
	public List<PropagationEntry> Entries { get; private set; }

	// member variables
	private bool _any;

}
#endregion

#region response handler for config payload
public class InfoResponseHandler : GenericHandlerWithResponse
{
	public InfoResponseHandler()
	{
		Info = new ConfigPayload2();
	}

	internal override void HandleResponse(MessageHeader header, ConfigPayload2 response)
	{
		Info = response;
		MarkResponseReceived(SuccessStatus);
	}

	public ConfigPayload2 Info { get; private set; }
}
#endregion

#region response handler for data payload
public class RecordResponseHandler2 : GenericHandlerWithResponse
{
	public RecordResponseHandler2()
	{
		Record = new DataPayload2();
	}

	internal override void HandleResponse(MessageHeader header, DataPayload2 response)
	{
		Record = response;

		MarkResponseReceived(SuccessStatus);
	}

	public DataPayload2 Record;
}
#endregion

#region response handler for diagnostics read neighbor table entry
#endregion

#region response handler for record payload
public class ReadResponseHandler : GenericHandlerWithResponse
{
	public ReadResponseHandler()
	{
		Entry = new RecordPayload();
	}

	internal override void HandleResponse(MessageHeader header, RecordPayload response)
	{
		Entry = response;

		MarkResponseReceived(SuccessStatus);
	}

	public RecordPayload Entry;
}
#endregion
