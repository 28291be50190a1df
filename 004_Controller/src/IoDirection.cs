/// <summary>
/// Input is 0, so an unset direction reads as Input.
/// </summary>
public enum IoDirection
{
    /// <summary>
    /// Input mode
    /// </summary>
    [EnumLabel("Input")]
    Input = 0,

    /// <summary>
    /// Output mode
    /// </summary>
    [EnumLabel("Output")]
    Output = 1,
}
