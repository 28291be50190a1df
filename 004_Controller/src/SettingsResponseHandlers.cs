using Diagnostics2;
using Oblania.Controller.Response;
using Oblania.Generated;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;

public class SettingsResponseHandler2 : GenericHandlerWithResponse
{
	public SettingsResponseHandler2()
	{
		Settings = new TristimulusData();
	}

	internal override void HandleResponse(MessageHeader header, TristimulusData response)
	{
		Settings = response;
		MarkResponseReceived(SuccessStatus);
	}

	public TristimulusData Settings { get; private set; }
}

public class NeighborTableEntryResponseHandler : GenericHandlerWithResponse
{
	public NeighborTableEntryResponseHandler()
	{
		Payload = new DiagnosticReadNeighborTableEntryResponsePayload();
	}

	internal override void HandleResponse(MessageHeader header, DiagnosticReadNeighborTableEntryResponsePayload response)
	{
		Payload = response;

		MarkResponseReceived(SuccessStatus);
	}

	public DiagnosticReadNeighborTableEntryResponsePayload Payload;
}
