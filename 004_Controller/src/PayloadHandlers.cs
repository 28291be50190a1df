using System.Text;
using System.Collections.Generic;
using Oblania.Controller.Response;
using Oblania.Utils;
using Oblania.Types;

public class PrimaryResultHandler : GenericHandlerWithResponse
{
	public PrimaryResult Result { get; private set; }
	internal override void HandleResponse(MessageHeader header, PrimaryResult response) {
		Result = response;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}

public class SecondaryResultHandler : GenericHandlerWithResponse
{
	public SecondaryResult SecondaryResult { get; private set; }
	internal override void HandleResponse(MessageHeader header, SecondaryResult response) {
		SecondaryResult = response;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}

public class ItemHandler : GenericHandlerWithResponse
{
	/// <summary>
	/// Stays null until a reply arrives, like the other handlers with no constructor.
	/// </summary>
	public ItemData Item { get; private set; }
	internal override void HandleResponse(MessageHeader header, ItemData response) {
		Item = response;
		// This handler completes through SignalComplete rather than MarkResponseReceived, as do
		// the other handlers that call it.
		SignalComplete(GenericHandler.SuccessStatus);
	}
}

public class OptionsHandler : GenericHandlerWithResponse
{
	public OptionsData Options { get; private set; } public OptionsHandler() { Options = new OptionsData(); }
	internal override void HandleResponse(MessageHeader header, OptionsData response) {
		Options = response;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}

public class LastResponseHandler : GenericHandlerWithResponse
{
	/// <summary>
	/// A public field, not a property, so callers can replace it; each reply overwrites the
	/// previous one.
	/// </summary>
	public RawData LatestData;
	internal override void HandleResponse(MessageHeader header, RawData response) {
		LatestData = response;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}

public class InfoHandler : GenericHandlerWithResponse
{
	public InfoData Info { get; private set; } public InfoHandler() { Info = new InfoData(); }
	internal override void HandleResponse(MessageHeader header, InfoData response) {
		Info = response;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}

public class NoticeHandler : GenericHandlerWithResponse
{
	public NoticeData Notice { get; private set; }
	internal override void HandleResponse(MessageHeader header, NoticeData response) {
		Notice = response;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}

public class TokenHandler : GenericHandlerWithResponse
{
	public TokenData Token { get; private set; }
	internal override void HandleResponse(MessageHeader header, TokenData response) {
		Token = response;
		SignalComplete(GenericHandler.SuccessStatus);
	}
}

public class SignatureHandler : GenericHandlerWithResponse
{
	public SignatureData Signature { get; private set; }
	internal override void HandleResponse(MessageHeader header, SignatureData response) {
		Signature = response;
		SignalComplete(GenericHandler.SuccessStatus);
	}
}

public class CredentialsHandler : GenericHandlerWithResponse
{
	public CredentialsData Credentials { get; private set; }
	internal override void HandleResponse(MessageHeader data, CredentialsData response) {
		Credentials = response;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}

public class ManifestHandler : GenericHandlerWithResponse
{
	public ManifestData Manifest { get; private set; } public ManifestHandler() { Manifest = new ManifestData(); }
	internal override void HandleResponse(MessageHeader header, ManifestData response) {
		Manifest = response;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}

public class AnnouncementHandler : GenericHandlerWithResponse
{
	public AnnouncementData Announcement { get; private set; }
	protected override void HandleResponse(MessageHeader header, AnnouncementData response) {
		Announcement = response;
		MarkResponseReceived(GenericHandler.SuccessStatus);
	}
}
