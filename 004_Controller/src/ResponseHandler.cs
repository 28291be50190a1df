/*
 * Receives device replies, sends each reply's payload to the HandleResponse overload for its
 * runtime type, and tracks how a request's final status is reported. The entry overload first
 * copies connection quality and destination from Reply, then dispatches ReplyPacket.Payload
 * through dynamic binding. The many empty virtual overloads are hooks that subclasses fill in.
 * ApplyStatus, UpdateStatus, OnTimeout and SetReady each end a request through Complete2. The
 * first three share flags guarded by syncRoot: a failed applied status completes at once,
 * otherwise whichever of an applied status and a pending update comes second triggers completion,
 * and a timeout turns both into no-ops.
 */
using System;
using System.Dynamic;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Oblania.Generated;

public partial class ResponseHandler : DeviceReplyHandler
{
	/// <summary>
	/// Public, mutable flag. UpdateStatus sets it, OnTimeout clears it, and ApplyStatus reads it to
	/// decide whether to complete with the stored update.
	/// </summary>
	public bool IsStatusPending = false;
	/// <summary>
	/// Set only by OnTimeout and never set back to false in this class; once true, ApplyStatus and
	/// UpdateStatus return without touching Status.
	/// </summary>
	private bool isTimedOut = false;
	/// <summary>
	/// Set by ApplyStatus so that a later UpdateStatus knows the final status already arrived and
	/// completes at once.
	/// </summary>
	private bool isStatusApplied = false;
	/// <summary>
	/// Lock object shared by ApplyStatus, UpdateStatus and OnTimeout, so the flag checks and the
	/// Complete2 calls in those three do not interleave.
	/// </summary>
	private object syncRoot = new object();

	/// <summary>
	/// Refreshed from Reply at the start of each dispatched message; null when Reply is null.
	/// </summary>
	public Destination ServiceInfo { get; private set; }
	public FrameHeader ServiceContext { get; private set; }

	/// <summary>
	/// Entry point for a received message. It records the header parts, then picks the payload of
	/// the reply's command (010's OpcodePacket, typed by opcode). The dynamic cast makes overload
	/// resolution happen at run time, so the overload whose parameter matches the payload's runtime
	/// type is chosen. A payload with no matching overload throws at run time; the exception is
	/// logged here and not rethrown.
	/// </summary>
	public override void HandleResponse(ResponseHeader response)
	{
		// Both properties are set before the try block, so an overload can read them during
		// dispatch and they are updated even when binding fails.
		ServiceContext = Reply != null ? Reply.connQuality : null;
		ServiceInfo = Reply != null ? Reply.Request : null;
		try
		{
			// A reply whose bytes are no opcode packet, or whose opcode has no body, carries no
			// payload to dispatch.
			if (ReplyPacket != null && ReplyPacket.Payload != null)
			{
				// The null check matters because a null dynamic argument has no runtime type and
				// cannot pick one overload among the many reference-type ones.
				HandleResponse(response, (dynamic)ReplyPacket.Payload);
			}
		}
		catch (Exception ex)
		{
			// The try covers the whole overload call, so exceptions thrown inside an override end
			// up here as well and are logged, not passed to the caller.
			Diagnostics2.Logger.Write("Caught error in response handler: ");
            // Logs the reply's opcode in hex, so an unhandled payload can be identified.
            Diagnostics2.Logger.Write("Response Was: " + response.Opcode.ToString("X"));
		    Diagnostics2.Logger.Write("  Message: " + ex.Message);
			Diagnostics2.Logger.Write("  StackTrace: " + ex.StackTrace);
		}
	}

	/// <summary>
	/// Dispatches a CommandTag payload with an empty ResponseHeader. This overload has no
	/// try/catch, so a binding failure or an exception from an override reaches the caller.
	/// </summary>
	public void HandleResponse(CommandTag response)
	{
		HandleResponse(new ResponseHeader(), (dynamic)response);
	}

	/// <summary>
	/// Applies the final status of a request under the lock. After a timeout it does nothing. On
	/// failure it completes at once, with the pending update if there is one, else the incoming one. If
	/// an update is already pending, it completes with that stored update. Otherwise it stores the
	/// incoming status for a later UpdateStatus to report.
	/// </summary>
	public override void ApplyStatus(Oblania.Generated.OblaniaStatus status)
	{
		// The timeout check and the reads and writes of IsStatusPending, Status and
		// isStatusApplied all happen under syncRoot, so OnTimeout cannot run between them.
		lock (syncRoot)
		{
			if (isTimedOut)
			{
				return;
			}

			// Set before the branches, so any UpdateStatus that runs after this call completes
			// immediately instead of waiting.
			isStatusApplied = true;
			if (status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.NO_ERROR)
			{
				IsSucceeded = true;
			}
			else
			{
				IsSucceeded = false;
				if (!IsStatusPending)
				{
					// With an update already pending, the failure completes with that stored
					// update rather than with the incoming status.
					Status = status;
				}
				Complete2(Status);
			}

			// Worked case: UpdateStatus stores S1 and sets IsStatusPending, then
			// ApplyStatus(NO_ERROR) arrives; IsSucceeded becomes true and the request completes
			// with S1. Without a pending update the incoming status is stored and completion waits
			// for UpdateStatus.
			if (IsStatusPending)
			{
				Complete2(Status);
			}
			else
			{
				Status = status;
			}
		}
	}

	public void UpdateStatus(Oblania.Generated.OblaniaStatus status)
	{
		// The same lock as ApplyStatus orders the two calls. Whichever one runs second sees the
		// flag set by the first and completes.
		lock (syncRoot)
		{
			if (isTimedOut)
			{
				return;
			}

			IsStatusPending = true;
			// An Expired request state also completes at once, even if ApplyStatus has not run.
			if (isStatusApplied || State == DeviceReplyHandler.RequestState.Expired)
			{
				Status = status;
				Complete2(Status);
			}
			else
			{
				Status = status;
			}
		}
	}

	public void MarkStatusFailed()
	{
		// Overwrites only the code on the current Status and completes with it. It neither takes
		// syncRoot nor checks isTimedOut, so it completes even after a timeout.
		Status.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.AUTHENTICATION_FAILED;
		Complete2(Status);
	}

	protected override void OnTimeout()
	{
		lock (syncRoot)
		{
			// Setting isTimedOut first makes any later ApplyStatus or UpdateStatus return at once;
			// clearing IsStatusPending drops any stored update.
			isTimedOut = true;
			IsStatusPending = false;
			// A new status object carrying NO_DATA replaces Status, so the request completes with
			// NO_DATA whatever status or update was stored earlier.
			var noData = new Oblania.Generated.OblaniaStatus();
			noData.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.NO_DATA;
			Status = noData;
			Complete2(Status);
		}
	}
	public override void SetReady(bool ready)
	{
		// Only a false value ends the request, completing with a new COULD_NOT_CONNECT status.
		// This path takes no lock and ignores the timeout and pending flags.
		IsReady2 = ready;
		if (!ready)
		{
			Oblania.Generated.OblaniaStatus notConnected = new Oblania.Generated.OblaniaStatus();
			notConnected.oblaniaStatus = ProtocolEnums.OblaniaStatusCode.COULD_NOT_CONNECT;
			Complete2(notConnected);
		}
	}

	/// <summary>
	/// These empty overloads give each remaining payload type a target for the dynamic dispatch.
	/// Each one does nothing unless a subclass overrides it. Removing one makes payloads of that
	/// type fail binding, which the entry overload logs in its catch.
	/// </summary>
	internal virtual void HandleResponse(ResponseHeader data, ImageChunkResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, StatusListMessage response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcca response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcxj response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcen response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, BitmapPage response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, SignedByteResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, AmplifierStatusData response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, InfoReply response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkciv response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcja response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, StringResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, DefaultFieldPayload response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcvi response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcvj response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcvm response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, DeviceResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, WrappedDeviceResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, NotifyResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcvr response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcvu response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, AddressResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, PassThroughStatusReply response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcvz response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, AddressIndexPayload response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcwb response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, ByteResponse2 response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcwi response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcwc response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcwj response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcwk response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcwm response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, ImageStatusReply response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcwo response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, TransferPageStatusReply response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcwq response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcwr response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, TransferPageEndReply response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcwt response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, TransferStatusReply response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcwv response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, FlagAndOffsetReply response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, CalibrationResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, FlagsData response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, ReadyReply response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcxe response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, OtpCheckReply response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, SequenceResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, PeripheralStateResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, ActiveFlagData response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkcwe response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, ShortResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, ProvisioningStateResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, EuiAddressResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, InterfaceResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, ItemResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, FragmentResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, TextResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, Oblania.Generated.OblaniaStatusResponsePayload response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, Oblania.Generated.DiagnosticReadNeighborTableEntryResponsePayload response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkbuz response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, TargetSizeReply response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcxk response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcxl response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcce response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcxz response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, AddressPayload response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, ResponsePayload response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, ReadingPayload response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, DescriptorResponse2 response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, DetailsPayload response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, PropagatorAck response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, mnpsnfkccn response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, mnpsnfkcwy resp)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, PayloadReply response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, SequenceNumberData response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, DataBlockResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, FlagResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, FlagReply response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, CountReply response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, BlockResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, ItemReply response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, DetailReply response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, IndexReply response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, PageResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, StatusReply response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, RawPayloadResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, TargetResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, DetailResponse2 response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, ShortResponse2 response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, EntryListResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, MeasurementData response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, TimingData response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, VersionData response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, DescriptorData3 response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, IdListResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, ParameterSetData response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, ReadyFlagData response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, CountData response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, FirmwareStatusData response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, ScheduleData response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, StatusData2 response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, mnpsnfkczj response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, ShortIdResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, ValueResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, FaceplateState response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, ByteResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, CodeResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, EntryData response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, mnpsnfkchu response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, ContextData response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader header, ConfigData response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, FamilyResponse response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkckn response)
	{
	}

	internal virtual void HandleResponse(ResponseHeader data, mnpsnfkczn response)
	{
	}
}
