/*
 * Tracks a publishing propagator exchange, storing the latest PropagatorPayload and using its
 * opcode and status to decide whether the request succeeded, failed, or must wait for a separate
 * PropagatorAck. The acknowledge flag chosen at construction controls whether a completed, OK
 * response ends the request or leaves it open for the ack.
 */
using System.Collections.Generic;
using Oblania.Generated;

public class PublishingPropagatorHandler : ResponseHandler
{
    bool acknowledge;

    private PropagatorPayload propagator;
    public PropagatorPayload Propagator
    {
        get
        {
            return propagator;
        }

        private set
        {
            propagator = value;
        }
    }

    private List<PropagatorEntry> entries;
    public List<PropagatorEntry> Entries
    {
        get
        {
            return entries;
        }

        private set
        {
            entries = value;
        }
    }

    public PublishingPropagatorHandler(bool acknowledge = true)
    {
        Propagator = new PropagatorPayload();
        Entries = new List<PropagatorEntry>();
        this.acknowledge = acknowledge;
    }

    public void AddEntry(PropagatorEntry entry)
    {
        Entries.Add(entry);
    }

    internal override void HandleResponse(ResponseHeader header, PropagatorPayload response)
    {
        Propagator = response;

        // Accepted and SequenceWaiting both count as success for the current step.
        if (response.Opcode == ProtocolEnums.PublishingPropagatorResponseOpcode.PublishingPropagatorStatusAccepted ||
            response.Opcode == ProtocolEnums.PublishingPropagatorResponseOpcode.PublishingPropagatorStatusSequenceWaiting)
        {
            UpdateStatus(MessageSocketStatus.SuccessStatus);
        }
        else if (response.Opcode == ProtocolEnums.PublishingPropagatorResponseOpcode.PublishingPropagatorStatusComplete)
        {
            // See if there was an error...
            if (response.Status != ProtocolEnums.PublishingPropagatorStatus.PublishingPropagatorStatusOK)
            {
                // The failing device status is cast to ushort and passed as the detail of the
                // error status.
                UpdateStatus(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OblaniaStatusCodeFirmwareSetLedStateCorrupt, (ushort) response.Status));
                return;
            }

            // If we aren't acknowledging, go ahead and end it...
            if (!acknowledge)
            {
                // With acknowledge true, no status is set here, so completion waits for the
                // PropagatorAck handler below.
                UpdateStatus(MessageSocketStatus.SuccessStatus);
            }
        }
        else
        {
            // Any other opcode is reported as the same error code with detail 0.
            UpdateStatus(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OblaniaStatusCodeFirmwareSetLedStateCorrupt, 0));
        }
    }

    internal void AppendEntry(PropagatorEntry entry)
    {
        Entries.Add(entry);
    }

    internal override void HandleResponse(ResponseHeader header, PropagatorAck response)
    {
        // Only an AckStatus of exactly 1 succeeds. A value of 0, 2 or any other value is reported
        // as an error with detail 0.
        if (response.AckStatus == 1)
        {
            UpdateStatus(MessageSocketStatus.SuccessStatus);
        }
        else
        {
            UpdateStatus(new OblaniaStatus(ProtocolEnums.OblaniaStatusCode.OblaniaStatusCodeFirmwareSetLedStateCorrupt, 0));
        }
    }
}
