/*
 * Stores event rules on a device and sends zone address lists to it in batches. StoreRuleAsync and
 * StoreLampRuleAsync first store the rule's link through Link or LinkLampState, and only if that
 * reports success do they send the rule message itself. Each packet is sent with SendPacket and
 * then awaited on a status handler. The three zone address senders share one core that splits the
 * list into packets of up to fifteen entries and stops at the first failed packet; they differ
 * only in their acknowledgement and encryption flags.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Diagnostics2;

public partial class OblaniaClient : IDeviceController, IDisposable
{
	/// <summary>
	/// Sends blockNumbers in packets of at most fifteen and awaits each reply with a 6000 ms
	/// timeout. Example: 40 entries go as 15, 15, then a tail of 10 awaited on fullResponse, while
	/// 30 entries go as 15 and 15 and the second chunk's reply is returned.
	/// </summary>
	private async Task<StatusHandler3> SendZoneAddressesCoreAsync(DeviceInterface intf, ushort index, List<CommandHeader> blockNumbers, bool useAck, bool encrypted)
	{
		StatusHandler3 fullResponse = new StatusHandler3();
		int remaining = blockNumbers.Count;
		// An empty list sends nothing and returns a handler already completed with success.
		if (remaining == 0)
		{
			fullResponse.SignalComplete(new Oblania.Generated.OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Oblania_SUCCESS, 0));
		}
		while (remaining > 0)
		{
			// Exactly fifteen entries take the tail branch, because the test is strictly greater
			// than.
			if (remaining > 15)
			{
				StatusHandler3 chunkResponse = new StatusHandler3();
				CommandMessage chunkMessage = new CommandMessage();
				List<CommandHeader> chunkItems = blockNumbers.GetRange(0, 15);
				// The no-ack builder takes no encryption flag, so encrypted only affects
				// acknowledged sends.
				if (useAck)
				{
					chunkMessage = CommandFactory.BuildZoneAddressMessage(intf, index, chunkItems, Session, encrypted);
				}
				else
				{
					chunkMessage = CommandFactory.BuildZoneAddressMessageNoAck(intf, index, chunkItems, Session);
				}
				// Removing the sent entries from the caller's list moves the next chunk to index 0
				// for the following GetRange, and leaves the caller's list changed.
				foreach (CommandHeader item in chunkItems)
				{
					blockNumbers.Remove(item);
				}
				remaining -= 15;
				chunkResponse.SetCustomTimeout(6000);
				SendPacket(intf, chunkMessage, chunkResponse);
				await chunkResponse;
				// Any failed chunk ends the send at once, and when full chunks use up the whole
				// list this chunk's reply is the result.
				if (chunkResponse.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Oblania_SUCCESS || remaining == 0)
				{
					return chunkResponse;
				}
			}
			else
			{
				// Tail entries are sent but not removed from the list.
				List<CommandHeader> tailItems = blockNumbers.GetRange(0, remaining);
				CommandMessage tailMessage = new CommandMessage();
				if (useAck)
				{
					tailMessage = CommandFactory.BuildZoneAddressMessage(intf, index, tailItems, Session, encrypted);
				}
				else
				{
					tailMessage = CommandFactory.BuildZoneAddressMessageNoAck(intf, index, tailItems, Session);
				}
				remaining = 0;
				fullResponse.SetCustomTimeout(6000);
				SendPacket(intf, tailMessage, fullResponse);
				await fullResponse;
			}
		}
		return fullResponse;
	}

	private async Task<StatusHandler3> SendZoneAddressesAsync(DeviceInterface intf, ushort index, List<CommandHeader> blockNumbers)
	{
		StatusHandler3 result = await SendZoneAddressesCoreAsync(intf, index, blockNumbers, true, true);
		return result;
	}

	private async Task<StatusHandler3> SendZoneAddressesUnencryptedAsync(DeviceInterface intf, ushort index, List<CommandHeader> blockNumbers)
	{
		StatusHandler3 result = await SendZoneAddressesCoreAsync(intf, index, blockNumbers, true, false);
		return result;
	}

	private async Task<StatusHandler3> SendZoneAddressesNoAckAsync(DeviceInterface intf, ushort index, List<CommandHeader> blockNumbers)
	{
		StatusHandler3 result = await SendZoneAddressesCoreAsync(intf, index, blockNumbers, false, true);
		return result;
	}

	private async Task ForceMtorrSleepAsync()
	{
		// Waits ForceMtorrSleepMs milliseconds without sending anything.
		await Task.Delay(ForceMtorrSleepMs);
	}

	public async Task<StatusHandler3> StoreRuleAsync(DeviceInterface intf, ushort index, RuleHeader header, DateValue source, DateValue secondarySource, DeviceInterface secondaryTarget, CacheType condition, RuleSchedule schedule, RouteOptions trigger, RuleAction action)
	{
		HandleDateTimeMessage(header);
		ValidateDate(source);
		ValidateDate(secondarySource);
		CommandHeader ruleInterface = new CommandHeader();
		ruleInterface.Type = ProtocolEnums.InterfaceType.Output;
		ruleInterface.Number = index;
		// The link is stored on an output-type header numbered by the rule index before the rule
		// itself is sent.
		StatusHandler3 storageResponse = Link(intf, ruleInterface, secondaryTarget, condition, schedule, trigger, action);
		await storageResponse;
		// On failure the rule message is never sent, and a new handler carrying the failed status
		// is returned.
		if (storageResponse.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Oblania_SUCCESS)
		{
			Logger.Log("Event Rule Storage failed!", new object[0]);
			return new StatusHandler3(storageResponse.Status);
		}
		StatusHandler3 ruleResponse = new StatusHandler3();
		CommandMessage ruleMessage = CommandFactory.BuildRuleMessage(intf, index, header, source, secondarySource, Session);
		// The rule message may wait up to 10000 ms, longer than the 6000 ms allowed for each zone
		// packet.
		ruleResponse.SetCustomTimeout(10000);
		SendPacket(intf, ruleMessage, ruleResponse);
		await ruleResponse;
		return ruleResponse;
	}

	public async Task<StatusHandler3> StoreLampRuleAsync(DeviceInterface intf, ushort index, RuleHeader header, DateValue source, DateValue secondarySource, DeviceInterface secondaryTarget, DeviceEndpoint2 lampCondition, ProtocolEnums.SetLampStateOptions setLampState, uint stateBlockNumber, CommandPayload stateValue, DeviceEndpoint2 lampTarget)
	{
		HandleDateTimeMessage(header);
		ValidateDate(source);
		ValidateDate(secondarySource);
		CommandHeader ruleInterface = new CommandHeader();
		ruleInterface.Type = ProtocolEnums.InterfaceType.Output;
		ruleInterface.Number = index;
		// Follows the same order as StoreRuleAsync, but the link is stored through LinkLampState
		// with the lamp condition, state and target.
		StatusHandler3 storageResponse = LinkLampState(intf, ruleInterface, secondaryTarget, lampCondition, setLampState, stateBlockNumber, stateValue, lampTarget, false, 65535);
		await storageResponse;
		if (storageResponse.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Oblania_SUCCESS)
		{
			Logger.Log("Event Rule Storage failed!", new object[0]);
			return new StatusHandler3(storageResponse.Status);
		}
		StatusHandler3 ruleResponse = new StatusHandler3();
		CommandMessage ruleMessage = CommandFactory.BuildRuleMessage(intf, index, header, source, secondarySource, Session);
		ruleResponse.SetCustomTimeout(10000);
		SendPacket(intf, ruleMessage, ruleResponse);
		await ruleResponse;
		return ruleResponse;
	}
}
