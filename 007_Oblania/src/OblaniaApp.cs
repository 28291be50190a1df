using Oblania.Data.Entities;

/// <summary>
/// Transports a time trigger between pages.
/// </summary>
public class TimeTriggerHolder
{
    /// <summary>
    /// Contains a time trigger which can be modified on a client form.
    /// </summary>
    public TimeTriggerEntry TimeTrigger { get; set; }
}

/// <summary>
/// A wrapper class to transport a time trigger together with a flag.
/// </summary>
public class TimeTriggerState
{
    /// <summary>
    /// Time trigger set from one page and passed to be edited on another.
    /// </summary>
    public TimeTriggerEntry TimeTrigger { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the time trigger is enabled.
    /// </summary>
    /// <value>
    /// A boolean value.
    /// </value>
    public bool IsEnabled { get; set; }
}
