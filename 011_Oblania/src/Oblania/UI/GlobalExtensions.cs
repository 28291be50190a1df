/*
 * Builds the three texts of an error report (short, long and full) from an error condition and the
 * object the error came from. The extension overloads on Error and Error.E<T> all call the
 * four-argument GetErrorStrings, which does the work. That method first requires the error object
 * to be a DeviceBase, then switches on the condition code, casts the object to the subtype each
 * case needs, and fills format strings from Reporting.Strings with device details. For
 * DeviceStatus and DeviceIDChange the requested MessageTypes value also decides which texts get
 * filled. No state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

using Oblania.Controller;
using Oblania.Utils;
using Oblania.Utils.Reporting;
using Oblania.Types;
using Oblania.Data;
using Oblania.UI.Reporting;
using System.Collections;


namespace Oblania.UI
{
    /// <summary>
    /// The false argument makes any use of this class a compiler warning rather than an error, so
    /// existing callers still build.
    /// </summary>
    [Obsolete("Directly use .LogMessage/.LongMessage/etc. on Error itself!", false)]
    public static class GlobalExtensions
	{        

        //
        // Specific Management Extensions
        // 
        // e.g. to resolve errors based on their type
        // 

        #region Errors

        public static ErrorStrings GetErrorStrings(this Error err) {
            // Passes null as the error object, so the four-argument method finds no device and
            // returns the generic controller text for every code. Only the code itself is carried
            // into the result.
            return GetErrorStrings(err.Code, Error.MessageTypes.Default, null, err.Extra);
        }


        /// <summary>
        /// The casts to Error reach Code and Extra, while Source supplies the device that picks the
        /// branch. With MessageTypes.Default, a DeviceStatus error gets only its full text here,
        /// because the inner switch fills short and long text only for the other types.
        /// </summary>
        public static ErrorStrings GetErrorStrings<T>(this Error.E<T> err) where T : IErrorSource {
            return GetErrorStrings(((Error)err).Code, Error.MessageTypes.Default, err.Source, ((Error)err).Extra);
        }

        /// <summary>
        /// Same as the overload above, but the caller picks the message types. Only DeviceStatus
        /// and DeviceIDChange read that value.
        /// </summary>
        public static ErrorStrings GetErrorStrings<T>(this Error.E<T> err, Error.MessageTypes msgTypes) where T : IErrorSource {
            return GetErrorStrings(((Error)err).Code, msgTypes, err.Source, ((Error)err).Extra);
        }


        [Obsolete("Method deprecated. Please do not call this directly -- use the GetErrorStrings extension method of IError instead.", false)]
        public static ErrorStrings GetErrorStrings(
            ErrorCondition code,
            Error.MessageTypes msgTypes,
            object errobj,
            string extra = "")
        {
            // All three texts start empty and each case appends to them. Any text a case does not
            // touch stays empty in the result; for example, IncorrectPacket and External leave the
            // long text as "".
            string shorts = "", longs = "", fulls = "";
            // Any error object that is not a DeviceBase, null included, takes the early return.
            // That result has the base controller text as both short and full text and an empty
            // long text, and the code switch never runs.
            var device = errobj as DeviceBase;
            if (device == null)
            {
                var s = Reporting.Strings.US_ControllerErrBase;
                return new ErrorStrings(code, s, "", s);
            }

            switch (code)
            {
                case ErrorCondition.DeviceStatus:
                    {
                        // group stays null unless the error object is a group. The checks further
                        // down use it to choose between group wording and per-device wording.
                        GroupDevice group = null;
                        IEnumerable<PhysicalDevice> devices;
                        // For a group, only the sub-devices flagged IsExtraDevice are reported. A
                        // group with none of them gives an empty sequence and no device blocks.
                        if (device.TheDeviceType == Controller.Controller.DeviceTypes.GROUP)
                        {
                            group = errobj as GroupDevice;
                            devices = group.SubDevices.Where(p => p.IsExtraDevice);
                        }
                        else if (device.TheDeviceType == Controller.Controller.DeviceTypes.BULB &&
                                (errobj as PhysicalDevice).DeviceType == PhysicalDevice.DeviceSubTypes.VDACDIMMER)
                        {
                            devices = new List<PhysicalDevice>()
                            {
                                (errobj as PhysicalDevice)
                            };
                        }
                        else
                        {
                            throw new Exception(Reporting.Strings.US_ControllerBadDevTy);
                        }

                        // The group header goes into the full text only when the group itself is
                        // flagged extra, and it comes before the per-device blocks.
                        if (group != null && group.IsExtraDevice)
                        {
                            fulls += string.Format(Reporting.Strings.US_ControllerStsBlockStartGrp, group.GetDetailsString());
                        }
                        // Adds one status block per device, naming the device, its tag and the
                        // details of its parent controller.
                        foreach (var idev in devices)
                        {
                            fulls += string.Format(Reporting.Strings.US_ControllerStsBlockStart, idev.GetDetailsString(), idev.DeviceTag, idev.ParentController.GetDetailsString());
                        }

                        // Only Full and the three ID/names types build short and long text.
                        // Default and any other value leave both empty, while the device blocks
                        // already added to the full text remain.
                        switch (msgTypes)
                        {
                            case Error.MessageTypes.Full:
                                {
                                    // The short text always starts with the WholeLog string; the
                                    // device or group line is appended after it.
                                    shorts = Reporting.Strings.WholeLog;
                                    if (group == null || !group.IsExtraDevice)
                                    {
                                        // Reuses the group variable to hold the first device's
                                        // parent controller, when there is a device. The Name in
                                        // the format below is then the controller's name.
                                        group = devices.Any() ? devices.First().ParentController : group;
                                        // For a lone device or a non-extra group, the device list
                                        // is rendered by Utilities.ListToString. It is followed by
                                        // the name taken from the first device's parent
                                        // controller.
                                        shorts += String.Format(Reporting.Strings.US_ControllerErrStsBlockStart, Utilities.ListToString(devices, false, 5, false, true, ""), group.Name);
                                    }
                                    else
                                    {
                                        // An extra group is named directly instead of listing its
                                        // devices.
                                        shorts += string.Format(Reporting.Strings.US_ControllerErrStsBlockStartGrp, group.Name);
                                    }
                                    longs = Reporting.Strings.US_ControllerExceptionMessage;
                                }
                                break;
                            // These three types share one branch. It differs from Full only in the
                            // US_Con_ resource strings it uses.
                            case Error.MessageTypes.IDOnly_ShortDevice:
                            case Error.MessageTypes.NamesOnly:
                            case Error.MessageTypes.IDOnly_LongDevice:
                                {
                                    shorts = Reporting.Strings.WholeLog;
                                    if (group == null || !group.IsExtraDevice)
                                    {
                                        group = devices.Any() ? devices.First().ParentController : group;
                                        shorts += String.Format(Reporting.Strings.US_Con_DevErrStsBSt, Utilities.ListToString(devices, false, 5, false, true, ""), group.Name);
                                    }
                                    else
                                    {
                                        // The group wording for these types takes no format
                                        // arguments, so the group is not named in this short text.
                                        shorts += string.Format(Reporting.Strings.US_Con_DevErrStsBStGrp, new object[] { });
                                    }
                                    longs = Reporting.Strings.US_Con_DevExceptionMessage;
                                }
                                break;
                            default: break;
                        }
                    }
                    break;
                // Casts the error object to a group and puts its ID and details into the full
                // text. The long text gets DeviceID minus 40; for example, a DeviceID of 45 yields
                // 5.
                case ErrorCondition.GroupID:
                    {
                        var group = errobj as GroupDevice;
                        fulls += string.Format(Reporting.Strings.US_ControllerIDOnlyStsBlockStart, group.DeviceID, group.GetDetailsString());
                        shorts += string.Format(Reporting.Strings.US_ControllerIDOnlyShortMessage, new object[] { });
                        longs += string.Format(Reporting.Strings.US_ControllerIDOnlyLongMessage, group.DeviceID - 40);
                    }
                    break;
                case ErrorCondition.GroupNames:
                    {
                        // Unlike the GroupID case, this cast is checked, and a non-group throws
                        // the bad-device-type message.
                        var group = errobj as GroupDevice;
                        if (group == null)
                        {
                            throw new Exception(Reporting.Strings.US_ControllerBadDevTy);
                        }
                        fulls += string.Format(Reporting.Strings.US_ControllerNamesOnlyStsBlockStartGrp, group.GetDetailsString());
                        shorts += string.Format(Reporting.Strings.US_ControllerNamesOnlyShortMessage, group.Name);
                        longs += string.Format(Reporting.Strings.US_ControllerNamesOnlyLongMessage, new object[]{});

                    }
                    break;
                case ErrorCondition.PingResults:
                    {
                        // The full text carries the device's reported status and its status report
                        // count. Physical devices of subtype VDACDIMMER get their own short and
                        // long wording, and all other devices share the generic bulb wording.
                        fulls += string.Format(Reporting.Strings.US_BulbReturnCount_prompt, device.ReportedStatus, device.BulbStatusReportCount, device.GetDetailsString());
                        // The is test runs before the cast, so a device that is not a
                        // PhysicalDevice goes to the else branch.
                        if (errobj is PhysicalDevice && (errobj as PhysicalDevice).DeviceType == PhysicalDevice.DeviceSubTypes.VDACDIMMER)
                        {
                            shorts += string.Format(Reporting.Strings.US_Bulb_Return_Coun_shortwn, device.Name);
                            longs += string.Format(Reporting.Strings.US_BulbReturnCount_longpt, new object[] {});
                        }
                        else
                        {
                            shorts += string.Format(Reporting.Strings.US_BulbReturnCount_short, device.Name);
                            longs += string.Format(Reporting.Strings.US_BulbReturnCount_long, new object[] {});
                        }
                    }
                    break;
                // IncorrectPacket and External fill only the full and short texts.
                case ErrorCondition.IncorrectPacket:
                    {
                        fulls += string.Format(Reporting.Strings.US_ControllerInvPacketStsBlockStart, device.GetDetailsString());
                        shorts += String.Format(Reporting.Strings.US_Invalid_paySlip_shortrke, new object[] {});

                    }
                    break;
                case ErrorCondition.External:
                    {
                        fulls += string.Format(Reporting.Strings.US_ControllerExternalStsBlockStart, device.GetDetailsString());
                        shorts += string.Format(Reporting.Strings.US_Controller_Exte_msag_short, new object[] {});
                    }
                    break;
                case ErrorCondition.UnknownSensorType:
                    {
                        // Needs a SensorDevice, whose SensorID appears in the full text; any other
                        // device throws.
                        var sensor = errobj as SensorDevice;
                        if (sensor == null)
                        {
                            throw new Exception(Reporting.Strings.US_ControllerBadDevTy);
                        }
                        fulls += String.Format(Reporting.Strings.US_Controllers_sa_ype_UknSe_StsBlSt, sensor.SensorID, device.GetDetailsString());
                        shorts += String.Format(Reporting.Strings.US_ControllerUnknwSensType_short, new object[] {});
                        // The long text uses the same resource as the CMD254 case.
                        longs += String.Format(Reporting.Strings.US_cnosuexotin_ls, new object[] {});
                    }
                    break;
                case ErrorCondition.CMD254:
                    {
                        fulls += String.Format(Reporting.Strings.US_Controller_Cm_4ErtsrBlokt, device.GetDetailsString());
                        shorts += String.Format(Reporting.Strings.US_ControllerCMD254ErorMessag_shrs, new object[] {});
                        longs += String.Format(Reporting.Strings.US_cnosuexotin_ls, new object[] {});
                    }
                    break;
                case ErrorCondition.MismatchedGroupMembers:
                    {
                        // Requires a group and checks the firmware of each of its sub-devices.
                        var groupdevs = errobj as GroupDevice;
                        if (groupdevs == null)
                        {
                            throw new Exception(Reporting.Strings.US_ControllerBadDevTy);
                        }
                        var devsnotingroup = new List<PhysicalDevice>();
                        foreach (var dev in groupdevs.SubDevices)
                        {
                            var version = VersionUtils.ParseVersion(dev.FirmwareRevision);
                            // The minimum firmware is 1.2.0, built on each pass. Each sub-device
                            // that VersionUtils.IsOlderThan reports as older than it is collected,
                            // and its revision and details are appended to the full text.
                            var minimum = new FirmwareVersion();
                            minimum.Major = 1;
                            minimum.Minor = 2;
                            minimum.Build = 0;
                            if (VersionUtils.IsOlderThan(version, minimum))
                            {
                                devsnotingroup.Add(dev);
                                fulls += string.Format(Reporting.Strings.US_No_Gues_Controler_StBl,
                                    dev.FirmwareRevision,
                                    dev.GetDetailsString());
                            }
                        }
                        // The short text lists the collected devices. It is built even when the
                        // list is empty.
                        shorts += string.Format(Reporting.Strings.US_Cns_Grop_De_msub_shrtrMrbherstxg, Utilities.ListToString(devsnotingroup,false,5,false,true,""));
                        longs += string.Format(Reporting.Strings.US_ControlerLong, new object[] { });
                    }
                    break;
                // BadCommandBytes, StaleController and TimeoutError follow one pattern: device
                // details in the full text and fixed short and long texts.
                case ErrorCondition.BadCommandBytes:
                    {
                        fulls += String.Format(Reporting.Strings.US_ControllerBadByteCommandStsBlockStart, device.GetDetailsString());
                        shorts += String.Format(Reporting.Strings.US_Controlers_S_x_dus_shortBrtsrffd, new object[] { });
                        longs += String.Format(Reporting.Strings.US_Co_Lan_Contretlgdutr, new object[] { });
                    }
                    break;
                case ErrorCondition.StaleController:
                    {
                        fulls += String.Format(Reporting.Strings.US_ControllerStaleControllerStsBlockStart, device.GetDetailsString());
                        shorts += String.Format(Reporting.Strings.US_ControlleStaleControlshrDewsspras, new object[] { });
                        longs += String.Format(Reporting.Strings.US_Controlle_ST_lus_HucklHeadong, new object[] { });
                    }
                    break;
                case ErrorCondition.TimeoutError:
                    {
                        fulls += string.Format(Reporting.Strings.US_ControllerTimeoutStsBlockStart, device.GetDetailsString());
                        shorts += string.Format(Reporting.Strings.US_ControllerTimeoutErrorMessage_srt, new object[] { });
                        longs += string.Format(Reporting.Strings.US_ControllerTimeoutErrorMessage_lng, new object[] { });

                    }
                    break;
                // The texts depend on the message types: Full and the two IDOnly types fill all
                // three. NamesOnly, Default and any other value leave all three empty.
                case ErrorCondition.DeviceIDChange:
                    {
                        switch (msgTypes)
                        {
                            case Error.MessageTypes.Full:
                                {
                                    fulls += string.Format(Reporting.Strings.US_ControllerDeviceChangeStsBlockStart, device.GetDetailsString());
                                    // The short text names the device by its DeviceIdentifier
                                    // rather than its Name.
                                    shorts += string.Format(Reporting.Strings.US_Controller_DeviceChaMe_shortegs, device.DeviceIdentifier);
                                    longs += String.Format(Reporting.Strings.US_ContrDeviceeCaMmebMhhsWn, new object[] { });
                                }
                                break;
                            case Error.MessageTypes.IDOnly_ShortDevice:
                            case Error.MessageTypes.IDOnly_LongDevice:
                                {
                                    fulls += string.Format(Reporting.Strings.US_ControllerDeviceChangeStsBlockStart, device.GetDetailsString());
                                    shorts += string.Format(Reporting.Strings.US_Controller_Fimwareha_short_ChWgs, device.DeviceIdentifier);
                                    longs += string.Format(Reporting.Strings.US_ControllerTimeoutErrorMessage_lng, new object[] { });
                                }
                                break;
                            default: break;
                        }
                    }
                    break;
                case ErrorCondition.UnknownPower:
                    {
                        // Takes the same status, report count and details arguments as
                        // PingResults, but uses the unknown-power resources.
                        fulls += string.Format(Reporting.Strings.US_ControllerUnkownPowSts, device.ReportedStatus, device.BulbStatusReportCount, device.GetDetailsString());
                        shorts += string.Format(Reporting.Strings.US_Controlere_Pow_UnkPr_shgt, new object[] { });
                        longs += string.Format(Reporting.Strings.US_CErekUn_WowCrRPAhed, new object[] { });
                    }
                    break;
                // Returns all three texts empty while still recording the code.
                case ErrorCondition.None:
                    break;
                default:
                    {
                        // Any condition without its own case puts one identical text in all three
                        // slots. It joins the unknown-error prefix, the code as text and the extra
                        // string, which defaults to "" when the caller omits it. This branch is
                        // the only one that reads extra.
                        string all = Reporting.Strings.US_Global_UnknowErr + code + Reporting.Strings.US_Global_UnknowErrExtra + extra;
                        longs = all;
                        shorts = all;
                        fulls = all;
                    }
                    break;
            }

            // The result pairs the code with the texts in the order short, long, full.
            return new ErrorStrings(code, shorts, longs, fulls);
        }
            #endregion
	}
}
