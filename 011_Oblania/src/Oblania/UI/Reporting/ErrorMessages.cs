/*
 * Defines the repair and error messages raised for hub and satellite device faults. Each class is
 * mainly a constructor that picks an error kind and fills in the summary, detail, user-facing and
 * repair texts from localized resource strings, most of them formatted with the device's serial
 * number, name or calculated model number. Messages tied to a device derive from
 * RepairMessageAnyJupiter closed over the device type the fault concerns, while messages without a
 * device derive from RepairMessageHub. The base constructor runs first and each body then sets
 * Condition and overwrites the description properties, so the texts callers see are the ones
 * assigned here. A few classes do more than format text: the failed-message class branches on
 * satellite placement, the unsupported linear firmware class scans the hub's satellites for lights
 * whose compatible firmware is too old, and the wrong-emitter class carries a solution device and
 * index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Oblania.Data.Kdt;
using Oblania.Utils;
using Oblania.Utils.Reporting;
using Reporting = Oblania.UI.Reporting;

namespace Oblania.UI.Reporting
{
    #region Repair

    /// <summary>
    /// The System.ComponentModel Description attribute gives this message kind a short
    /// human-readable label, separate from the localized texts set in the constructor.
    /// </summary>
    [Description("Satellite still initializing")]
    public class JupiterRepairInitializing : RepairMessageAnyJupiter<LightingHub>
    {
        /// <summary>
        /// The base receives the hub and five empty strings. The texts are assigned in the body,
        /// which C# runs after the base constructor, so the values set here are the ones that
        /// remain.
        /// </summary>
        public JupiterRepairInitializing(LightingHub hub) :
            base(
                hub,
                "",
                "",
                "",
                "",
                "")
        {
            // The condition comes from the inherited HubCondition helper. Almost every message in
            // this file uses that same helper; the communication failure below is the one
            // exception.
            Condition = HubCondition();
            // The summary names the hub by serial number. The detail line below uses the
            // calculated model number instead, so the two texts identify the hub in different
            // ways.
            PartialDescription = string.Format(Reporting.Strings.JupiterRepairInitializingPartialDescription, hub.SerialNumber);
            FullDescription = string.Format(Reporting.Strings.JupiterRepairInitializingFullDescription, hub.CalculatedModelNumber());
            UserDescription = Reporting.Strings.JupiterRepairInitializingUserDescription;
        }
    }

    #endregion

    #region Communication / Hardware

    /// <summary>
    /// Generic over the device that failed to communicate, constrained to Device, so the same
    /// message serves hubs, hub interfaces and other device types.
    /// </summary>
    [Description("Hub Communication Error")]
    public class JupiterCommFailed<RepairableDevice> : RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : Device
    {
        /// <summary>
        /// The error reason is prefixed with "rtlw_" before being passed to the base. The raw
        /// reason without the prefix is still used in the full description below.
        /// </summary>
        public JupiterCommFailed(RepairableDevice repairableDevice, string errorReason) :
            base(
                repairableDevice,
                "rtlw_" + errorReason,
                "",
                "",
                "",
                "")
        {
            // A proxy hub-interface device gets the fixed HubCommunicationError condition. Every
            // other device type takes whatever HubCondition returns.
            if (repairableDevice is RykerHubInterfaceProxyDevice)
                Condition = RepairCondition.HubCommunicationError;
            else
                Condition = HubCondition();

            // The type test here is RykerHubInterfaceDevice, not the proxy type checked above.
            // Hub-interface devices get the hub-specific summary wording, and all other devices
            // get the general one. Both versions are formatted with the serial number.
            PartialDescription = repairableDevice is RykerHubInterfaceDevice ? string.Format(Reporting.Strings.JupiterCommFailedPartialDescriptionHubs, repairableDevice.SerialNumber) : string.Format(Reporting.Strings.JupiterCommFailedPartialDescription, repairableDevice.SerialNumber);
            // Format arguments are model number first and error reason second, so the resource
            // string's placeholders must follow that order.
            FullDescription = string.Format(Reporting.Strings.JupiterCommFailedFullDescription, repairableDevice.CalculatedModelNumber(), errorReason);
            UserDescription = Reporting.Strings.JupiterCommFailedUserDescription;
            // The four repair texts below are plain resource strings, not formatted with any
            // device data. They are identical for every device that hits this failure.
            RepairTitle = Reporting.Strings.JupiterCommFailedRepairTitle;
            RepairDescription = Reporting.Strings.JupiterCommFailedRepairDescription;
            RepairIndeterminateDescription = Reporting.Strings.JupiterCommFailedRepairIndeterminateDescription;
            RepairReportSuccessDescription = Reporting.Strings.JupiterCommFailedRepairReportSuccessDescription;
        }
    }

    /// <summary>
    /// Message-failure report for a specific device. The wording switches between a primary-placed
    /// lighting satellite and every other device.
    /// </summary>
    [Description("Message Failed")]
    public class JupiterMessageFailed<RepairableDevice> : RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : Device
    {
        /// <summary>
        /// The message and reason are used only in the full description. The base receives the
        /// device with "jmf_ui" and empty strings.
        /// </summary>
        public JupiterMessageFailed(RepairableDevice repairableDevice, string message, string reason):
            base(
                repairableDevice,
                "jmf_ui",
                "",
                "",
                "",
                "")
        {
            // A null, empty or whitespace-only reason becomes "TXFAIL", so the reason slot in the
            // full description is never blank.
            if (String.IsNullOrWhiteSpace(reason))
                reason = "TXFAIL";

            Condition = HubCondition();

            // Error is set explicitly here, which most of the lamp-free communication messages in
            // this region do not do.
            Error = ErrorCondition.MessageFailed;

            PartialDescription = string.Format(Reporting.Strings.JupiterMessageFailedPartialDescription, repairableDevice.Name);
            // This branch runs only when the device is a LightingDevice whose SatellitePlacement
            // is Primary. Any other placement, and any non-lighting device, falls to the else
            // branch.
            if (repairableDevice is LightingDevice && (repairableDevice as LightingDevice).SatellitePlacement == UnitSatellitePlacement.Primary)
            {
                LightingDevice ld = repairableDevice as LightingDevice;
                // Builds the device text from a one-element list holding just this light. The
                // satellite hub's name is passed as the final argument to DevicesModelsToString.
                string devices = LightingHub.DevicesModelsToString(new List<LightingDevice> { ld }, false, 5, false, true, ld.SatelliteHub.Name);
                // The summary is built by plain concatenation around the device text, so this
                // sentence is not localized, unlike the resource-based summary it replaces.
                PartialDescription = "Message failed to configure " + devices + " for " + repairableDevice.Name;
                RepairTitle = string.Format(Strings.RepairTitleHubMessageFailed);
                RepairDescription = string.Format(Strings.RepairDescriptionHubMessageFailed);
                RepairIndeterminateDescription = string.Format(Strings.RepairIndeterminateDescriptionHubMessageFailed);
                // The success text receives SatellitePlacementDiff plus one. For example, a diff
                // of 0 is shown as 1 and a diff of 2 is shown as 3.
                RepairReportSuccessDescription = string.Format(Strings.RepairReportSuccessDescriptionHubMessageFailed, (repairableDevice as LightingDevice).SatellitePlacementDiff + 1);
                RepairReportFailureDescription = string.Format(Strings.RepairReportFailureDescriptionHubMessageFailed);
            }
            else
            {
                PartialDescription = string.Format(Reporting.Strings.JupiterMessageFailedPartialDescription, repairableDevice.Name);
                // Outside the primary-satellite case, the repair title and description are
                // formatted with the device name. The other repair texts take no arguments.
                RepairTitle = string.Format(Strings.RepairTitleJupiterMessageFailed, repairableDevice.Name);
                RepairDescription = string.Format(Strings.RepairDescriptionJupiterMessageFailed, repairableDevice.Name);
                RepairIndeterminateDescription = string.Format(Strings.RepairIndeterminateDescriptionJupiterMessageFailed);
                RepairReportFailureDescription = string.Format(Strings.RepairReportFailureDescriptionJupiterMessageFailed);
            }
            // Format arguments are message, then reason (possibly the "TXFAIL" default), then
            // model number. This line runs in both branches, so the full description does not
            // depend on placement.
            FullDescription = string.Format(Reporting.Strings.JupiterMessageFailedFullDescription, message, reason, repairableDevice.CalculatedModelNumber());
            // Repeats the primary-satellite test from above to pick the second user description.
            // It stays in step with the branch that chose the repair texts.
            UserDescription = repairableDevice is LightingDevice && (repairableDevice as LightingDevice).SatellitePlacement == UnitSatellitePlacement.Primary ? Reporting.Strings.JupiterMessageFailedUserDescription2 : Reporting.Strings.JupiterMessageFailedUserDescription;
        }
    }

    /// <summary>
    /// Device-less variant of the failed-message report. It shares the class name with the generic
    /// version and is told apart by its lack of a type argument.
    /// </summary>
    [Description("Message Failed")]
    public class JupiterMessageFailed : RepairMessageHub
    {
        /// <summary>
        /// Only the message is passed to the RepairMessageHub base. The reason reaches nothing but
        /// the full description.
        /// </summary>
        public JupiterMessageFailed(String message, String reason) :
            base(message)
        {
            Error = ErrorCondition.MessageFailed;

            Condition = HubCondition();
            // An empty string fills the slot where the generic version puts the device name, since
            // no device is known here.
            PartialDescription = string.Format(Reporting.Strings.JupiterMessageFailedPartialDescription, "");
            // The model-number slot is filled with an empty string for the same reason. Unlike the
            // generic version, a blank reason is passed through unchanged here.
            FullDescription = string.Format(Reporting.Strings.JupiterMessageFailedFullDescription, message, reason, "");
            // Reuses the communication-failure user text rather than the failed-message one.
            UserDescription = Reporting.Strings.JupiterCommFailedUserDescription;
        }
    }

    /// <summary>
    /// Poor-connectivity report. The constructor sets only the condition and the two repair outcome
    /// texts, leaving the other descriptions to whatever the base provides.
    /// </summary>
    [Description("Poor Connectivity")]
    public class JupiterCommPoor<RepairableDevice> : RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : Device
    {
        public JupiterCommPoor(RepairableDevice repairableDevice) :
            base(
                repairableDevice,
                "jcp_ui",
                "",
                "",
                "",
                "")
        {
            Condition = HubCondition();
            // string.Format is called with no arguments, so the resource text is used as is apart
            // from format-escape handling.
            RepairReportSuccessDescription = string.Format(Reporting.Strings.JupiterCommPoorRepairReportSuccessDescription);
            RepairReportFailureDescription = string.Format(Reporting.Strings.JupiterCommPoorRepairReportFailureDescription);
        }
    }

    #endregion
    
    #region Lamp

    /// <summary>
    /// The constraint is LightingDevice rather than Device, so this message can only be raised for
    /// lighting devices.
    /// </summary>
    [Description("Cannot upgrade lamp on line voltage dimmer")]
    public class JupiterLightLineVoltageDimmer<RepairableDevice> : RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : LightingDevice
    {
        public JupiterLightLineVoltageDimmer(RepairableDevice repairableDevice) :
            base(
                repairableDevice,
                "jlc_ui",
                "",
                "",
                "",
                "")
        {
            Condition = HubCondition();
            // The summary is fixed. Only the full description below carries the device's model
            // number.
            PartialDescription = Reporting.Strings.JupiterLightLineVoltageDimmerPartialDescription;
            UserDescription = Reporting.Strings.JupiterLightLineVoltageDimmerUserDescription;
            FullDescription = string.Format(Reporting.Strings.JupiterLightLineVoltageDimmerFullDescription, repairableDevice.CalculatedModelNumber());
        }
    }

    /// <summary>
    /// Device-less report whose texts are driven by the message argument, which is formatted into
    /// both the summary and the detail.
    /// </summary>
    [Description("Firmware Release Not Found")]
    public class JupiterLightsNotFound : RepairMessageHub
    {
        public JupiterLightsNotFound(String message):
            base(message)
        {
            // Shares the SatelliteNoCompatFirmware error kind with the device-bound no-firmware
            // message further down.
            Error = ErrorCondition.SatelliteNoCompatFirmware;
            Condition = HubCondition();
            PartialDescription = string.Format(Reporting.Strings.JupiterLightsNotFoundPartialDescription, message);
            FullDescription = string.Format(Reporting.Strings.JupiterLightsNotFoundFullDescription, message);
            UserDescription = Reporting.Strings.JupiterLightsNotFoundUserDescription;
        }
    }

    /// <summary>
    /// The optional chip type defaults to empty and is passed to the base as its second argument.
    /// It is not used in any text set here.
    /// </summary>
    [Description("Unsupported Satellite Color Tune Chip")]
    public class JupiterLightColorToneChipUnsupported<RepairableDevice> :
        RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : Device
    {
        public JupiterLightColorToneChipUnsupported(RepairableDevice repairableDevice, string chipType = "") :
            base(
                repairableDevice,
                chipType,
                "",
                "",
                "",
                "")
        {
            Error = ErrorCondition.SatelliteLEDToneChipNotSupported;
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLightColorToneChipUnsupportedPartialDescription;
            FullDescription = string.Format(Reporting.Strings.JupiterLightColorToneChipUnsupportedFullDescription, repairableDevice.CalculatedModelNumber());
        }
    }

    /// <summary>
    /// Constrained to LightingHub, so this bootloader message applies only to hubs.
    /// </summary>
    [Description("Linear has legacy bootloader")]
    public class LinearHasLegacyBootloader<RepairableDevice> :
        RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : LightingHub
    {
        public LinearHasLegacyBootloader(RepairableDevice repairableDevice, string chipType = "") :
            base(
                repairableDevice,
                chipType,
                "",
                "",
                "",
                "")
        {
            Error = ErrorCondition.LinearHasLegacyBootloader;
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.LinearHasLegacyBootloaderPartialDescription;
            FullDescription = string.Format(Reporting.Strings.LinearHasLegacyBootloaderFullDescription, repairableDevice.CalculatedModelNumber());
        }
    }

    /// <summary>
    /// Unsupported-CPU report. The full description depends on whether the device is a hub or a
    /// keypad.
    /// </summary>
    [Description("Unsupported CPU Chip")]
    public class JupiterLightCPUChipUnsupported<RepairableDevice> :
        RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : Device
    {
        public JupiterLightCPUChipUnsupported(RepairableDevice repairableDevice, string chipType = "") :
            base(
                repairableDevice,
                chipType,
                "",
                "",
                "",
                "")
        {
            // The constructor sets the SatelliteUnsupportedCPUChip error kind but reuses the color
            // tone chip resource strings for its summary and user text.
            Error = ErrorCondition.SatelliteUnsupportedCPUChip;
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLightUnsupportedColorToneChipPartialDescription;
            UserDescription = Reporting.Strings.JupiterLightUnsupportedColorToneChipUserDescription;
            // For a LightingHub, the full description is formatted with the lamp model followed by
            // the calculated model number.
            if (repairableDevice is LightingHub)
                FullDescription = string.Format(Reporting.Strings.JupiterLightUnsupportedColorToneChipFullDescription, (repairableDevice as LightingHub).LampModel, repairableDevice.CalculatedModelNumber());
            // For a ButtonKeypadDevice, the keypad model takes the first slot instead. If the
            // device is neither type, FullDescription is not assigned in this constructor.
            if (repairableDevice is ButtonKeypadDevice)
                FullDescription = string.Format(Reporting.Strings.JupiterLightUnsupportedColorToneChipFullDescription, (repairableDevice as ButtonKeypadDevice).KeypadModel, repairableDevice.CalculatedModelNumber());
        }
    }

    /// <summary>
    /// Lamp-level chip report. Like the line-voltage dimmer message, it is limited to
    /// LightingDevice.
    /// </summary>
    [Description("Unsupported Lamp Color Tune Chip")]
    public class JupiterLampColorTuneChipNotSupported<RepairableDevice> :
        RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : LightingDevice
    {
        public JupiterLampColorTuneChipNotSupported(RepairableDevice repairableDevice, string chipType = "") :
            base(
                repairableDevice,
                chipType,
                "",
                "",
                "",
                "")
        {
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLampColorTuneChipNotSupportedPartialDescription;
            FullDescription = string.Format(Reporting.Strings.JupiterLampColorTuneChipNotSupportedFullDescription, repairableDevice.CalculatedModelNumber());
            // Borrows the user text of the unsupported color tone chip message.
            UserDescription = Reporting.Strings.JupiterLightUnsupportedColorToneChipUserDescription;
        }
    }

    /// <summary>
    /// Reports a hub whose satellites include lights with too-old compatible firmware. The optional
    /// fw string is passed to the base.
    /// </summary>
    [Description("Unsupported Linear Firmware")]
    public class JupiterLinearUnsupportedFirmware : RepairMessageAnyJupiter<LightingHub>
    {
        public JupiterLinearUnsupportedFirmware(LightingHub repairableDevice, string fw = "") :
            base(
                repairableDevice,
                fw,
                "",
                "",
                "",
                "")
        {
            // GetTooOldLights returns a lazy query. Copying it into a list runs the firmware
            // checks once and gives the summary and the loop below the same set of lights.
            var badLights = new List<LightingDevice>(GetTooOldLights(repairableDevice));

            Error = ErrorCondition.MainHubRequiresUpgrade;
            Condition = HubCondition();
            // The summary lists the model names of all too-old lights through
            // DevicesModelsToString, with an empty string as the final argument.
            PartialDescription = string.Format(Reporting.Strings.JupiterLinearUnsupportedFirmwarePartialDescription, LightingHub.DevicesModelsToString(badLights, false, 5, false, true, ""));
            UserDescription = Reporting.Strings.JupiterLightUnsupportedColorToneChipUserDescription;
            // Appends one formatted line per too-old light, giving its satellite path and model
            // number. If no light qualifies, the full description keeps its prior value.
            foreach (var light in badLights)
            {
                FullDescription += string.Format(Reporting.Strings.JupiterLinearUnsupportedFirmwareFullDescription, light.SatellitePath, light.CalculatedModelNumber());
            }
        }

        /// <summary>
        /// Filters the hub's satellites, in the order SatellitesSortedByPlacement provides, down to
        /// those IsTooOld flags.
        /// </summary>
        private IEnumerable<LightingDevice> GetTooOldLights(LightingHub repairableDevice)
        {
            var query = repairableDevice.SatellitesSortedByPlacement;
            return query.Where(sat => IsTooOld(sat));
        }

        private static bool IsTooOld(LightingDevice sat)
        {
            // Looks up the compatible firmware version for this satellite by its path through
            // KLTrack.
            KLTypes.FirmwareVersion ver = KLTrack.LightCompatRange(sat.SatellitePath);
            // The threshold is built as major 1, minor 2, comm type 0. A light counts as too old
            // when FWIsLessOrEqualThan reports that its compatible version is at or below this
            // threshold.
            KLTypes.FirmwareVersion chk = new KLTypes.FirmwareVersion();
            chk.Major = 1;
            chk.Minor = 2;
            chk.CommType = 0;
            return KLTrack.FWIsLessOrEqualThan(ver, chk);
        }
    }

    /// <summary>
    /// Device-bound counterpart to the firmware-not-found message above. It uses the same
    /// SatelliteNoCompatFirmware error kind.
    /// </summary>
    [Description("No Firmware Available")]
    public class JupiterLightNoFirmware<RepairableDevice> : RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : Device
    {
        public JupiterLightNoFirmware(RepairableDevice repairableDevice, string chipType = "") :
            base(
                repairableDevice,
                chipType,
                "",
                "",
                "",
                "")
        {
            Error = ErrorCondition.SatelliteNoCompatFirmware;
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLightNoFirmwarePartialDescription;
            FullDescription = string.Format(Reporting.Strings.JupiterLightNoFirmwareFullDescription, repairableDevice.CalculatedModelNumber());
            UserDescription = Reporting.Strings.JupiterLightNoFirmwareUserDescription;
        }
    }

    /// <summary>
    /// Wrong-emitter report that also carries a solution device and a solution index, which callers
    /// can read back or change through the properties.
    /// </summary>
    [Description("Incompatible Device")]
    public class JupiterLightWrongEmitter<RepairableDevice> : RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : Device
    {
        /// <summary>
        /// Backing field for Solution. The constructor sets it to the device being reported.
        /// </summary>
        Device mSolution;
        /// <summary>
        /// Backing field for SolutionIndex. It holds the constructor's index shifted up by one.
        /// </summary>
        int mSolutionIndex;

        public JupiterLightWrongEmitter(RepairableDevice repairableDevice, string chipType = "", int solutionIndex = -1) :
            base(
                repairableDevice,
                chipType,
                "",
                "",
                "",
                "")
        {
            Error = ErrorCondition.IncompatibleFirmwareDevice;
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLightWrongEmitterPartialDescription;
            FullDescription = string.Format(Reporting.Strings.JupiterLightWrongEmitterFullDescription, repairableDevice.CalculatedModelNumber());
            UserDescription = Reporting.Strings.JupiterLightWrongEmitterUserDescription;
            // The stored index is the argument plus one. The default of -1 becomes 0, and an
            // argument of 2 becomes 3.
            SolutionIndex = solutionIndex + 1;
            // The solution starts out as the reported device itself. The public setter lets
            // callers replace it afterwards.
            Solution = repairableDevice;
        }

        public Device Solution
        {
            get { return mSolution; }
            set { mSolution = value; }
        }

        public int SolutionIndex
        {
            get { return mSolutionIndex; }
            set { mSolutionIndex = value; }
        }

        /// <summary>
        /// Replaces both the summary and the full description with the same caller-supplied text.
        /// The user description and the solution fields are left unchanged.
        /// </summary>
        public void OverwriteMessages(string message)
        {
            PartialDescription = message;
            FullDescription = message;
        }
    }

    /// <summary>
    /// Temperature-limit report. The constructor fills only the summary, the detail and the user
    /// text.
    /// </summary>
    [Description("Dimmer Temperature Limit")]
    public class JupiterLightTemperatureLimit<RepairableDevice> : RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : Device
    {
        public JupiterLightTemperatureLimit(RepairableDevice repairableDevice, string chipType = "") :
            base(
                repairableDevice,
                chipType,
                "",
                "",
                "",
                "")
        {
            Condition = HubCondition();
            // The summary is a fixed resource string. The detail is formatted with the model
            // number.
            PartialDescription = Reporting.Strings.JupiterLightTemperatureLimitPartialDescription;
            FullDescription = string.Format(Reporting.Strings.JupiterLightTemperatureLimitFullDescription, repairableDevice.CalculatedModelNumber());
            UserDescription = Reporting.Strings.JupiterLightTemperatureLimitUserDescription;
        }
    }

    /// <summary>
    /// Hardware-error report, formatted the same way as the temperature-limit message.
    /// </summary>
    [Description("Dimmer Hardware Error")]
    public class JupiterLightHardwareError<RepairableDevice> : RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : Device
    {
        public JupiterLightHardwareError(RepairableDevice repairableDevice, string chipType = "") :
            base(
                repairableDevice,
                chipType,
                "",
                "",
                "",
                "")
        {
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLightHardwareErrorPartialDescription;
            FullDescription = string.Format(Reporting.Strings.JupiterLightHardwareErrorFullDescription, repairableDevice.CalculatedModelNumber());
            UserDescription = Reporting.Strings.JupiterLightHardwareErrorUserDescription;
        }
    }

    /// <summary>
    /// Hub-only hardware error. Both summary and detail are formatted with the hub's serial number
    /// rather than its model number.
    /// </summary>
    [Description("Hardware Error")]
    public class JupiterLightAllRedError: RepairMessageAnyJupiter<LightingHub>
    {
        public JupiterLightAllRedError(LightingHub repairableDevice):
            base(
                repairableDevice,
                "",
                "",
                "",
                "",
                "")
        {
            Condition = HubCondition();
            PartialDescription = string.Format(Reporting.Strings.JupiterLightAllRedErrorPartialDescription, repairableDevice.SerialNumber);
            FullDescription = string.Format(Reporting.Strings.JupiterLightAllRedErrorFullDescription, repairableDevice.SerialNumber);
            // A repair description is set here, while the repair title and indeterminate texts are
            // left to the base.
            RepairDescription = Reporting.Strings.JupiterLightAllRedErrorRepairDescription;
            UserDescription = Reporting.Strings.JupiterLightUnsupportedColorToneChipUserDescription;
            RepairReportSuccessDescription = string.Format(Reporting.Strings.JupiterLightAllRedErrorRepairReportSuccessDescription);
            RepairReportFailureDescription = string.Format(Reporting.Strings.JupiterLightAllRedErrorRepairReportFailureDescription);
        }
    }

    /// <summary>
    /// CPU communication report whose detail includes the device's protocol identifiers.
    /// </summary>
    [Description("CPU Communication Issue")]
    public class JupiterLightCPUCommunicationIssue<RepairableDevice> : RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : Device
    {
        public JupiterLightCPUCommunicationIssue(RepairableDevice repairableDevice, string chipType = "") :
            base(
                repairableDevice,
                chipType,
                "",
                "",
                "",
                "")
        {
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLightCPUCommunicationIssuePartialDescription;
            // Format arguments are ClientCode, then MessageIdentifier, then model number, so the
            // resource string's placeholders must follow that order.
            FullDescription = string.Format(Reporting.Strings.JupiterLightCPUCommunicationIssueFullDescription, repairableDevice.ClientCode, repairableDevice.MessageIdentifier, repairableDevice.CalculatedModelNumber());
            UserDescription = Reporting.Strings.JupiterLightCPUCommunicationIssueUserDescription;
        }
    }

    [Description("Unexpected Error")]
    public class JupiterLightUnexpectedError<RepairableDevice> : RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : Device
    {
        public JupiterLightUnexpectedError(RepairableDevice repairableDevice, string chipType = "") :
            base(
                repairableDevice,
                chipType,
                "",
                "",
                "",
                "")
        {
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLightUnexpectedErrorPartialDescription;
            // The detail carries the ClientCode and model number, without the message identifier
            // used by the CPU communication message.
            FullDescription = string.Format(Reporting.Strings.JupiterLightUnexpectedErrorFullDescription, repairableDevice.ClientCode, repairableDevice.CalculatedModelNumber());
            UserDescription = Reporting.Strings.JupiterLightUnexpectedErrorUserDescription;
        }
    }
    /// <summary>
    /// Update-needed report. Only the summary and user text are set, with no device data in either.
    /// </summary>
    [Description("Firmware Update Needed")]
    public class JupiterLightNeedsUpdate<RepairableDevice> : RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : Device
    {
        public JupiterLightNeedsUpdate(RepairableDevice repairableDevice, string chipType = "") :
            base(
                repairableDevice,
                chipType,
                "",
                "",
                "",
                "")
        {
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLightNeedsUpdatePartialDescription;
            UserDescription = Reporting.Strings.JupiterLightNeedsUpdateUserDescription;
        }
    }

    [Description("Emitter Hardware Error")]
    public class JupiterLightEmitterHardwareError<RepairableDevice> : RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : Device
    {
        /// <summary>
        /// The output value passed here is the only data placed in the full description. The model
        /// number is not included.
        /// </summary>
        public JupiterLightEmitterHardwareError(RepairableDevice repairableDevice, uint outputValue):
            base(
                repairableDevice,
                "",
                "",
                "",
                "",
                "")
        {
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLightEmitterHardwareErrorPartialDescription;
            UserDescription = Reporting.Strings.JupiterLightEmitterHardwareErrorUserDescription;
            FullDescription = string.Format(Reporting.Strings.JupiterLightEmitterHardwareErrorFullDescription, outputValue);
        }
    }

    /// <summary>
    /// Emergency-mode report. Like the update and publish messages, it sets only the summary and
    /// user text.
    /// </summary>
    [Description("In Emergency Mode")]
    public class JupiterLightEmergencyRepair<RepairableDevice> : RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : Device
    {
        public JupiterLightEmergencyRepair(RepairableDevice repairableDevice) :
            base(
                repairableDevice,
                "",
                "",
                "",
                "",
                "")
        {
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLightEmergencyRepairPartialDescription;
            UserDescription = Reporting.Strings.JupiterLightEmergencyRepairUserDescription;
        }
    }

    /// <summary>
    /// Publish-needed report. The optional chip type reaches only the base constructor.
    /// </summary>
    [Description("Device Needs Publish")]
    public class JupiterLightNeedsPublish<RepairableDevice> : RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : Device
    {
        public JupiterLightNeedsPublish(RepairableDevice repairableDevice, string chipType = "") :
            base(
                repairableDevice,
                chipType,
                "",
                "",
                "",
                "")
        {
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLightNeedsPublishPartialDescription;
            UserDescription = Reporting.Strings.JupiterLightNeedsPublishUserDescription;
        }
    }

    [Description("Replacement Device Firmwareware Out of Date")]
    public class JupiterLightReplacementOutOfDate<RepairableDevice> : RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : Device
    {
        /// <summary>
        /// The two version strings are taken as text and formatted into the detail after the model
        /// number, current version first and replaced version second.
        /// </summary>
        public JupiterLightReplacementOutOfDate(RepairableDevice repairableDevice, string currentVersion, string replacedVersion) :
            base(
                repairableDevice,
                "",
                "",
                "",
                "",
                "")
        {
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLightReplacementOutOfDatePartialDescription;
            UserDescription = Reporting.Strings.JupiterLightReplacementOutOfDateUserDescription;
            FullDescription = string.Format(Reporting.Strings.JupiterLightReplacementOutOfDateFullDescription, repairableDevice.CalculatedModelNumber(), currentVersion, replacedVersion);
        }
    }

    [Description("Incompatible Replacement Device")]
    public class JupiterLightReplacementIncompatible<RepairableDevice> : RepairMessageAnyJupiter<RepairableDevice>
        where RepairableDevice : Device
    {
        /// <summary>
        /// This constructor uses the single-argument base overload, unlike the other device
        /// messages in this file, which pass five strings.
        /// </summary>
        public JupiterLightReplacementIncompatible(RepairableDevice repairableDevice, RepairableDevice replacedDevice) :
            base(
                repairableDevice)
        {
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLightReplacementIncompatiblePartialDescription;
            // Keypad devices get the faceplate-specific user text. Every other device gets the
            // general incompatible-replacement text.
            if (repairableDevice is ButtonKeypadDevice)
                UserDescription = Reporting.Strings.JupiterLightReplacementIncompatibleUserFaceplateDescription;
            else
                UserDescription = Reporting.Strings.JupiterLightReplacementIncompatibleUserDescription;
            // The full description is a fixed resource string with no device data.
            FullDescription = Reporting.Strings.JupiterLightReplacementIncompatibleFullDescription;
        }
    }

    #endregion

    #region Lamp Firmware

    /// <summary>
    /// Lamp firmware patch state message with no device. The base receives an empty message and
    /// null.
    /// </summary>
    [Description("Lamp Patch Required")]
    public class JupiterLampFirmwarePatchRequired : RepairMessageHub
    {
        public JupiterLampFirmwarePatchRequired():
            base("", null)
        {
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLampFirmwarePatchRequiredPartialDescription;
            UserDescription = "";
            // The full description copies the summary, so both show the same text. The user text
            // is deliberately blank.
            FullDescription = PartialDescription;
        }
    }

    /// <summary>
    /// In-progress patch state, built the same way as the patch-required message.
    /// </summary>
    [Description("Lamp Patch In Progress")]
    public class JupiterLampFirmwarePatchInProgress : RepairMessageHub
    {
        public JupiterLampFirmwarePatchInProgress():
            base("", null)
        {
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLampFirmwarePatchInProgressPartialDescription;
            UserDescription = "";
            FullDescription = PartialDescription;
        }
    }

    /// <summary>
    /// Patch-failure state. It has the same structure as the other patch state messages, with only
    /// the summary resource differing.
    /// </summary>
    [Description("Lamp Patch Failed")]
    public class JupiterLampFirmwarePatchFailure : RepairMessageHub
    {
        public JupiterLampFirmwarePatchFailure():
            base("", null)
        {
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLampFirmwarePatchFailurePartialDescription;
            UserDescription = "";
            FullDescription = PartialDescription;
        }
    }

    /// <summary>
    /// Critical-failure patch state. Summary and full description are identical.
    /// </summary>
    [Description("Lamp Patch Critical Failure")]
    public class JupiterLampFirmwarePatchCriticalFailure : RepairMessageHub
    {
        public JupiterLampFirmwarePatchCriticalFailure() :
            base("", null)
        {
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLampFirmwarePatchCriticalFailurePartialDescription;
            UserDescription = "";
            FullDescription = PartialDescription;
        }
    }

    /// <summary>
    /// Patch-query failure state, following the same pattern as the other patch state messages.
    /// </summary>
    [Description("Lamp Patch Query Failed")]
    public class JupiterLampFirmwarePatchQueryFailure : RepairMessageHub
    {
        public JupiterLampFirmwarePatchQueryFailure() :
            base("", null)
        {
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLampFirmwarePatchQueryFailurePartialDescription;
            UserDescription = "";
            FullDescription = PartialDescription;
        }
    }

    /// <summary>
    /// Keypad faceplate connection failure. Its summary is the only text in this region that
    /// includes a device's data.
    /// </summary>
    [Description("Could not connect to the Keypad Faceplate")]
    public class JupiterLampFirmwareError : RepairMessageHub
    {
        public JupiterLampFirmwareError(ButtonKeypadDevice device) :
            base("", null)
        {
            Condition = HubCondition();
            // The keypad's name is inserted by concatenating it between two resource strings, so
            // the sentence order is fixed by this code rather than by a format string.
            PartialDescription = Reporting.Strings.JupiterLampFirmwareErrorPartialDescription + device.Name + Reporting.Strings.JupiterLampFirmwareErrorPartialDescription2;
            UserDescription = "";
            // The full description is set empty here, instead of copying the summary as the patch
            // state messages do.
            FullDescription = "";
        }
    }
    /// <summary>
    /// Stock firmware upgrade refusal. It is built the same way as the patch state messages, with
    /// the summary copied into the full description.
    /// </summary>
    [Description("Upgrade Not Supported")]
    public class JupiterLampFirmwareStockFail : RepairMessageHub
    {
        public JupiterLampFirmwareStockFail() :
            base("", null)
        {
            Condition = HubCondition();
            PartialDescription = Reporting.Strings.JupiterLampFirmwareStockFailPartialDescription;
            UserDescription = "";
            FullDescription = PartialDescription;
        }
    }

    #endregion
}
