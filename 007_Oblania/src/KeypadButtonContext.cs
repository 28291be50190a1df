using Oblania.MockUp.Modules.LampControl;

/// <summary>
/// A screen that opens scene builders for its buttons or triggers (keypads, analog IO, time
/// triggers) and hands them the colour director it shows.
/// </summary>
public interface KeypadButtonContext
{
    ColorDirectorViewModel ColorDirectorDisplay { get; }
}
