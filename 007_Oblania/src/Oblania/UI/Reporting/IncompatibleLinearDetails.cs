using Oblania.Data.Entities;

namespace Oblania.UI.Reporting
{
    /// <summary>
    /// An incompatible device report about a satellite's linears, with the detail the organization screen shows
    /// beside what to do next (the report's long text).
    /// </summary>
    public class IncompatibleLinearDetails : IncompatibleDevice<Device>
    {
        public IncompatibleLinearDetails(Device target, string message = "", int badLinearPosition = -1)
            : base(target, message, badLinearPosition)
        {
        }

        public string MessageDetail
        {
            get { return UserLongMessageHeader + " " + UserLongMessage; }
        }
    }
}
