/*
 * Stores button event rules on a device, reads rule lists back in parts, and sends rule
 * identifiers and rule content to a device. Each Store method first links the button interface to
 * its target. It sends the rule command only once that link reports Success; otherwise it returns
 * a new handler carrying the link's status. Every request goes out through SendPacket with a
 * status handler that is then awaited, and that handler's oblaniaStatus decides whether the next
 * step runs. ReadRules can be called again with its earlier result so that only the parts still
 * missing are requested.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Generated;

public partial class OblaniaClient : IDeviceController, IDisposable
{
    /// <summary>
    /// Links a button to a target with a delay, then stores the event rule for that button.
    /// </summary>
    public async Task<StatusHandler3> StoreDelayedRule(ClientDevice device, ushort buttonNumber, RuleHeader header,
        DateValue startDate, DateValue endDate, ClientDevice target, uint delay, CacheType cacheType,
        RuleSchedule schedule, RouteOptions routeOptions, RuleAction action)
    {
        // The header and both dates go through these calls before any packet is sent, so whatever
        // they do happens ahead of the link.
        HandleDateTimeMessage(header);
        ValidateDate(startDate);
        ValidateDate(endDate);

        // The link starts from the device's button interface, indexed by the button number, and
        // the same number later identifies the stored rule.
        CommandHeader buttonInterface = new CommandHeader();
        buttonInterface.Type = ProtocolEnums.InterfaceType.Button;
        buttonInterface.Index = buttonNumber;

        StatusHandler3 linkResult = LinkWithDelay(device, buttonInterface, target, delay, cacheType, schedule, routeOptions, action);
        await linkResult;
        // The rule is stored only after the link succeeded; on failure the link status is copied
        // into a new handler for the caller, and no rule command is sent.
        if (linkResult.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
        {
            Diagnostics2.Logger.Error("Event Rule Storage failed!", new object[0]);
            return new StatusHandler3(linkResult.Status);
        }

        StatusHandler3 ruleResult = new StatusHandler3();
        CommandMessage rule = CommandFactory.CreateRuleCommand(device, buttonNumber, header, startDate, endDate, Session);
        // The rule command gets its own custom timeout before sending, and the handler waits that
        // long for the reply.
        ruleResult.SetCustomTimeout(10000);
        SendPacket(device, rule, ruleResult);
        await ruleResult;
        return ruleResult;
    }

    /// <summary>
    /// Links a button to a lamp output, then stores the event rule for that button.
    /// </summary>
    public async Task<StatusHandler3> StoreOutputRule(ClientDevice device, ushort buttonNumber, RuleHeader header,
        DateValue startDate, DateValue endDate, ClientDevice target, ushort zone, ChunkLayout layout,
        ushort level, CommandPayload payload)
    {
        HandleDateTimeMessage(header);
        ValidateDate(startDate);
        ValidateDate(endDate);

        CommandHeader buttonInterface = new CommandHeader();
        buttonInterface.Type = ProtocolEnums.InterfaceType.Button;
        buttonInterface.Index = buttonNumber;

        // The lamp link carries the zone, layout, level and payload, and always uses the All
        // set-lamp-state option.
        StatusHandler3 linkResult = LinkOutput(device, buttonInterface, target, zone, layout, level, payload, ProtocolEnums.SetLampStateOptions.All);
        await linkResult;
        if (linkResult.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
        {
            Diagnostics2.Logger.Error("Event Rule Storage failed!", new object[0]);
            return new StatusHandler3(linkResult.Status);
        }

        StatusHandler3 ruleResult = new StatusHandler3();
        CommandMessage rule = CommandFactory.CreateRuleCommand(device, buttonNumber, header, startDate, endDate, Session);
        ruleResult.SetCustomTimeout(10000);
        SendPacket(device, rule, ruleResult);
        await ruleResult;
        return ruleResult;
    }

    /// <summary>
    /// Links a button to a keypad command, then stores the event rule for that button.
    /// </summary>
    public async Task<StatusHandler3> StoreKeypadCommandRule(ClientDevice device, ushort buttonNumber, RuleHeader header,
        DateValue startDate, DateValue endDate, ClientDevice target, ProtocolEnums.TKeypadCommand command, int argument)
    {
        HandleDateTimeMessage(header);
        ValidateDate(startDate);
        ValidateDate(endDate);

        CommandHeader buttonInterface = new CommandHeader();
        buttonInterface.Type = ProtocolEnums.InterfaceType.Button;
        buttonInterface.Index = buttonNumber;

        // The keypad link passes the command and its integer argument through unchanged; the rule
        // that follows is built the same way as for the other two link kinds.
        StatusHandler3 linkResult = LinkKeypadCommand(device, buttonInterface, target, command, argument);
        await linkResult;
        if (linkResult.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
        {
            Diagnostics2.Logger.Error("Event Rule Storage failed!", new object[0]);
            return new StatusHandler3(linkResult.Status);
        }

        StatusHandler3 ruleResult = new StatusHandler3();
        CommandMessage rule = CommandFactory.CreateRuleCommand(device, buttonNumber, header, startDate, endDate, Session);
        ruleResult.SetCustomTimeout(10000);
        SendPacket(device, rule, ruleResult);
        await ruleResult;
        return ruleResult;
    }

    /// <summary>
    /// Reads a multi-part response and requests the parts that are still missing.
    /// </summary>
    public async Task<MultiPartResponseHandler> ReadRules(ClientDeviceWrapper device, MultiPartResponseHandler previous)
    {
        MultiPartResponseHandler response;
        if (previous != null)
        {
            // Passing the earlier handler into the constructor lets the new one build on the parts
            // already received.
            response = new MultiPartResponseHandler(previous);
        }
        else
        {
            response = new MultiPartResponseHandler();
        }
        response.SetCustomTimeout(6000);

        // The full read request is sent only on a first call; a repeat call skips it and goes
        // straight to asking for missing parts.
        if (previous == null)
        {
            CommandMessage request = CommandFactory.CreateReadRulesCommand(device, Session);
            SendPacket(device, request, response);
            await response;
        }

        // Returns with no follow-up when a first read succeeded, when no part is missing, or when
        // the total part count is zero or less. For example, a repeat call with parts 2 and 5 of 6
        // missing falls through and asks for only those two.
        if ((response.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.Success && previous == null)
            || response.MissingParts().Count == 0 || response.TotalParts <= 0)
        {
            return response;
        }

        Diagnostics2.Logger.Error("Missing: " + response.MissingParts().Count, new object[0]);
        CommandMessage missingRequest = CommandFactory.CreateMissingPartsCommand(device, response.MissingParts(), Session);
        // Only one follow-up request is made per call; a caller with parts still missing can pass
        // the returned handler back in.
        MultiPartResponseHandler followUp = new MultiPartResponseHandler(response);
        SendPacket(device, missingRequest, followUp);
        await followUp;
        return followUp;
    }

    /// <summary>
    /// Sends the given rule identifiers in batches of three, stopping at the first failure.
    /// </summary>
    public async Task<StatusHandler3> SendRulesInBatches(ClientDeviceWrapper device, List<Guid> ruleIds)
    {
        StatusHandler3 result = new StatusHandler3();
        if (ruleIds.Count == 0)
        {
            // An empty list completes the handler with Success at once, and the loop below does
            // not run.
            result.SignalComplete(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.Success, 0));
        }

        for (int offset = 0; offset < ruleIds.Count; offset += 3)
        {
            // With 7 ids, offsets 0 and 3 each send 3 ids. At offset 6, 6 + 3 = 9 is more than 7,
            // so the last batch holds 1. The 3L makes the sum a long, so it cannot overflow int.
            bool isLastBatch = offset + 3L > ruleIds.Count;
            int count = isLastBatch ? ruleIds.Count - offset : 3;
            CommandMessage request = CommandFactory.CreateRuleBatchCommand(device, ruleIds.GetRange(offset, count), Session);
            // The same handler is used for every batch, so its status after each await is what
            // decides whether the next batch is sent.
            SendPacket(device, request, result);
            await result;
            if (result.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
            {
                return result;
            }
        }
        return result;
    }

    /// <summary>
    /// Sends each content request in turn, stopping at the first failure.
    /// </summary>
    public async Task<StatusResultHandler> SendContentRequests(ClientDeviceWrapper device, ContentInfo content, ContentFilter filter)
    {
        StatusResultHandler result = new StatusResultHandler();
        List<CommandMessage> requests = CommandFactory.CreateContentCommands(device, content, ProtocolEnums.ContentType.Rule, filter.Encode(), Session);
        foreach (CommandMessage request in requests)
        {
            // Each request gets a fresh handler, so the handler returned belongs to the failed
            // request or to the last one sent.
            result = new StatusResultHandler();
            result.SetCustomTimeout(8000);
            SendPacket(device, request, result);
            await result;
            if (result.Status.oblaniaStatus != ProtocolEnums.OblaniaStatusCode.Success)
            {
                return result;
            }
        }
        return result;
    }

    /// <summary>
    /// Fetches the rule content described by the given content information.
    /// </summary>
    public async Task<StatusResultHandler> FetchContent(ClientDevice device, ContentInfo content, ContentFilter filter)
    {
        // The content's offset and length go out with the encoded filter as a single Rule content
        // request.
        StatusResultHandler result = await SendContent(device, content.Offset, content.Length, filter.Encode(), ProtocolEnums.ContentType.Rule);
        return result;
    }
}
