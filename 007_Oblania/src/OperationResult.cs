using System;
using Oblania.Generated;

/// <summary>
/// The outcome of an operation: its payload, status and error.
/// </summary>
public class OperationResult
{
    /// <summary>
    /// Gets or sets the payload.
    /// </summary>
    public ResultPayload Payload { get; set; }

    /// <summary>
    /// Gets or sets the status.
    /// </summary>
    public OblaniaStatus Status { get; set; }

    /// <summary>
    /// Gets or sets the error.
    /// </summary>
    public Exception Error { get; set; }
}
