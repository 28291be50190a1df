namespace Oblania.Types
{
    /// <summary>
    /// The holder of the generated reply records that some handlers import with `using static`
    /// (an obfuscated name, kept as written). The records those files name (mnpsnfk*) are declared
    /// at the top level (ResponsePayloads.cs), where the built handlers find them without this import.
    /// </summary>
    public static class dnjtzmvurv
    {
    }
}
