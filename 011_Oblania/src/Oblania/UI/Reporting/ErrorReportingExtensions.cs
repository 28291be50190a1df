/*
 * Builds three display texts for an error condition about one device and packs them into an
 * ErrorReporter: a short prefix, a longer piece of advice, and a detailed log message. The
 * extension overloads on Error and Error<T> pull out the condition, target and description. They,
 * and the ErrorStringFormat overload, all funnel into the four-argument GetErrorStrings, which
 * does the real work. That method first requires the context object to be a Device, then switches
 * on the condition and, for some conditions, on the ReportingContext to choose the wording.
 * Device-specific facts come from the device itself: its detail string, name, serial number, last
 * failed message and status, and provisioned lamps.
 */
namespace Oblania.UI.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Data;
    using Data.Entities;
    using Data.Services;
    using global::Oblania.Controller;
    using global::Oblania.Utils;
    using Utils.Reporting;

    /// <summary>
    /// Deprecated extension class for quickly generating error reports from an error code. The Error classes now contain
    /// type specific messages, so use the messages on the appropriate Error type (<see cref="UnexpectedError{T}"/>) etc. instead.
    /// </summary>
    [Obsolete("Directly use .LogMessage/.LongMessage/etc. on Error itself!")]
    public static class ErrorReportingExtensions
    {
        /// <summary>
        /// Combined form of Error.GetErrorStrings(this ErrorCondition error) and Error.GetErrorStrings(this ErrorCondition error, object deviceContext).
        /// </summary>
        /// <param name="error">The error to report.</param>
        /// <returns>The reporter to display the error with.</returns>
        public static ErrorReporter GetErrorStrings(this Error error)
        {
            // A plain Error has no target, so null is passed as the device context. The central
            // method's Device check then always returns the "Invalid device context" reporter for
            // this overload, and the description never reaches the default branch.
            return GetErrorStrings(error.ErrorCondition, ReportingContext.Unspecified, null, error.Description);
        }

        /// <summary>
        /// Combined form of Error.GetErrorStrings(this ErrorCondition error) and Error.GetErrorStrings(this ErrorCondition error, object deviceContext).
        /// </summary>
        /// <typeparam name="T">The device type of the error.</typeparam>
        /// <param name="error">The error to report.</param>
        /// <returns>The reporter to display the error with.</returns>
        public static ErrorReporter GetErrorStrings<T>(this Error<T> error) where T : Device
        {
            // Uses ReportingContext.Unspecified. The brownout and GPhy cases only fill texts for
            // listed contexts, so with Unspecified their prefix and long message stay empty. GPhy
            // also leaves its log text empty.
            return GetErrorStrings(error.ErrorCondition, ReportingContext.Unspecified, error.Target, error.Description);
        }

        /// <summary>
        /// Combined form of Error.GetErrorStrings(this ErrorCondition error) and Error.GetErrorStrings(this ErrorCondition error, object deviceContext).
        /// </summary>
        /// <typeparam name="T">The device type of the error.</typeparam>
        /// <param name="error">The error to report.</param>
        /// <param name="context">The context of the error.</param>
        /// <returns>The reporter to display the error with.</returns>
        public static ErrorReporter GetErrorStrings<T>(this Error<T> error, ReportingContext context) where T : Device
        {
            // Same as the overload above but keeps the caller's context. This lets the
            // context-dependent cases produce their screen-specific wording.
            return GetErrorStrings(error.ErrorCondition, context, error.Target, error.Description);
        }

        /// <summary>
        /// The texts of an error condition in the given format; Detailed words them as the devices
        /// screen does.
        /// </summary>
        public static ErrorReporter GetErrorStrings(ErrorCondition error, ErrorStringFormat format, object deviceContext, string message = "")
        {
            // Only ErrorStringFormat.Detailed maps to ReportingContext.Devices; every other format
            // value becomes Unspecified, with the empty-text effects noted for that context.
            return GetErrorStrings(error, format == ErrorStringFormat.Detailed ? ReportingContext.Devices : ReportingContext.Unspecified, deviceContext, message);
        }

        /// <summary>
        /// Generates the the diagnostic messages for an error condition. With no device context, this method will display
        /// only the most generic error information possible.
        /// </summary>
        /// <param name="error">The error to report.</param>
        /// <param name="context">The context of the error.</param>
        /// <param name="deviceContext">The mixed device to contextualize the error to (may be null).</param>
        /// <param name="message">If specified, the basic message for the error.</param>
        /// <returns>The reporter to display the error with.</returns>
        [Obsolete("Method deprecated. Please do not call this directly -- use the GetErrorStrings extension method of IError instead.")]
        public static ErrorReporter GetErrorStrings(ErrorCondition error, ReportingContext context, object deviceContext, string message = "")
        {
            // All three texts start empty, and each case fills only some of them. Any text a case
            // leaves alone reaches the reporter as an empty string; for example, UnsupportedK3150
            // sets no long message.
            string prefix = "";
            string longMessage = "";
            string message2 = "";

            // The "as" cast gives null both for a null context and for any object that is not a
            // Device, so both end in the early return below.
            Device device = deviceContext as Device;

            if (device == null)
            {
                string invalidDeviceStr = "Invalid device context during error reporting.";
                // No exception is thrown here. The same text goes into the prefix and the log
                // message, and the long message is left empty.
                return new ErrorReporter(error, invalidDeviceStr, "", invalidDeviceStr);
            }

            // Several cases throw a plain Exception when handed a device type they do not handle.
            // Those exceptions leave this method instead of becoming a reporter, so callers
            // passing mixed devices must be ready for them.
            switch (error)
            {
                case ErrorCondition.HardwareLineBrownoutWarnSource:
                    // Stays null when the device is a linear lamp; the later checks on satellite
                    // == null use that to tell which of the two inputs was given.
                    Satellite satellite = null;
                    IEnumerable<Lamp> brownedOut;
                    // On a satellite, every provisioned lamp in brownout is listed. A linear lamp
                    // lists only itself. Any other device throws.
                    if (device.DeviceType == Controller.Controller.DeviceTypes.Satellite)
                    {
                        satellite = device as Satellite;
                        // The query is deferred, so BrownoutState is read each time brownedOut is
                        // enumerated, both in the log loop and in the position string below.
                        brownedOut = (from x in satellite.ProvisionedLamps where x.BrownoutState select x);
                    }
                    else if (device is Lamp && (device as Lamp).LampType == LampType.Linear)
                    {
                        brownedOut = new List<Lamp>() { device as Lamp };
                    }
                    else
                    {
                        throw new Exception("Line condition error is only for satellites and linear");
                    }

                    // The satellite's own brownout line is written before the per-lamp lines. It
                    // is only written when the device itself is a satellite in brownout.
                    if (satellite != null && satellite.BrownoutState)
                    {
                        message2 += string.Format("Brownout detected on \n {0}", satellite.GenerateDetailString());
                    }

                    foreach (var l in brownedOut)
                    {
                        // Each lamp line names the lamp, its Channel as the position, and its
                        // owning satellite, and ends with a newline.
                        message2 += string.Format("Brownout detected on {0} at position {1} on {2}\n", l.GenerateDetailString(), l.Channel, l.Satellite.GenerateDetailString());
                    }

                    switch (context)
                    {
                        case ReportingContext.Devices:
                            prefix = "Invalid power line conditions detected on ";
                            // When the satellite itself is not in brownout, or the input was a
                            // linear lamp, the message names the affected lamps by position and
                            // takes the satellite from the first of them. For example, a single
                            // linear lamp gives "Invalid power line conditions detected on <its
                            // position> on <its satellite's name>."; a satellite in brownout gives
                            // just its name.
                            if (satellite == null || !satellite.BrownoutState)
                            {
                                satellite = brownedOut.FirstOrDefault().Satellite;
                                prefix += string.Format("{0} on {1}.", DeviceEntityHelper.LinearsToPositionString(brownedOut, false, 5, false, true), satellite.Name);
                            }
                            else
                            {
                                prefix += string.Format("{0}.", satellite.Name);
                            }
                            longMessage = "Please check the circuit and then run the Design Studio Diagnostics to verify the issue is resolved.";
                            break;

                        // These three screens are already scoped to one satellite, so the wording
                        // says "this satellite" instead of naming it, and the advice is to rerun
                        // Diagnostics.
                        case ReportingContext.SatelliteSubmenu:
                        case ReportingContext.IndividualLightControl:
                        case ReportingContext.ColorGallery:
                            prefix = "Invalid power line conditions detected on ";
                            if (satellite == null || !satellite.BrownoutState)
                            {
                                satellite = brownedOut.FirstOrDefault().Satellite;
                                prefix += string.Format("{0} on this satellite.", DeviceEntityHelper.LinearsToPositionString(brownedOut, false, 5, false, true), satellite.Name);
                            }
                            else
                            {
                                prefix += string.Format("this satellite.");
                            }
                            longMessage = "Please check the circuit and then rerun Diagnostics to verify the issue is resolved.";
                            break;
                    }

                    break;

                // Worked example: NumLinearOnNetwork = 45 asks the user to remove the additional 5
                // linear. The limit of 40 is written as a literal both in the prefix and in the
                // subtraction, so the two must change together.
                case ErrorCondition.SatelliteTooManyLinear:
                    Satellite sat = device as Satellite;
                    message2 += string.Format("User tried to provision a linear run with {0} ft on {1}", sat.NumLinearOnNetwork, sat.GenerateDetailString());
                    prefix += string.Format("40 is the maximum number of linear in one run.");
                    longMessage += string.Format("Please remove the additional {0} linear, power cycle the satellite, wait 2 minutes for initialization, and then refresh the discovered list.", sat.NumLinearOnNetwork - 40);
                    break;

                // Unlike the too-many-linear case, this one checks the cast and throws for
                // anything that is not a Satellite.
                case ErrorCondition.SatelliteStillInitializing:
                    var initializingSat = device as Satellite;
                    if (initializingSat == null)
                    {
                        throw new Exception("SatelliteStillInitializing error is for satellites only");
                    }
                    message2 += string.Format("User tried to provision before first round of linear discovery finished on {0}", initializingSat.GenerateDetailString());
                    prefix += string.Format("{0} is still initializing.", initializingSat.Name);
                    longMessage += string.Format("If this satellite has attached linear please wait up to 2 minutes and then refresh the discovered device list. Otherwise, disregard this.");
                    break;

                case ErrorCondition.CommunicationLost:
                    // The log text carries the device's last failed message and failure status, so
                    // it is only as current as those properties are when this runs.
                    message2 += string.Format("Message {0} failed with status {1} on {2}.", device.LastFailedMessage, device.LastFailureStatus, device.GenerateDetailString());
                    // Linears get satellite-specific advice on range and power cycling,
                    // while every other device gets generic advice.
                    if (device is Lamp && (device as Lamp).LampType == LampType.Linear)
                    {
                        prefix += string.Format("Failed to communicate with your linear ({0})", device.Name);
                        longMessage += string.Format("Make sure the linear run is wired correctly and you are within range of the satellite and try again. If the problem persists, try power cycling the satellite.");
                    }
                    else
                    {
                        prefix += string.Format("Failed to communicate with your device ({0}).", device.Name);
                        longMessage += string.Format("Make sure you are within range and try again. If this problem persists, try power cycling the device.");
                    }

                    break;

                case ErrorCondition.UnsupportedK3150:
                    message2 += string.Format("Unsupported K3150 version detected on {0}.", device.GenerateDetailString());
                    prefix += string.Format("Unsupported Color Tune Chip on your satellite. Input line condition monitoring will not be supported for this device.");
                    break;

                case ErrorCondition.LegacyBootloader:
                    message2 += string.Format("Legacy bootloader version found on least one linear attached to {0}", device.GenerateDetailString());
                    prefix += string.Format("At least one linear in the run has an older bootloader. Linear firmware upgrade to this target may take longer than usual.");
                    break;

                // The check is only whether the device implements IImxDevice. Any implementer
                // passes, whatever the exception text says about satellites and keypads, and its
                // ImxVersion goes into the log text.
                case ErrorCondition.CPUTooOld:
                    IImxDevice ixHack = null;
                    if (device is IImxDevice)
                    {
                        ixHack = device as IImxDevice;
                    }

                    if (ixHack == null)
                    {
                        throw new Exception("CPUTooOld error is for satellites and keypads");
                    }
                    message2 += string.Format("Unsupported CPU firmware version {0} on {1}.", ixHack.ImxVersion, device.GenerateDetailString());
                    prefix += string.Format("The CPU firmware on your device does not support firmware upgrades from Tech Tool.");
                    longMessage += string.Format("Contact Oblania Support at support@helpdesk.example or 555.555.0100 to upgrade this device.");
                    break;

                case ErrorCondition.UnsupportedK3150Lamp:
                    message2 += string.Format("Unsupported K3150 version detected on {0}", device.GenerateDetailString());
                    prefix += string.Format("Unsupported Color Tune Chip on your lamp.");
                    longMessage += string.Format("Contact Oblania Support at support@helpdesk.example or 555.555.0100 to upgrade this device.");
                    break;

                // Selects the same lamps as the LinearTooOld constructor does: provisioned lamps
                // whose parsed EmberVersion VersionComparer.IsOlder reports against 1.2.0. If
                // either threshold changes, the other must change with it so both paths agree.
                case ErrorCondition.LinearTooOldError:
                    var targetSatellite = device as Satellite;
                    if (targetSatellite == null)
                    {
                        throw new Exception("LinearTooOld error for satellites only");
                    }

                    var oldDevicePos = new List<Lamp>();
                    foreach (var l in targetSatellite.ProvisionedLamps)
                    {
                        if (VersionComparer.IsOlder(VersionComparer.Parse(l.EmberVersion), new FirmwareVersion { Major = 1, Minor = 2, Patch = 0 }))
                        {
                            oldDevicePos.Add(l);
                            // Each selected lamp adds its own log line, while the prefix lists all
                            // selected lamps together by position through LinearsToPositionString.
                            message2 += string.Format("Old firmware version {0} found on {1}. \n", l.EmberVersion, l.GenerateDetailString());
                        }
                    }

                    prefix += string.Format("Unsupported firmware found on {0}.", DeviceEntityHelper.LinearsToPositionString(oldDevicePos, false, 5, false, true));
                    longMessage += string.Format("Contact Oblania Support at support@helpdesk.example or 555.555.0100 to get replacements.");
                    break;

                case ErrorCondition.FwNotAvailable:
                    message2 += string.Format("No firmware found for {0}", device.GenerateDetailString());
                    prefix += string.Format("There is currently no firmware available for your device.");
                    // Assigning with = here gives the same result as += elsewhere. The strings
                    // start empty, and only one case runs per call.
                    longMessage = string.Format("Verify you are connected to the Internet and reopen Tech Tool.");
                    break;

                case ErrorCondition.DimmerThermalCutoff:
                    message2 += string.Format("{0} detected thermal cutoff", device.GenerateDetailString());
                    prefix += string.Format("This device's dimmer has reached its temperature limit during operation. This may be caused by having too many lamps on the dimmer circuit or by the external temperature being too hot.");
                    longMessage = string.Format("Remove some of the lamps on this circuit.");
                    break;

                case ErrorCondition.DimmerLockError:
                    message2 += string.Format("{0} detected dimmer lock error", device.GenerateDetailString());
                    prefix += string.Format("This device has detected an error with the dimmer.");
                    longMessage += string.Format("Please contact Oblania Support at support@helpdesk.example or 555.555.0100.");
                    break;

                // Texts are only produced for Devices and the two submenu contexts; any other
                // context leaves all three texts empty. The Devices wording names the serial
                // number and offers a Continue or Cancel choice, while the submenu wording only
                // refers to this satellite.
                case ErrorCondition.SatelliteGphyHwError:
                    switch (context)
                    {
                        case ReportingContext.Devices:
                            message2 += string.Format("GPhy HW Error detected on {0}", device.GenerateDetailString());
                            prefix += string.Format("An error was detected on satellite {0}.", device.SerialNumber);
                            longMessage += string.Format("If you do not have any linears connected to this satellite, click Continue to safely provision this satellite. If you do have linears connected to this satellite, click Cancel and contact Oblania Support at support@helpdesk.example or 555.555.0100");
                            break;

                        case ReportingContext.IndividualLightControl:
                        case ReportingContext.SatelliteSubmenu:
                            message2 += string.Format("GPhy HW Error detected on {0}", device.GenerateDetailString());
                            prefix += string.Format("An error was detected on this satellite.", device.SerialNumber);
                            longMessage = string.Format("Please contact Oblania Support at support@helpdesk.example or 555.555.0100.");
                            break;
                    }

                    break;

                case ErrorCondition.CannotCommunicateWithCpu:
                    // The log text records the last failed message and status, as the
                    // CommunicationLost case does, but the user-facing advice is to power cycle
                    // the device.
                    message2 += string.Format("Failed to communicate with the CPU (Message: {0}, Status: {1}) on {2}", device.LastFailedMessage, device.LastFailureStatus, device.GenerateDetailString());
                    prefix += string.Format("An error was detected with the CPU on this device.");
                    longMessage = string.Format("Please power cycle the device to possibly resolve the issue. If the problem persists please contact Oblania Support at support@helpdesk.example or 555.555.0100.");
                    break;

                // No error gives a reporter whose three texts are all empty.
                case ErrorCondition.None:
                    break;

                default:
                    // Concatenating an enum writes its name, or its number if the value is not
                    // defined. The message parameter is only used here, appended after a newline,
                    // and the same text fills all three outputs.
                    string unknownErrorStr = "Unknown or Other error condition (" + error + ")\n" + message;
                    longMessage = unknownErrorStr;
                    message2 = unknownErrorStr;
                    prefix = unknownErrorStr;
                    break;
            }

            // Argument order is prefix, long message, then log message, matching the
            // invalid-context reporter built near the top.
            return new ErrorReporter(error, prefix, longMessage, message2);
        }
    }
}
