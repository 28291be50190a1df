namespace Oblania.UI.Reporting
{
    using System;
    using System.Linq;
    using Data.Entities;
    using Utils.Reporting;

    /// <summary>
    /// The screens a report is worded for.
    /// </summary>
    public enum ReportingContext
    {
        Unspecified,
        Devices,
        SatelliteSubmenu,
        IndividualLightControl,
        ColorGallery,
    }

    /// <summary>
    /// How much of a condition's text a caller wants: Detailed words it for the devices screen.
    /// </summary>
    public enum ErrorStringFormat
    {
        Default,
        Detailed,
    }

    /// <summary>
    /// The texts built for one error condition: the message, the long message (what to do) and
    /// the log text.
    /// </summary>
    public class ErrorReporter
    {
        public ErrorReporter(ErrorCondition condition, string message, string longMessage, string logMessage)
        {
            Condition = condition;
            Message = message ?? "";
            LongMessage = longMessage ?? "";
            LogMessage = logMessage ?? "";
        }

        public ErrorCondition Condition { get; private set; }
        public string Message { get; private set; }
        public string LongMessage { get; private set; }
        public string LogMessage { get; private set; }

        /// <summary>
        /// Message and long message on one line, then the log text.
        /// </summary>
        public string Summary
        {
            get
            {
                string head = (Message + " " + LongMessage).Trim();
                return LogMessage.Length == 0 ? head : (head.Length == 0 ? LogMessage : head + "\n" + LogMessage);
            }
        }
    }

    /// <summary>
    /// An error report with its texts as detail, long, resolution and log strings, and an optional
    /// target device.
    /// </summary>
    public class Error : ProvisioningError
    {
        public Error(string message, Device target = null) : base(message)
        {
            TargetDevice = target;
        }

        public Device TargetDevice { get; private set; }
        public string DetailString { get; set; }
        public string LongString { get; set; }
        public string LogString { get; set; }
        public string ResolutionString { get; set; }
        public string ResolutionMessage { get; set; }
        public string LongMessageDiag { get; set; }
        public string ResolutionMessageDiag { get; set; }

        /// <summary>
        /// The title of the error followed by the target device's details, if there is one.
        /// </summary>
        public string GenerateDetailString()
        {
            return TargetDevice == null ? Description : Description + ": " + TargetDevice.GenerateDetailString();
        }

        public override string UserShortMessage { get { return Description; } }
        public override string UserLongMessageHeader { get { return FirstText(LongString); } }
        public override string UserLongMessage { get { return FirstText(ResolutionMessage, ResolutionString); } }
        public override string InstallerShortMessage { get { return Description; } }
        public override string InstallerLongMessageHeader { get { return FirstText(LongMessageDiag, LongString); } }
        public override string InstallerLongMessage { get { return FirstText(ResolutionMessageDiag, ResolutionMessage, ResolutionString); } }
        public override string EventMessage { get { return FirstText(LogString, DetailString, ErrorString); } }
    }

    /// <summary>
    /// An error report about one device.
    /// </summary>
    public class Error<T> : Error where T : Device
    {
        public Error(T target, string message = "") : base(message, target)
        {
            Target = target;
        }

        public T Target { get; private set; }
    }

    /// <summary>
    /// A report worded for the provisioning panels and the diagnostics screen, with no device.
    /// </summary>
    public class FileLogReport : ProvisioningError
    {
        public FileLogReport(string message = "") : base(message)
        {
        }

        public string TargetName { get; set; }
        public string CenterPanelMessage { get; set; }
        public string DetailsPanelMessage { get; set; }
        public string OnlineUpdateCenterPanelMessage { get; set; }
        public string LogString { get; set; }
        public string ResolutionLocationString { get; set; }
        public string ProvisioningResolutionString { get; set; }
        public string DiagnosticShortMessage { get; set; }
        public string DiagnosticResolutionString { get; set; }

        /// <summary>
        /// The name the report is shown under.
        /// </summary>
        protected virtual string TargetOfReport()
        {
            return Description;
        }

        public override string UserShortMessage { get { return FirstText(DiagnosticShortMessage, Description); } }
        public override string UserLongMessageHeader { get { return FirstText(CenterPanelMessage, DetailsPanelMessage); } }
        public override string UserLongMessage { get { return FirstText(ProvisioningResolutionString, ResolutionLocationString); } }
        public override string InstallerShortMessage { get { return FirstText(DiagnosticShortMessage, Description); } }
        public override string InstallerLongMessageHeader { get { return FirstText(OnlineUpdateCenterPanelMessage, DetailsPanelMessage, CenterPanelMessage); } }
        public override string InstallerLongMessage { get { return FirstText(DiagnosticResolutionString, ResolutionLocationString); } }
        public override string EventMessage { get { return FirstText(LogString, ErrorString); } }
    }

    /// <summary>
    /// A report about one device, worded for the provisioning panels and the diagnostics screen.
    /// </summary>
    public class SerializableReport<T> : DeviceResult<T> where T : Device
    {
        public SerializableReport(T target, string message = "") : base(target, message)
        {
        }

        public Device Device { get { return Value; } }

        protected override string TargetOfReport()
        {
            return Device != null && !string.IsNullOrEmpty(Device.Name) ? Device.Name : Description;
        }
    }

    /// <summary>
    /// A report about one device with localized long description, message and action.
    /// </summary>
    public class ErrorBase<T> : ProvisioningError where T : Device
    {
        public ErrorBase(T target, string message, string longDescription, string localizedMessage, string actionMessage, string report)
            : base(message)
        {
            Target = target;
            LocalizedLongDescription = longDescription;
            LocalizedMessage = localizedMessage;
            LocalizedActionMessage = actionMessage;
            GenerateReport = () => report;
        }

        public T Target { get; private set; }

        public ErrorCondition Severity
        {
            get { return ErrorCondition; }
            set { ErrorCondition = value; }
        }

        public string LocalizedLongDescription { get; set; }
        public string LocalizedMessage { get; set; }
        public string LocalizedActionMessage { get; set; }

        /// <summary>
        /// Builds the report text when it is asked for.
        /// </summary>
        public Func<string> GenerateReport { get; set; }

        /// <summary>
        /// A report builder that joins the title and the texts set at the time it runs.
        /// </summary>
        protected Func<string> GenerateReportInternal()
        {
            return () => string.Join("\n", new[] { Description, LocalizedLongDescription, LocalizedMessage, LocalizedActionMessage }.Where(t => !string.IsNullOrEmpty(t)));
        }

        public override string UserShortMessage { get { return Description; } }
        public override string UserLongMessageHeader { get { return FirstText(LocalizedLongDescription); } }
        public override string UserLongMessage { get { return FirstText(LocalizedActionMessage); } }
        public override string InstallerShortMessage { get { return Description; } }
        public override string InstallerLongMessageHeader { get { return FirstText(LocalizedLongDescription); } }
        public override string InstallerLongMessage { get { return FirstText(LocalizedActionMessage); } }
        public override string EventMessage { get { return FirstText(LocalizedMessage, ErrorString); } }
    }

    /// <summary>
    /// The device texts the reports write into their logs.
    /// </summary>
    public static class ReportDeviceExtensions
    {
        /// <summary>
        /// The serial number without the NUL padding it is read with.
        /// </summary>
        public static string GetStrippedSerialNumber(this Device device)
        {
            return (device.SerialNumber ?? "").Replace("\0", "").Trim();
        }

        /// <summary>
        /// Name, type, serial number and firmware version of a device, for the log.
        /// </summary>
        public static string GenerateDetailString(this Device device)
        {
            return string.Format("{0} ({1} {2}, firmware {3})", device.Name, device.DeviceType, device.GetStrippedSerialNumber(), device.EmberVersion);
        }
    }
}
