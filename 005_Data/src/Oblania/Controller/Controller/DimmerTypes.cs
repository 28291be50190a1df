namespace Oblania.Controller.Controller
{
    /// <summary>Dimmer fault codes a device's diagnostics report.</summary>
    public static class DimmerTypes
    {
        public enum DimmerFaultCode
        {
            NoFault,
            DimTempCheckFailure,
            DimLockFailure,
            DimLockLost
        }
    }
}
