/*
 * Defines one report class per error condition, and each fills its text fields in the constructor
 * from the target device and the constructor arguments. Eight classes derive from
 * SerializableReport<T> and pass a device target, sometimes with a message, to the base
 * constructor first. The other two derive from FileLogReport and take only strings. Every
 * constructor sets TargetName from TargetOfReport() and then some mix of panel messages,
 * resolution strings, diagnostic strings and LogString, mostly through format strings in Strings.
 * A constructor does not set every field, so which fields are filled differs by report and
 * sometimes by branch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Oblania.Data.Entities;
using Oblania.Utils.Reporting;
using Oblania.Data.Services;
using System.ComponentModel;

namespace Oblania.UI.Reporting
{
    /// <summary>
    /// Invalid line conditions
    /// </summary>
    [Description("Invalid Line Conditions")]
    public class InvalidLineConditions<T> : SerializableReport<T> where T : Device
    {
        /// <summary>
        /// Messages are built only for a Satellite target. For any other device, only TargetName is
        /// set and LogString becomes the empty builder's text.
        /// </summary>
        public InvalidLineConditions(T target, string message = "", IEnumerable<Lamp> linears = null)
            : base(target, message)
        {
            TargetName = TargetOfReport();
            StringBuilder sb = new StringBuilder();

            if (target is Satellite)
            {
                var s = target as Satellite;

                // A null or empty linears list falls to the satellite-only branch, which names
                // just the satellite in the messages and the log.
                if (linears != null && linears.Count() != 0)
                {
                    CenterPanelMessage = "Invalid power line conditions detected on " + DeviceEntityHelper.LinearsToPositionString(linears, false, 5, false, true, s.Name) + ". ";
                    DetailsPanelMessage = "Invalid power line conditions detected on " + DeviceEntityHelper.LinearsToPositionString(linears, false, 5, false, true, s.Name) + ". ";
                    // The online-update text passes an empty name to LinearsToPositionString,
                    // unlike the two panel messages above it, which pass the satellite's name.
                    OnlineUpdateCenterPanelMessage = string.Format("Invalid power line conditions detected on {0} on this satellite.", DeviceEntityHelper.LinearsToPositionString(linears, false, 5, false, true, ""));
                    // The log starts with the satellite's own entry, followed by one entry per
                    // lamp in the order the sequence yields them.
                    sb.Append(BuildLogSatellite(Device as Satellite));
                    foreach (var l in linears)
                        sb.Append(BuildLogLinear(l));
                }
                else
                {
                    // Only this branch takes its details text from a format string in Strings. The
                    // center and online-update texts are literals.
                    DetailsPanelMessage = string.Format(Strings.InvalidLineConditionsLongSatellite, s.Name);
                    CenterPanelMessage = "Invalid power line conditons detected on " + s.Name + ". ";
                    OnlineUpdateCenterPanelMessage = "Invalid power line conditions detected on this satellite.";
                    sb.Append(BuildLogSatellite(Device as Satellite));
                }

                ResolutionLocationString = Strings.InvalidLineConditionsResolution;
                DiagnosticResolutionString = string.Format(Strings.DiagnosticsInvalidLineConditionsResolution);
                ProvisioningResolutionString = string.Format(Strings.ProvisioningInvalidLineConditionsResolution);
            }
            // This runs for every target, so non-Satellite reports still get a LogString, which is
            // empty.
            LogString = sb.ToString();
        }

        private static string BuildLogSatellite(Satellite s)
        {
            return string.Format(Strings.BrownoutSatellite, s.GetStrippedSerialNumber());
        }

        private static string BuildLogLinear(Lamp l)
        {
            // Each lamp entry holds the lamp's stripped serial number, its channel and its parent
            // satellite's stripped serial number, so a lamp line can be tied to its satellite in
            // the log.
            return string.Format(Strings.BrownoutLinear, l.GetStrippedSerialNumber(), l.Channel, l.Satellite.GetStrippedSerialNumber());
        }
    }

    /// <summary>
    /// Unexpected number of linear
    /// </summary>
    [Description("Unexpected number of linear")]
    public class LinearCountMismatch : SerializableReport<Satellite>
    {
        /// <summary>
        /// Compares the configured lamp count with the running count and fills the mismatch text
        /// only when they differ. With equal counts, only TargetName and DiagnosticShortMessage are
        /// set.
        /// </summary>
        public LinearCountMismatch(Satellite target, int numLinearDetected, int positionOfLastLinearOnNetwork)
            : base(target)
        {
            int numConfigured = target.NumLinearOnNetwork;
            // A provisioned satellite counts its provisioned lamps whose status is Up; otherwise
            // the caller's detected count is used. For example, 12 provisioned lamps with 11 Up
            // gives 11, whatever numLinearDetected says.
            int numRunning = target.IsProvisioned ? target.ProvisionedLamps.Count(x => x.Status == Device.DeviceStatus.Up) : numLinearDetected;
            TargetName = TargetOfReport();
            DiagnosticShortMessage = string.Format(Strings.DiagnosticsLinearCountMismatchShort);

            if (numRunning != numConfigured)
            {
                // The log records the detected count passed in, not numRunning, next to the
                // configured count and the last position.
                LogString = string.Format(Strings.LinearCountMismatchLog, target.GetStrippedSerialNumber(), numLinearDetected, target.NumLinearOnNetwork, positionOfLastLinearOnNetwork);               
                OnlineUpdateCenterPanelMessage = string.Format(Strings.DiagnosticsLinearCountMismatchLong);

                // This branch means more lamps are running than configured. The resolution strings
                // get the position after the last lamp, so a last lamp at 12 gives 13, and the
                // details show the last position rather than the configured count.
                if (numRunning > numConfigured)
                {
                    DetailsPanelMessage = string.Format(Strings.LinearCountMismatchLongDescription, numRunning, positionOfLastLinearOnNetwork, target.Name);
                    ProvisioningResolutionString = string.Format(Strings.LinearCountMismatchResolutionTooFewProvisioning, positionOfLastLinearOnNetwork + 1);
                    ResolutionLocationString = string.Format(Strings.LinearCountMismatchResolutionTooFewProvisioning, positionOfLastLinearOnNetwork + 1);
                    DiagnosticResolutionString = string.Format(Strings.DiagnosticsLinearCountMismatchTooFewResolution, numRunning, positionOfLastLinearOnNetwork, positionOfLastLinearOnNetwork + 1);
                }
                else if (numConfigured > numRunning)
                {
                    // This branch means fewer lamps are running than configured. For example, 7
                    // running of 10 configured puts 7 and 10 into both the details and the
                    // diagnostic resolution.
                    DetailsPanelMessage = string.Format(Strings.LinearCountMismatchLongDescription, numRunning, numConfigured, target.Name);
                    ProvisioningResolutionString = string.Format(Strings.LinearCountMismatchResolutionTooManyProvisioning);
                    ResolutionLocationString = string.Format(Strings.LinearCountMismatchResolutionTooMany);
                    DiagnosticResolutionString = string.Format(Strings.DiagnosticsLinearCountMismatchTooManyResolution, numRunning, numConfigured);
                }
                else
                    DiagnosticResolutionString = string.Format(Strings.DiagnosticsLinearCountMismatchStillRunningResolution);
            }
        }
    }

    /// <summary>
    /// Too many Linear
    /// </summary>
    [Description("Too many Linear")]
    public class LongLinearRun : SerializableReport<Satellite>
    {
        public LongLinearRun(Satellite target)
            : base(target)
        {
            TargetName = TargetOfReport();
            // The log puts the lamp count before the serial number, which is the reverse of most
            // logs in this file.
            LogString = string.Format(Strings.LongLinearRunLog, target.NumLinearOnNetwork, target.GetStrippedSerialNumber());
            DetailsPanelMessage = string.Format(Strings.LongLinearRunLong);
            // The resolution receives the lamp count minus 40. For example, 45 lamps on the
            // network give 5, and a count of 40 or below gives zero or a negative number.
            ResolutionLocationString = string.Format(Strings.LongLinearRunResolution, target.NumLinearOnNetwork - 40);
        }
    }

    /// <summary>
    /// Satellite still initializing
    /// </summary>
    [Description("Satellite still initializing")]
    public class SatelliteStillInitializing : SerializableReport<Satellite>
    {
        public SatelliteStillInitializing(Satellite target)
            : base(target)
        {
            TargetName = TargetOfReport();
            // The details panel shows the full SerialNumber, while the log uses the stripped form.
            DetailsPanelMessage = string.Format(Strings.SatelliteStillInitializingLong, target.SerialNumber);
            LogString = string.Format(Strings.SatelliteStillInitializingLog, target.GetStrippedSerialNumber());
            ResolutionLocationString = Strings.SatelliteStillInitializingResolution;
        }
    }

    /// <summary>
    /// Hub Communication Error
    /// </summary>
    [Description("Hub Communication Error")]
    public class DongleCommunicationError<T> : SerializableReport<T> where T : Device
    {
        /// <summary>
        /// The base constructor receives the failure text with a fixed label in front, while the
        /// log string below gets the raw text.
        /// </summary>
        public DongleCommunicationError(T target, string failedMessage)
            : base(target, "Dongle Communication Error: " + failedMessage)
        {
            // A UsbDevice target gets a fixed name instead of the one from TargetOfReport().
            if (target is UsbDevice)
                TargetName = "N1 Communication Error";
            else
                TargetName = TargetOfReport();
            
            // SatelliteCloud targets use the parent wording and every other device uses the child
            // wording, both with the full serial number.
            DetailsPanelMessage = (target is SatelliteCloud) ? string.Format(Strings.DongleCommunicationErrorParentLong, target.SerialNumber) : string.Format(Strings.DongleCommunicationErrorChildLong, target.SerialNumber);
            LogString = string.Format(Strings.DongleCommunicationErrorLog, target.GetStrippedSerialNumber(), failedMessage);
            ResolutionLocationString = Strings.DongleCommunicationErrorResolution;
            DiagnosticShortMessage = Strings.DiagnosticsDongleCommunicationErrorShort;
            OnlineUpdateCenterPanelMessage = Strings.DiagnosticsDongleCommunicationErrorLong;
            DiagnosticResolutionString = Strings.DiagnosticsDongleCommunicationErrorResolution;
        }
    }

    /// <summary>
    /// Message Failed
    /// </summary>
    [Description("Message Failed")]
    public class MessageFailure<T> : SerializableReport<T> where T : Device
    {
        /// <summary>
        /// The base message is always the fixed text, and failedMessage and status appear only in
        /// the log string.
        /// </summary>
        public MessageFailure(T target, string failedMessage, string status)
            : base(target, "Message Failed")
        {
            // A null, empty or whitespace status is replaced by fixed text, so the log line always
            // shows a status.
            if (string.IsNullOrWhiteSpace(status))
                status = "No Status Set";
            TargetName = TargetOfReport();
            ErrorCondition = ErrorCondition.MessageFailed;
            DetailsPanelMessage = string.Format(Strings.MessageFailureLong, target.Name);
            // A linear lamp gets position-based text under its parent ZigBee device's name. The
            // online-update message shows the channel plus one, so channel 0 appears as 1.
            if (target is Lamp && (target as Lamp).LampType == LampType.Linear)
            {
                Lamp l = (target as Lamp);
                CenterPanelMessage = "There was a communication problem with " + DeviceEntityHelper.LinearsToPositionString(new List<Lamp>() { l }, false, 5, false, true, l.ParentZigBeeDevice.Name) + ". ";
                ProvisioningResolutionString = string.Format(Strings.ProvisioningLinearMessageFailureResolution);
                DiagnosticShortMessage = string.Format(Strings.DiagnosticsLinearMessageFailureShort);
                OnlineUpdateCenterPanelMessage = string.Format(Strings.DiagnosticsLinearMessageFailureLong, l.Channel + 1);
                DiagnosticResolutionString = string.Format(Strings.DiagnosticsLinearMessageFailureResolution);
            }
            else
            {
                // Devices other than linear lamps are named directly with target.Name in the
                // center and provisioning texts.
                CenterPanelMessage = string.Format(Strings.ProvisioningMessageFailureLong, target.Name);
                ProvisioningResolutionString = string.Format(Strings.ProvisioningMessageFailureResolution, target.Name);
                OnlineUpdateCenterPanelMessage = string.Format(Strings.DiagnosticsMessageFailureLong);
                DiagnosticResolutionString = string.Format(Strings.DiagnosticsMessageFailureResolution);
            }
            LogString = string.Format(Strings.MessageFailureLog, failedMessage, status, target.GetStrippedSerialNumber());
            // The same linear-lamp test as above picks which resolution text is used.
            ResolutionLocationString = (target is Lamp && (target as Lamp).LampType == LampType.Linear) ? Strings.MessageFailureResolutionLinear : Strings.MessageFailureResolution;
        }
    }

    [Description("Message Failed")]
    public class MessageFailure : FileLogReport
    {
        /// <summary>
        /// With no device target, the log's serial-number slot is filled with fixed text, and the
        /// panel and resolution texts are literals.
        /// </summary>
        public MessageFailure(string failedMessage, string status)
            : base(failedMessage)
        {
            ErrorCondition = ErrorCondition.MessageFailed;
            TargetName = TargetOfReport();
            DetailsPanelMessage = "Failed to communicate with the radio device.";
            LogString = string.Format(Strings.MessageFailureLog, failedMessage, status, "Either the N1 or an N4");
            ResolutionLocationString = "Please try again and if this problem persists contact Oblania Support";
        }
    }

    /// <summary>
    /// Poor Connectivity
    /// </summary>
    [Description("Poor Connectivity")]
    public class PoorConnectivity<T> : SerializableReport<T> where T : Device
    {
        /// <summary>
        /// Only the name and the two diagnostic texts are set here. Panel, log and
        /// location-resolution fields are left as the base sets them.
        /// </summary>
        public PoorConnectivity(T target)
            : base(target, "Poor Connectivity")
        {
            TargetName = TargetOfReport();
            DiagnosticResolutionString = string.Format(Strings.DiagnosticsPoorConnectivityResolution);
            OnlineUpdateCenterPanelMessage = string.Format(Strings.DiagnosticsPoorConnectivityLong);
        }
    }

    /// <summary>
    /// Cannot upgrade lamp on line voltage dimmer
    /// </summary>
    [Description("Cannot upgrade lamp on line voltage dimmer")]
    public class LampIsOnDimmer<T> : SerializableReport<T> where T : Lamp
    {
        /// <summary>
        /// The generic constraint limits targets to Lamp and its subtypes. The log uses the
        /// stripped serial number, and the panel texts are fixed strings.
        /// </summary>
        public LampIsOnDimmer(T target)
            : base(target, "Lamp Is On Dimmer")
        {
            TargetName = TargetOfReport();
            DetailsPanelMessage = Strings.LampIsOnDimmerLong;
            ResolutionLocationString = Strings.LampIsOnDimmerResolution;
            LogString = string.Format(Strings.LampIsOnDimmerLog, target.GetStrippedSerialNumber());
        }
    }

    /// <summary>
    /// Firmware Release Not Found
    /// </summary>
    [Description("Firmware Release Not Found")]
    public class FWReleaseNotFound : FileLogReport
    {
        /// <summary>
        /// The failure text is passed to the base constructor and also formatted into both the
        /// details text and the log text.
        /// </summary>
        public FWReleaseNotFound(string failedMessage)
            : base(failedMessage)
        {
            ErrorCondition = ErrorCondition.FWReleaseNotFound;
            TargetName = TargetOfReport();
            DetailsPanelMessage = string.Format(Strings.FWReleaseNotFoundLong, failedMessage);
            LogString = string.Format(Strings.FWReleaseNotFoundLog, failedMessage);
            ResolutionLocationString = Strings.FWReleaseNotFoundResolution;
        }
    }
}
