namespace Oblania.Generated
{
    /// <summary>
    /// The address bytes.
    /// </summary>
    public partial class OblaniaEUI64
    {
        public byte[] Value { get { return value; } }
    }
}
