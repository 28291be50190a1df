namespace Oblania.Generated
{
    /// <summary>
    /// The address bytes under the name the service layer reads them by.
    /// </summary>
    public partial class OblaniaEUI64
    {
        public byte[] Value { get { return value; } }
    }
}
