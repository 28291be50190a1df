/*
 * Response handlers that each take one decoded protocol reply, keep it or some of its fields in
 * read-only properties, and then report success to the base class. Most finish by calling
 * MarkResponseReceived. EnabledStateHandler, RecordHandler5, CodeHandler3, FrameHandler and
 * PortHandler call SignalComplete instead, and the base class decides how the two differ. Some
 * handlers create an empty payload object in the constructor, so their property is never null; the
 * rest leave it null until a reply arrives. PartCollectingHandler is the one handler that gathers
 * several replies before it completes.
 */
using System.Text;
using System.Collections.Generic;

using Oblania.Controller.Response;
using Oblania.Utils;
using Oblania.Types;


public class ConfigHandler5 : GenericHandlerWithResponse
{
	/// <summary>
	/// The constructor puts in an empty ConfigData, so Config is readable before any reply and is
	/// then replaced whole by the received object.
	/// </summary>
	public ConfigData Config { get; private set; } public ConfigHandler5() { Config = new ConfigData(); }
	internal override void HandleResponse(MessageHeader header, ConfigData response) {
		Config = response;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}

public class StatusHandler4 : GenericHandlerWithResponse
{
	public StatusData Status2 { get; private set; } public StatusHandler4() { Status2 = new StatusData(); }
	internal override void HandleResponse(MessageHeader header, StatusData response) {
		Status2 = response;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}

public class DetailsHandler2 : GenericHandlerWithResponse
{
	public DetailsData Details { get; private set; } public DetailsHandler2() { Details = new DetailsData(); }
	/// <summary>
	/// Only the nested Details is kept; the rest of the ResponseBody2 envelope is thrown away.
	/// </summary>
	internal override void HandleResponse(MessageHeader header, ResponseBody2 response) {
		Details = response.Details;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}


public class DescriptorHandler5 : GenericHandlerWithResponse
{
	/// <summary>
	/// There is no constructor here, so Descriptor stays null until HandleResponse runs.
	/// </summary>
	public DescriptorData Descriptor { get; private set; }
	internal override void HandleResponse(MessageHeader header, DescriptorData response) {
		Descriptor = response;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}


public class ProfileHandler5 : GenericHandlerWithResponse
{
	public ProfileData Profile { get; private set; } public ProfileHandler5() { Profile = new ProfileData(); }
	internal override void HandleResponse(MessageHeader header, ProfileData response) {
		Profile = response;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}

public class CategoryHandler : GenericHandlerWithResponse
{
	public ProtocolEnums.CategoryKind Category { get; private set; }
	public ProtocolEnums.FlagKind Kind { get; private set; }
	public FlagsPayload Flags { get; private set; } public CategoryHandler() { Flags = new FlagsPayload(); }
	internal override void HandleResponse(MessageHeader header, FlagsPayload response) {
		Flags = response;
		// One packed value holds two enums: the low five bits give the category and the higher
		// bits give the kind. For example, Value 0x47 gives 0x47 & 0x1f = 7 for Category and 0x47
		// >> 5 = 2 for Kind.
		Category = (ProtocolEnums.CategoryKind)(response.Value & 0x1f);
		Kind = (ProtocolEnums.FlagKind)(response.Value >> 5);
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}

public class EnabledStateHandler : GenericHandlerWithResponse
{
	public BodyData Body { get; private set; }
	public bool IsEnabled { get; private set; }
	internal override void HandleResponse(MessageHeader header, BodyData response) {
		Body = response;
		// Only the first byte of the first item of the first entry is read, and only exactly 0x01
		// means enabled; 0x00, 0x02 or any other byte gives false. If Entries, Items or Data is
		// empty, the indexing throws before completion is signalled.
		IsEnabled = response.Entries[0].Items[0].Data[0] == 0x01;
		SignalComplete(GenericHandler.SuccessStatus);
	}
}


public class SummaryHandler : GenericHandlerWithResponse
{
	public SummaryData Summary { get; private set; }
	public RequestData Request { get; private set; }
	/// <summary>
	/// The whole request is kept in Request, and its Summary is also exposed on its own property.
	/// </summary>
	internal override void HandleResponse(MessageHeader header, RequestData response) {
		Request = response;
		Summary = response.Summary;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}

public class RecordHandler5 : GenericHandlerWithResponse
{
	public RecordData Record { get; private set; }
	public uint Version { get; private set; }
	public bool IsValid { get; private set; }
	internal override void HandleResponse(MessageHeader header, RecordData response) {
		Record = response;
		SignalComplete(GenericHandler.SuccessStatus);
	}
}

public class CodeHandler3 : GenericHandlerWithResponse
{
	public byte Code { get; private set; }
	internal override void HandleResponse(MessageHeader header, CodeData response) {
		Code = response.Code;
		SignalComplete(GenericHandler.SuccessStatus);
	}
}

public class PreferencesHandler : GenericHandlerWithResponse
{
	public PreferencesData Preferences { get; private set; } public PreferencesHandler() { Preferences = new PreferencesData(); }
	internal override void HandleResponse(MessageHeader header, PreferencesEnvelope response) {
		Preferences = response.Preferences;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}

public class FilterModeHandler2 : GenericHandlerWithResponse
{
	public ProtocolEnums.TShowFilterMode FilterMode { get; private set; }
	internal override void HandleResponse(MessageHeader header, FilterEnvelope response) {
		FilterMode = response.FilterMode;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}

public class TextPayloadHandler : GenericHandlerWithResponse 
{ 
	public bool HasData { get; set; } 
	public string Text { get; set; } 
	public ushort ShortCode { get; set; } 
	public uint Offset { get; set; } 
	public uint Length { get; set; }

	internal override void HandleResponse(MessageHeader data, TextPayload response)
	{
		// Any nonzero byte counts as true, not just 1.
		HasData = response.HasData != 0;
		// Only the first TextLength bytes of TextBytes are decoded as UTF-8, so padding after them
		// in the buffer is ignored. If TextLength is larger than the buffer, or too large to fit
		// in an int, GetString throws before MarkResponseReceived.
		Text = Encoding.UTF8.GetString(response.TextBytes, 0, (int)response.TextLength);
		ShortCode = response.ShortCode; 
		Offset = response.Offset;
		Length = response.Length;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}


public class PartCollectingHandler : Oblania.Controller.Response.GenericMultiPartResponseHandler
{
	/// <summary>
	/// Counts the parts added over every HandleResponse call on this instance; this count, not
	/// Parts.Count, is compared with the total.
	/// </summary>
	int receivedCount = 0;
	public List<PartData> Parts = new List<PartData>();

	public PartCollectingHandler(): base()
	{
		receivedCount = 0;
	}

	internal override void HandleResponse(MessageHeader header, PartResponse response)
	{
		// A TotalParts of zero means the result is empty: the handler completes at once and adds
		// nothing, so Parts stays empty.
		if(response.TotalParts == 0)
		{
			MarkResponseReceived(GenericHandler.SuccessStatus);
			return;
		}
		// Parts are stored in the order they arrive, and their contents are not checked for
		// duplicates.
		Parts.Add(response.Part);
		receivedCount++;
		// The total comes from the reply being handled now, and >= completes on the reply that
		// reaches it. With TotalParts 3, the third call makes receivedCount 3 and fires
		// completion; with a total of 1, the first part completes it.
		if(receivedCount >= response.TotalParts){
			MarkResponseReceived(GenericHandler.SuccessStatus);
		}
	}
}


public class EnvelopeHandler : GenericHandlerWithResponse
{
	public uint Id { get; private set; }
	public EnvelopeData Envelope { get; private set; }
	internal override void HandleResponse(MessageHeader header, EnvelopeData response) {
		// The whole envelope is kept, and its Id is also copied out so callers can read it
		// directly.
		Envelope = response;
		Id = response.Id;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}

public class FrameHandler : GenericHandlerWithResponse
{
	public FrameData Frame { get; private set; }
	public RangeData Range { get; private set; }
	public uint Checksum { get; private set; }
	internal override void HandleResponse(MessageHeader header, FrameData response) {
		// Range and Checksum are taken from the same frame, so they always match the Frame stored
		// beside them.
		Frame = response;
		Range = response.Range;
		Checksum = response.Checksum;
		SignalComplete(GenericHandler.SuccessStatus);
	}
}


public class SessionHandler2 : GenericHandlerWithResponse
{
	/// <summary>
	/// As in the other handlers with a constructor, Session starts as an empty object rather than
	/// null.
	/// </summary>
	public SessionData Session { get; private set; } public SessionHandler2() { Session = new SessionData(); }
	internal override void HandleResponse(MessageHeader header, SessionData response) {
		Session = response;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}

public class PortHandler : GenericHandlerWithResponse
{
	public ushort Port { get; private set; }
	internal override void HandleResponse(MessageHeader header, PortData response) {
		// The explicit cast keeps only the low 16 bits, so if Port's type is wider, a value such
		// as 65536 would become 0.
		Port = (ushort)response.Port;
		SignalComplete(GenericHandler.SuccessStatus);
	}
}

public class AccountHandler : GenericHandlerWithResponse
{
	public AccountData Account { get; private set; }
	internal override void HandleResponse(MessageHeader header, AccountEnvelope response) {
		// Only the Account inside the envelope is kept; it stays null if no reply has been
		// handled.
		Account = response.Account;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}


public class AddressHandler2 : GenericHandlerWithResponse
{
	public AddressData Address { get; private set; }
	internal override void HandleResponse(MessageHeader header, AddressEnvelope response) {
		Address = response.Address;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}


public class PayloadHandler7 : GenericHandlerWithResponse
{
	public byte[] Payload { get; private set; }
	public WrapperData Wrapper { get; private set; }
	internal override void HandleResponse(MessageHeader header, WrapperData response) {
		Wrapper = response;
		// The byte array is taken from the wrapper as it is, so Payload and Wrapper.Payload refer
		// to the same array.
		Payload = response.Payload;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}


