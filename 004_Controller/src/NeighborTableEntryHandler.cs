/*
 * Holds the neighbor table entry returned by a diagnostic read and signals success. NeighborEntry
 * is a public field holding an empty payload until the response arrives.
 */
using Oblania.Generated;

public class NeighborTableEntryHandler : ResponseHandler
{
    public DiagnosticReadNeighborTableEntryResponsePayload NeighborEntry;

    public NeighborTableEntryHandler()
    {
        NeighborEntry = new DiagnosticReadNeighborTableEntryResponsePayload();
    }

    internal override void HandleResponse(ResponseHeader header, DiagnosticReadNeighborTableEntryResponsePayload response)
    {
        NeighborEntry = response;
        UpdateStatus(MessageSocketStatus.SuccessStatus);
    }
}
