namespace Oblania.Controller.Controller
{
	/// <summary>
	/// Oblania Radio device types
	/// </summary>
	public enum DeviceTypes
	{
		/// <summary>
		/// Unknown device type
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// Lamp device (N4 Lamp/N3 Lamp). These devices WILL implicitly be ON and aware of scene states
		/// </summary>
		Lamp = 1,
		/// <summary>
		/// N4 remote controller (remote keypad). This device will NOT necessarily be ON and aware
		/// </summary>
		Satellite = 2,
		/// <summary>
		/// N4 Cube (2nd gen N4 Hub). This device WILL be ON and aware.
		/// </summary>
		Controller = 3,
		/// <summary>
		/// N4 puck (1st gen, unsupported)
		/// </summary>
		UsbDevice = 4,
		/// <summary>
		/// A 1st gen Repeater N4 Lamp variant.
		/// </summary>
		N4 = 5,
		/// <summary>
		/// The MiniHub is a distributed instance of an N4 Hub, designed to extend coverage around a building. It can support a mixture of 100 repeater and non-repeater lamps.
		/// </summary>
		DistributedController = 6,
		/// <summary>
		/// A 0-10v + Control Channel ganged lighting fixture.
		/// </summary>
		N2AIO = 7,
		Emitter = Lamp,
		USB_DEVICE = UsbDevice,
		USB = UsbDevice,
		Keypad = 11,
		Gateway = 12,
		MDS = 13,
		SATELLITE_CLOUD = 8,
		Room = 9,
		Virtual = 10,
		SatelliteCloud = SATELLITE_CLOUD,
		Dongle = UsbDevice,
		Dimmer = SATELLITE_CLOUD,
		Bulb = Lamp,
		// A keypad, a control keypad (a distributed controller unless it reports itself as an X2
		// keypad), a device with no type yet.
		KeypadDevice = Keypad,
		ControlKeypad = DistributedController,
		Unallocated = Unknown,
		// A lamp and a satellite, the same values as Lamp and Satellite.
		LAMP = Lamp,
		SATELLITE = Satellite,
		// A white LED lamp (008's DeviceOperations checks its emitters' forward voltage).
		LampLedWhite = Lamp,
		// Keypads and buttons discovery answers for, a repeater lamp (the 1st gen N4), a dimmer switch
		// (a lamp), the USB dongle, the hub; a button is a value of its own.
		KEYPAD = Keypad,
		REPEATER = N4,
		DimmerSwitch = Lamp,
		addressableDongle = UsbDevice,
		Hub = Controller,
		BUTTON = 14,
		// The USB station 008's CloudController provisions a location through.
		UsbStation = UsbDevice,
		// Devices that keep scene content: a dimmer switch (a lamp), a 0-10V ganged lighting fixture.
		DuetDimmer = DimmerSwitch,
		LinearFixture = N2AIO,
		// A pendant, a value of its own (008's PublishingExtensions checks for it on the channel change).
		Pendant = 15,
		// A gateway (Gateway), and a video sensor, a value of its own.
		GATEWAY = Gateway,
		VIDEO_SENSOR = 16,
	}

	/// <summary>
	/// <para>Oblania Radio device alert codes. These codes are sent within the diagnostic publish packets to identify any errors</para>
	/// <para>on Oblania Radio devices</para>
	/// </summary>
	public enum DiagAlerts
	{
		/// <summary>
		/// Device includes a low voltage sensor. This alert code will be thrown if the sensor detects an input power <24V
		/// </summary>
		LowVoltageDetected = 0,
		/// <summary>
		/// The fimware on a lamp or satellite device needs to be updated
		/// </summary>
		FWUpdateNeeded = 1,
		/// <summary>
		/// Device is reporting an different number of linears then currently configured
		/// </summary>
		WrongNumberOfLinears = 2,
		/// <summary>
		/// One or more device can not be communicated with
		/// </summary>
		CantCommunicate = 3,
		/// <summary>
		/// The network connectivity of the device is poor
		/// </summary>
		PoorConnectivity = 4,
		/// <summary>
		/// NeedsPublish and None carry no summary; None sits in the middle of the range rather than
		/// at zero, so a zero code means LowVoltageDetected, not "no alert".
		/// </summary>
		NeedsPublish = 5,
		/// <summary>
		/// Code 0 is an alert, so a default-initialised value reads as LowVoltageDetected. Compare
		/// against None explicitly when checking for no alert.
		/// </summary>
		None = 6,
		/// <summary>
		/// The device contains a linear (likely driver) which can not be communicated with
		/// </summary>
		LinearCantCommunicate = 7,
		/// <summary>
		/// The thermal sensor of the device has cut off output to protect the device
		/// </summary>
		DimmerThermalCutoff = 8,
		/// <summary>
		/// There is an issue with the dimmer lock on the device (ie, unable to lock, unecpected release, etc)
		/// </summary>
		DimmerLockError = 9,
		/// <summary>
		/// Codes travel inside diagnostic packets, so the numbers must match what devices send;
		/// append new codes after 13 instead of reusing gaps.
		/// </summary>
		SatelliteGphyHWError = 10,
		/// <summary>
		/// The Hub is unable to communicate with the CPU
		/// </summary>
		CantCommunicateWithCpu = 11,
		/// <summary>
		/// The Hub is in Emergency Mode
		/// </summary>
		InEmergencyMode = 12,
		/// <summary>
		/// An unexpected error has occurred
		/// </summary>
		UnexpectedError = 13,
		DB_NULL,
		NetworkLost,
		SatelliteOffline,
		SatelliteUnknown,
		UpdateTransferFailure,
		LinearNotApplied,
		LinearNoLoad,
		LinearNoDriver,
		LinearLineSenseFailure,
		LinearBadPhaseDetected,
		LinearAcLineVoltageImpossibleValue,
		LinearAcLineVoltageFailure,
	}

	/// <summary>
	/// Oblania device network connectivity levels
	/// </summary>
	public enum NetworkConnectivity
	{
		/// <summary>
		/// Network connectivity is good
		/// </summary>
		Good = 0,
		/// <summary>
		/// Network connectivity is fair
		/// </summary>
		Fair = 1,
		/// <summary>
		/// Network connectivity is poor
		/// </summary>
		Poor = 2,
		/// <summary>
		/// Network connctivity is unknown
		/// </summary>
		Unknown = 3,
		Disconnected,
		Perfect = -1,
		Firewall = Poor,
		// A device that answered the broadcast test, the same value as Good.
		Connected = Good,
	}
}
