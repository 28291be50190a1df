/*
 * Represents a USB device; the location constructor also sets status Unknown and registers the
 * device with that location, while the JSON constructor sets only the device type.
 */
using Oblania.Controller;
using Newtonsoft.Json;

namespace Oblania.Data.Entities
{
	public class UsbDevice : Device, ILocatable
	{
		public const string Identifier = "USBDevice";

		// For ILocatable
		public override string GetIdentifier
		{
			get { return Identifier; }
		}

		[JsonConstructor]
		public UsbDevice()
		{
			this.DeviceType = Controller.Controller.DeviceTypes.USB_DEVICE;
		} 
		
		public UsbDevice(Location location)
		{
			this.DeviceType = Controller.Controller.DeviceTypes.USB_DEVICE;
			this.Status = DeviceStatus.Unknown;
			location.AddAssociation(this);
		}
	}
}
