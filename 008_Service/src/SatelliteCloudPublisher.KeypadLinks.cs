/*
 * Pushes keypad button logic to a satellite hub through the hub's entry in publishContext and
 * passes each returned response to VerifyDeviceAsync. PublishKeypadLinksAsync sends batched
 * actions: one batch built from the keypads, then one batch per keypad holding its buttons plus a
 * keypad-wide entry, then a single save action. PublishButtonLogicAsync instead links each keypad
 * and sends every action on its own, following each user action with an activate action. The
 * nested classes hold captured keypad and master-group values and expose predicates that match
 * buttons and targets against them.
 */
using StatusCodes = EnumCodec;
using ActionDevice = InterfaceRecord;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Types;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

public partial class SatelliteCloudPublisher : ICloudManager
{
	private async Task PublishKeypadLinksAsync(SatelliteCloud hub, IEnumerable<Keypad> keypads)
	{
		// The keypads are materialised once because they are walked twice, first by the Select
		// below and then by the per-keypad loop.
		Keypad[] keypadArray = keypads.ToArray();
		ChannelAddress address = new ChannelAddress(DeviceExtensions.ToDeviceParams(hub));
		// This timer spans both batch phases, and its total is logged once every keypad is done.
		Stopwatch timer = Stopwatch.StartNew();
		// One tuple per keypad is built by CreateKeypadLogicEntry and sent in a single call before
		// any button logic.
		List<Tuple<ActionDevice, StatusCodes.TLogicAction, List<LogicEntry>>> actionList = keypadArray.Select(CreateKeypadLogicEntry).ToList();
		IEnumerable<SatelliteResponse> responses = publishContext[hub].SetLogicActions(address, actionList);
		// Responses are verified one after another, so a verification that throws stops the
		// remaining sends.
		foreach (SatelliteResponse response in responses)
		{
			await ResponseVerificationExtensions.VerifyDeviceAsync(response, hub);
		}
		foreach (Keypad keypad in keypadArray)
		{
			AppLog.Instance.Info("SetLogic on " + hub.Name + " for " + keypad.Name);
			List<Tuple<ActionDevice, StatusCodes.TLogicAction, List<LogicEntry>>> buttonActions = new List<Tuple<ActionDevice, StatusCodes.TLogicAction, List<LogicEntry>>>();
			foreach (KeypadButton button in keypad.Buttons)
			{
				// A button is addressed by the BTN interface type, its button number and its
				// keypad's logical address.
				ActionDevice buttonAddress = new ActionDevice(StatusCodes.InterfaceType.BTN, button.BtnNum, keypad.LogicalAddress);
				List<LogicEntry> entries = button.GetLogicEntryList();
				buttonActions.Add(new Tuple<ActionDevice, StatusCodes.TLogicAction, List<LogicEntry>>(buttonAddress, StatusCodes.TLogicAction.SET_USER, entries));
			}
			// An extra entry at button number ushort.MaxValue carries the keypad's child-keypad
			// logic and is appended last in the batch.
			buttonActions.Add(new Tuple<ActionDevice, StatusCodes.TLogicAction, List<LogicEntry>>(new ActionDevice(StatusCodes.InterfaceType.BTN, ushort.MaxValue, keypad.LogicalAddress), StatusCodes.TLogicAction.SET_USER, keypad.GetChildKeypadLogicEntries()));
			IEnumerable<SatelliteResponse> buttonResponses = publishContext[hub].SetLogicActions(address, buttonActions);
			foreach (SatelliteResponse buttonResponse in buttonResponses)
			{
				await ResponseVerificationExtensions.VerifyDeviceAsync(buttonResponse, hub);
			}
		}
		AppLog.Instance.Info("SetLogic on all kps took (ms):" + timer.ElapsedMilliseconds);
		AppLog.Instance.Info("Global save!");
		Stopwatch elapsedTimer = Stopwatch.StartNew();
		// The SET_SAVE action uses a default ActionDevice and an empty entry list, and it is sent
		// only after every per-keypad batch has been verified.
		SatelliteResponse saveResponse = await publishContext[hub].SetLogicAsync(address, new ActionDevice(), StatusCodes.TLogicAction.SET_SAVE, new List<LogicEntry>());
		await ResponseVerificationExtensions.VerifyDeviceAsync(saveResponse, hub);
		AppLog.Instance.Info("GlobalSave took (ms):" + elapsedTimer.ElapsedMilliseconds);
	}

	/// <summary>
	/// Each keypad is linked first, then each action is awaited and verified separately, and no
	/// save action is sent here.
	/// </summary>
	private async Task PublishButtonLogicAsync(SatelliteCloud hub, IEnumerable<Keypad> keypads)
	{
		foreach (Keypad keypad in keypads)
		{
			AppLog.Instance.Info("SetLogic on " + hub.Name + " for " + keypad.Name);
			await LinkKeypadAsync(hub, keypad);
			foreach (KeypadButton button in keypad.Buttons)
			{
				ActionDevice buttonAddress = new ActionDevice(StatusCodes.InterfaceType.BTN, button.BtnNum, keypad.LogicalAddress);
				List<LogicEntry> buttonLogicEntries = button.GetLogicEntryList();
				SatelliteResponse userResponse = await publishContext[hub].SetLogicAsync(new ChannelAddress(DeviceExtensions.ToDeviceParams(hub)), buttonAddress, StatusCodes.TLogicAction.SET_USER, buttonLogicEntries);
				await ResponseVerificationExtensions.VerifyDeviceAsync(userResponse, hub);
				// SET_ACTIVE with an empty entry list follows the SET_USER call for the same
				// button address.
				SatelliteResponse activeResponse = await publishContext[hub].SetLogicAsync(new ChannelAddress(DeviceExtensions.ToDeviceParams(hub)), buttonAddress, StatusCodes.TLogicAction.SET_ACTIVE, new List<LogicEntry>());
				await ResponseVerificationExtensions.VerifyDeviceAsync(activeResponse, hub);
			}
			// The same ushort.MaxValue address as in the batched path receives the child-keypad
			// entries, followed by SET_ACTIVE.
			ActionDevice keypadAddress = new ActionDevice(StatusCodes.InterfaceType.BTN, ushort.MaxValue, keypad.LogicalAddress);
			SatelliteResponse childResponse = await publishContext[hub].SetLogicAsync(new ChannelAddress(DeviceExtensions.ToDeviceParams(hub)), keypadAddress, StatusCodes.TLogicAction.SET_USER, keypad.GetChildKeypadLogicEntries());
			await ResponseVerificationExtensions.VerifyDeviceAsync(childResponse, hub);
			SatelliteResponse childActiveResponse = await publishContext[hub].SetLogicAsync(new ChannelAddress(DeviceExtensions.ToDeviceParams(hub)), keypadAddress, StatusCodes.TLogicAction.SET_ACTIVE, new List<LogicEntry>());
			await ResponseVerificationExtensions.VerifyDeviceAsync(childActiveResponse, hub);
		}
	}

	private async Task ApplyConfigAsync(DeviceGateway service, ControllerInfo request)
	{
		// The as-cast gives null when request is not a DeviceProxy, and that value is passed on
		// unchanged with no cancellation token.
		await service.ClearProxyButtonsAsync(request as DeviceProxy, default(CancellationToken));
	}

	private sealed class KeypadContext
	{
		public Keypad Keypad;

		public bool MatchesLogicalAddress(ControllerInfo controller)
		{
			// Matching compares logical addresses only.
			return controller.LogicalAddress == Keypad.LogicalAddress;
		}
	}

	private sealed class DeviceContext
	{
		public ControllerRecord MasterGroup;
	}

	private sealed class ForeignTriggerFilter
	{
		public DeviceContext GroupCapture;

		public KeypadContext KeypadCapture;

		public KeypadTrigger Trigger;

		public bool MatchesForeignTrigger(KeypadButton button)
		{
			// The conditions short-circuit in order, so Trigger is checked for null before
			// ContentType is read. A button matches when its keypad is provisioned, shares
			// GroupCapture's master-group address, has a TABLE_LOGIC trigger, and has a trigger id
			// different from Trigger's id.
			return ((Device)button.Keypad).IsProvisioned && button.Keypad.MasterGroup.LogicalAddress == GroupCapture.MasterGroup.LogicalAddress && button.Trigger != null && button.Trigger.ContentType == KeypadTrigger.TriggerContentType.TABLE_LOGIC && button.TriggerId != ((UpdatableItem)Trigger).Id;
		}
	}

	private sealed class ByteSignatureFilter
	{
		public ForeignTriggerFilter GroupCapture;

		public DeviceContext MasterGroupCapture;

		public KeypadContext KeypadCapture;

		public byte[] ExpectedFirstBytes;

		public byte[] ExpectedSecondBytes;

		/// <summary>
		/// The master address is taken from MasterGroupCapture.
		/// </summary>
		public bool MatchesByteSignature(KeypadTarget target)
		{
			// Only scene targets match. Both byte arrays must match element for element, in order.
			return target is SceneTarget && target.Master.LogicalAddress == MasterGroupCapture.MasterGroup.LogicalAddress && target.FirstBytes.SequenceEqual(ExpectedFirstBytes) && target.SecondBytes.SequenceEqual(ExpectedSecondBytes);
		}
	}

	private sealed class ShowContext
	{
		public ForeignTriggerFilter GroupCapture;

		public DeviceContext MasterGroupCapture;

		public KeypadContext KeypadCapture;

		public int ExpectedStatus;

		/// <summary>
		/// For example, with ExpectedStatus 5, a non-scene target whose LocalAddress is 5 and whose
		/// master has the captured address matches, while LocalAddress 6 does not.
		/// </summary>
		public bool IsUnboundMatch(KeypadTarget target)
		{
			// Only non-scene targets match; Master is checked for null before its address is
			// compared.
			return !(target is SceneTarget) && target.Master != null && target.Master.LogicalAddress == MasterGroupCapture.MasterGroup.LogicalAddress && target.LocalAddress == ExpectedStatus;
		}
	}
}
