// The record IStatistics keeps per name: ProbeCounters' two counts (a ulong and an int, the kinds of
// value ByteCounts and RowCounts hold by name).
global using SourceRecord = ProbeCounters;

using System.Collections.Generic;

/// <summary>
/// Per-name statistics.
/// </summary>
public interface IStatistics
{
    /// <summary>
    /// Gets byte counts by name.
    /// </summary>
    IDictionary<string, ulong> ByteCounts { get; }

    /// <summary>
    /// Gets row counts by name.
    /// </summary>
    IDictionary<string, int> RowCounts { get; }

    /// <summary>
    /// Gets records by name.
    /// </summary>
    IDictionary<string, SourceRecord> Settings { get; }
}
