using Oblania.Data.Entities;

namespace Oblania.UI.Reporting
{
    /// <summary>
    /// A device report whose texts the screen gives (the organization's unexpected error while checking a
    /// satellite's linears): the title, the explanation and what to do, as the dialog shows them.
    /// </summary>
    public class DeviceReportError<T> : ErrorBase<T> where T : Device
    {
        public DeviceReportError(T target, string message, string title, string explanation, string action, string report)
            : base(target, message, title, explanation, action, report)
        {
        }

        public override string UserShortMessage { get { return FirstText(LocalizedLongDescription, Description); } }
        public override string UserLongMessageHeader { get { return FirstText(LocalizedMessage); } }
        public override string UserLongMessage { get { return FirstText(LocalizedActionMessage); } }
    }
}
