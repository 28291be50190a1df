/// <summary>
/// Read-only flags telling which optional features a connected hub supports.
/// </summary>
internal interface IHubCapabilities
{
    bool SupportsCompressedBody { get; }

    bool SupportsMultiPut { get; }

    bool SupportsV2Observers { get; }
}
