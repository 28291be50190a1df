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
	using Oblania.Utils;
	using Utils.Reporting;

	/// <summary>
	/// Class that represents an error from the linears being too old
	/// </summary>
	[DescriptionAttribute("Unsupported Linear Firmware")]
	public class LinearTooOld : Error<Satellite>
	{
		/// <summary>
		/// Initializes a new instance of the LinearTooOld class
		/// </summary>
		/// <param name="target">The satellite that the error is targeting</param>
		/// <param name="message">The default error message</param>
		public LinearTooOld(Satellite target, string message = "") : base(target, message)
		{
			// The list is materialized once so the long text and the per-lamp log lines below are
			// built from the same set of lamps. It is empty when no provisioned lamp is older than
			// 1.2.0, which leaves the position text built from an empty list and the log text
			// unset.
			var oldDevices = new List<Lamp>(this.OldLinear(target));
			// The condition is what the deprecated extension switches on, so it must match the
			// LinearTooOldError case there.
			this.ErrorCondition = Oblania.Utils.Reporting.ErrorCondition.LinearTooOldError;
			this.DetailString = this.GenerateDetailString();
			this.LongString = string.Format(Strings.OldLinearLong, DeviceEntityHelper.LinearsToPositionString(oldDevices, false, 5, false, true));
			this.ResolutionString = Strings.ContactOblania;
			foreach (Lamp l in oldDevices)
			{
				// Each old lamp adds one formatted entry to the log text, in the order the
				// satellite lists its provisioned lamps.
				this.LogString += string.Format(Strings.OldLinearLog, l.EmberVersion, l.GenerateDetailString());
			}
		}

		private IEnumerable<Lamp> OldLinear(Satellite s)
		{
			// A lamp is flagged only when its parsed version is strictly older than 1.2.0, so
			// version 1.2.0 itself passes and 1.1.9 is flagged.
			return s.ProvisionedLamps.Where(l => VersionComparer.IsOlder(VersionComparer.Parse(l.EmberVersion), new FirmwareVersion { Major = 1, Minor = 2, Patch = 0 }));
		}
	}

	/// <summary>
	/// Class that represents an error with the firmware not being available
	/// </summary>
	/// <typeparam name="T">The target type</typeparam>
	[DescriptionAttribute("No Firmware Available")]
	public class FwNotAvailable<T> : Error<T> where T : Device
	{
		/// <summary>
		/// Initializes a new instance of the FwNotAvailable class
		/// </summary>
		/// <param name="target">The target of the error</param>
		/// <param name="message">The message to include with the error</param>
		public FwNotAvailable(T target, string message = "") : base(target, message)
		{
			this.ErrorCondition = Oblania.Utils.Reporting.ErrorCondition.FwNotAvailable;
			this.DetailString = this.GenerateDetailString();
			this.LongString = Strings.FwNotAvailableLong;
			this.LogString = string.Format(Strings.FwNotAvailableLog, target.GenerateDetailString());
			this.ResolutionString = Strings.FwNotAvailableResolution;
		}
	}

	/// <summary>
	/// Class that represents an error caused by an incompatible device
	/// </summary>
	/// <typeparam name="T">The target type</typeparam>
	[DescriptionAttribute("Incompatible Device")]
	public class IncompatibleDevice<T> : Error<T> where T : Device
	{
		/// <summary>
		/// Initializes a new instance of the IncompatibleDevice class
		/// </summary>
		/// <param name="target">The target of the error</param>
		/// <param name="message">The message to include with the error</param>
		public IncompatibleDevice(T target, string message = "", int badLinearPosition = -1) : base(target, message)
		{
			this.ErrorCondition = Oblania.Utils.Reporting.ErrorCondition.IncompatibleDevice;
			this.DetailString = this.GenerateDetailString();
			this.LongString = Strings.IncompatibleDeviceLong;
			this.LogString = string.Format(Strings.IncompatibleDeviceLog, target.GenerateDetailString());
			this.ResolutionString = Strings.IncompatibleDeviceResolution;
			// The incoming position is zero-based and is shifted to the one-based number shown to
			// users, so the default of -1 becomes 0, meaning no position was given, and index 2
			// becomes position 3.
			this.IncompatibleLinearPosition = badLinearPosition + 1;
			this.Device = target;
		}

		/// <summary>
		/// Gets the bad device
		/// </summary>
		public Device Device
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the bad position
		/// </summary>
		public int IncompatibleLinearPosition
		{
			get;
			set;
		}

		/// <summary>
		/// resets the descriptions
		/// </summary>
		public void ResetDescriptions(string str)
		{
			// This replaces both the long and the log text with one string, while the detail and
			// resolution texts set in the constructor are kept.
			this.LongString = str;
			this.LogString = str;
		}
	}

	/// <summary>
	/// Class that represents an error with a device being over the thermal cut-off temperature
	/// </summary>
	/// <typeparam name="T">The device type</typeparam>
	[DescriptionAttribute("Dimmer Temperature Limit")]
	public class DimmerThermalCutoff<T> : Error<T> where T : Device
	{
		/// <summary>
		/// Initializes a new instance of the DimmerThermalCutoff class
		/// </summary>
		/// <param name="target">The target of the error</param>
		/// <param name="message">The message to include with the error</param>
		public DimmerThermalCutoff(T target, string message = "") : base(target, message)
		{
			this.DetailString = this.GenerateDetailString();
			this.LongString = string.Format(Strings.DimmerThermalCutoffLong, target.GenerateDetailString());
			// The log text is the long template without the device filled in, so any placeholder
			// in that template stays unformatted in the log.
			this.LogString = Strings.DimmerThermalCutoffLong;
			this.ResolutionString = Strings.DimmerThermalCutoffResolution;
		}
	}

	/// <summary>
	/// Class that represents an error with a device detecting a dimmer lock error
	/// </summary>
	/// <typeparam name="T">The device type</typeparam>
	[DescriptionAttribute("Dimmer Hardware Error")]
	public class DimmerLockError<T> : Error<T> where T : Device
	{
		/// <summary>
		/// Initializes a new instance of the DimmerLockError class
		/// </summary>
		/// <param name="target">The target of the error</param>
		/// <param name="message">The message to include with the error</param>
		public DimmerLockError(T target, string message = "") : base(target, message)
		{
			this.DetailString = this.GenerateDetailString();
			this.LongString = Strings.DimmerLockErrorLong;
			this.LogString = string.Format(Strings.DimmerLockErrorLog, target.GenerateDetailString());
			this.ResolutionString = Strings.DimmerLockErrorResolution;
		}
	}

	/// <summary>
	/// Class that represents an error where the device has a hardware issue
	/// </summary>
	[DescriptionAttribute("Hardware Error")]
	public class SatelliteGphyHwError : Error<Satellite>
	{
		/// <summary>
		/// Initializes a new instance of the SatelliteGphyHwError class
		/// </summary>
		/// <param name="target">The satellite in the error</param>
		public SatelliteGphyHwError(Satellite target) : base(target, "")
		{
			this.DetailString = this.GenerateDetailString();
			// Both texts name the satellite by serial number rather than by the detail string used
			// by other errors.
			this.LongString = string.Format(Strings.SatelliteGphyHwErrorLong, target.SerialNumber);
			this.LogString = string.Format(Strings.SatelliteGphyHwErrorLog, target.SerialNumber);
			// The specific resolution goes into ResolutionMessage, while ResolutionString points
			// to support. The diagnostics variants below are set separately for the diagnostics
			// views.
			this.ResolutionMessage = Strings.SatelliteGphyHwErrorResolution;
			this.ResolutionString = Strings.ContactOblania;
			this.LongMessageDiag = String.Format(Strings.DiagnosticsSatelliteGphyHwErrorLong);
			this.ResolutionMessageDiag = String.Format(Strings.DiagnosticsSatelliteGphyHwErrorResolution);
		}
	}

	/// <summary>
	/// Class that represents an error with communicating with the Cpu
	/// </summary>
	/// <typeparam name="T">The device type</typeparam>
	[DescriptionAttribute("CPU Communication Issue")]
	public class CannotCommunicateWithCpu<T> : Error<T> where T : Device
	{
		/// <summary>
		/// Initializes a new instance of the CannotCommunicateWithCpu class
		/// </summary>
		/// <param name="target">The target of the error</param>
		/// <param name="message">The message to include with the error</param>
		public CannotCommunicateWithCpu(T target, string message = "") : base(target, message)
		{
			this.DetailString = this.GenerateDetailString();
			this.LongString = Strings.CannotCommunicateWithCpuLong;
			// The last failed message and its status are read from the device when the error is
			// built, so they reflect the failure that was current at that moment.
			this.LogString = string.Format(Strings.CannotCommunicateWithCpuLog, target.LastFailedMessage, target.LastFailureStatus, target.GenerateDetailString());
			this.ResolutionString = Strings.CannotCommunicateWithCpuResolution;
		}
	}

	/// <summary>
	/// Class that represents an unexpected Cpu error
	/// </summary>
	/// <typeparam name="T">The device type</typeparam>
	[DescriptionAttribute("Unexpected Error")]
	public class UnexpectedError<T> : Error<T> where T : Device
	{
		/// <summary>
		/// Initializes a new instance of the UnexpectedError class
		/// </summary>
		/// <param name="target">The device that had the error</param>
		/// <param name="message">The message to include with the error</param>
		public UnexpectedError(T target, string message = "") : base(target, message)
		{
			this.DetailString = this.GenerateDetailString();
			this.LongString = Strings.UnexpectedErrorLong;
			this.LogString = string.Format(Strings.UnexpectedErrorLog, target.LastFailedMessage, target.GenerateDetailString());
			this.ResolutionString = Strings.UnexpectedErrorResolution;
		}
	}

	/// <summary>
	/// Class that represents an error where a brown-out occurred and a firmware upgrade is now required
	/// </summary>
	/// <typeparam name="T">The device type</typeparam>
	[DescriptionAttribute("Firmware Update Needed")]
	public class BrownoutFirmwareUpdateRequired<T> : Error<T> where T : Device
	{
		/// <summary>
		/// Initializes a new instance of the BrownoutFirmwareUpdateRequired class
		/// </summary>
		/// <param name="target">The device that had the error</param>
		/// <param name="message">The message to include with the error</param>
		public BrownoutFirmwareUpdateRequired(T target, string message = "") : base(target, message)
		{
			this.DetailString = this.GenerateDetailString();
			this.LongString = Strings.BrownoutFirmwareUpdateRequiredLong;
			this.ResolutionString = Strings.BrownoutFirmwareUpdateRequiredResolution;
		}
	}

	/// <summary>
	/// Class that represents an error where the emitter has malfunctioned
	/// </summary>
	/// <typeparam name="T">The device type</typeparam>
	[DescriptionAttribute("Emitter Hardware Error")]
	public class EmitterVfStatusError<T> : Error<T> where T : Device
	{
		/// <summary>
		/// Initializes a new instance of the EmitterVfStatusError class
		/// </summary>
		/// <param name="target">The target of the error</param>
		public EmitterVfStatusError(T target, uint status) : base(target, "")
		{
			this.DetailString = this.GenerateDetailString();
			this.LongString = Strings.EmitterVfStatusErrorLong;
			this.ResolutionString = Strings.EmitterVfStatusErrorResolution;
			// The raw status value is kept only in the log text and is not shown in the long text.
			this.LogString = string.Format(Strings.EmitterVfStatusErrorLog, status);
		}
	}

	/// <summary>
	/// Class that represents a device being in emergency mode
	/// </summary>
	/// <typeparam name="T">The device type</typeparam>
	[DescriptionAttribute("In Emergency Mode")]
	public class DeviceInEmergencyMode<T> : Error<T> where T : Device
	{
		/// <summary>
		/// Initializes a new instance of the DeviceInEmergencyMode class
		/// </summary>
		/// <param name="target">The target of the error</param>
		public DeviceInEmergencyMode(T target) : base(target, "")
		{
			this.DetailString = this.GenerateDetailString();
			this.LongString = Strings.DeviceInEmergencyModeLong;
			this.ResolutionString = Strings.DeviceInEmergencyModeResolution;
		}
	}

	/// <summary>
	/// Class that represents a device needing a publish
	/// </summary>
	/// <typeparam name="T">The device type</typeparam>
	[DescriptionAttribute("Device Needs Publish")]
	public class DeviceNeedsPublish<T> : Error<T> where T : Device
	{
		/// <summary>
		/// Initializes a new instance of the DeviceNeedsPublish class
		/// </summary>
		/// <param name="target">The target of the error</param>
		/// <param name="message">The message to include with the error</param>
		public DeviceNeedsPublish(T target, string message = "") : base(target, message)
		{
			this.DetailString = this.GenerateDetailString();
			this.LongString = Strings.DeviceNeedsPublishLong;
			this.ResolutionString = Strings.DeviceNeedsPublishResolution;
		}
	}

	/// <summary>
	/// Class that represents an error where the target device is running improper firmware after a device is replaced
	/// </summary>
	/// <typeparam name="T">The device type</typeparam>
	[DescriptionAttribute("Replacement Device Firmwareware Out of Date")]
	public class ReplacementDeviceFirmwareOutOfDate<T> : Error<T> where T : Device
	{
		/// <summary>
		/// Initializes a new instance of the ReplacementDeviceFirmwareOutOfDate class
		/// </summary>
		/// <param name="target">The target of the error</param>
		/// <param name="firmwareType">The type of firmware in the device</param>
		/// <param name="version">The firmware version in the device</param>
		public ReplacementDeviceFirmwareOutOfDate(T target, string firmwareType, string version) : base(target, "")
		{
			this.DetailString = this.GenerateDetailString();
			this.LongString = Strings.ReplacementDeviceFirmwareOutOfDateLong;
			this.ResolutionString = Strings.ReplacementDeviceFirmwareOutOfDateResolution;
			this.LogString = string.Format(Strings.ReplacementDeviceFirmwareOutOfDateLog, target.GenerateDetailString(), firmwareType, version);
		}
	}

	/// <summary>
	/// Class that represents an error where a replacement device is incompatible
	/// </summary>
	/// <typeparam name="T">The device type</typeparam>
	[DescriptionAttribute("Incompatible Replacement Device")]
	public class IncompatibleReplamcent<T> : Error<T> where T : Device
	{
		/// <summary>
		/// Initializes a new instance of the IncompatibleReplamcent class
		/// </summary>
		/// <param name="target">The target of the error</param>
		public IncompatibleReplamcent(T target, T originalDevice) : base(target)
		{
			this.DetailString = this.GenerateDetailString();
			this.LongString = Strings.IncompatibleReplacementLong;
			// Keypads get their own resolution text; every other device type shares the generic
			// one.
			if (target is Keypad)
			{
				this.ResolutionString = Strings.IncompatibleReplacementResolutionKeypad;
			}
			else
			{
				this.ResolutionString = Strings.IncompatibleReplacementResolutionGeneric;
			}
			this.LogString = Strings.IncompatibleReplacementLog;
		}
	}

	/// <summary>
	/// Error class for firmware patch required
	/// </summary>
	[DescriptionAttribute("Lamp Patch Required")]
	public class LampPatchRequired : Error
	{
		/// <summary>
		/// Initializes a new instance of the LampPatchRequired class
		/// </summary>
		public LampPatchRequired() : base("", null)
		{
			// Patch errors have no target, so the resolution is empty and the log repeats the long
			// text.
			this.DetailString = this.GenerateDetailString();
			this.LongString = Strings.LampPatchRequiredLong;
			this.ResolutionString = "";
			this.LogString = this.LongString;
		}
	}

	/// <summary>
	/// Error class for firmware patch in progress
	/// </summary>
	[DescriptionAttribute("Lamp Patch In Progress")]
	public class LampPatchInProgress : Error
	{
		/// <summary>
		/// Initializes a new instance of the LampPatchInProgress class
		/// </summary>
		public LampPatchInProgress() : base("", null)
		{
			this.DetailString = this.GenerateDetailString();
			this.LongString = Strings.LampPatchInProgressLong;
			this.ResolutionString = "";
			this.LogString = this.LongString;
		}
	}
	
	/// <summary>
	/// Error class for firmware patch failed
	/// </summary>
	[DescriptionAttribute("Lamp Patch Failed")]
	public class LampPatchFail : Error
	{
		/// <summary>
		/// Initializes a new instance of the LampPatchFail class
		/// </summary>
		public LampPatchFail() : base("", null)
		{
			this.DetailString = this.GenerateDetailString();
			this.LongString = Strings.LampPatchFailLong;
			this.ResolutionString = "";
			this.LogString = this.LongString;
		}
	}

	/// <summary>
	/// Error class for firmware patch critical failure
	/// </summary>
	[DescriptionAttribute("Lamp Patch Critical Failure")]
	public class LampPatchCriticalFail : Error
	{
		/// <summary>
		/// Initializes a new instance of the LampPatchCriticalFail class
		/// </summary>
		public LampPatchCriticalFail() : base("", null)
		{
			this.DetailString = this.GenerateDetailString();
			this.LongString = Strings.LampPatchCriticalFailLong;
			this.ResolutionString = "";
			this.LogString = this.LongString;
		}
	}


	/// <summary>
	/// Error class for firmware patch query failed
	/// </summary>
	[DescriptionAttribute("Lamp Patch Query Failed")]
	public class LampPatchQueryFailed : Error
	{
		/// <summary>
		/// Initializes a new instance of the LampPatchQueryFailed class
		/// </summary>
		public LampPatchQueryFailed() : base("", null)
		{
			this.DetailString = this.GenerateDetailString();
			this.LongString = "Update check failed, please retry.";
			this.ResolutionString = "";
			this.LogString = this.LongString;
		}
	}

	/// <summary>
	/// Error class for a missing keypad faceplate
	/// </summary>
	[DescriptionAttribute("Could not connect to the Keypad Faceplate")]
	public class KeypadFaceplateMissing : Error
	{
		/// <summary>
		/// Initializes a new instance of the KeypadFaceplateMissing class
		/// </summary>
		public KeypadFaceplateMissing(Keypad keypad) : base("", null)
		{
			this.DetailString = this.GenerateDetailString();
			// The keypad is used only to fill in its name here and must not be null.
			this.LongString = "Keypad " + keypad.Name + " failed to detect a faceplate.  It could be missing or poorly connected.";
			this.ResolutionString = "";
			this.LogString = "";
		}
	}

	/// <summary>
	/// Error class for upgrade not supported
	/// </summary>
	[DescriptionAttribute("Upgrade Not Supported")]
	public class UpgradeNotSupported : Error
	{
		/// <summary>
		/// Initializes a new instance of the UpgradeNotSupported class
		/// </summary>
		public UpgradeNotSupported() : base("", null)
		{
			this.DetailString = this.GenerateDetailString();
			// The support contact is written out in full here because this error has no resource
			// string.
			this.LongString = "Upgrading this device is not currently supported. Please contact Oblania Support at support@helpdesk.example or 555.555.0100.";
			this.ResolutionString = "";
			this.LogString = this.LongString;
		}
	}
}
