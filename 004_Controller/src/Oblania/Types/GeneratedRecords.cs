namespace Oblania.Types
{
    /// <summary>
    /// An empty class that some handlers import with `using static`. The reply records those files
    /// name (mnpsnfk*) are declared at the top level (ResponsePayloads.cs), where the handlers find
    /// them without this import.
    /// </summary>
    public static class GeneratedRecords
    {
    }
}
