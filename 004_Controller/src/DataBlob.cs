/*
 * Wraps a raw byte array and renders it as text, formatting each byte with a resolved format
 * string and enclosing the list in resolved prefix and suffix strings.
 */
using Oblania.Types;
using Oblania.Utils;


using static Oblania.Types.GeneratedRecords;

/// <summary>
/// Holds a raw data payload.
/// </summary>
public class DataBlob
{
    public readonly byte[] data;

    public DataBlob(byte[] data)
    {
        // The array reference is stored as given, so later changes by the caller show up here.
        this.data = data;
    }

    public override string ToString()
    {
        string ci = StringTable.Resolve(1694);
        string cj = "";
        foreach (byte cp in data)
        {
            ci += cj + cp.ToString(StringTable.Resolve(1692));
            // The separator is assigned only after the first byte, so it appears between bytes and
            // never before the first.
            cj = StringTable.Resolve(26034);
        }
        ci += StringTable.Resolve(1681);
        return ci;
    }

    /// <summary>
    /// 20 total bytes
    /// </summary>
    public static readonly byte DefaultSize = 20;
}
