/*
 * Bundle for a satellite device that nests its device record, radio and controller firmware
 * records, network interfaces and visible Wi-Fi access points, with a flag for completed
 * initialization. It is built only into SatelliteCloudDevice.
 */
namespace com.oblania.API.Implementation.Entities
{
    using System;
    using Interfaces;
    using Newtonsoft.Json;

    [JsonObject]
    public class SatelliteCloudDeviceEntity : BaseEntity
    {
        [JsonIgnore]
        protected override Type[] Types
        {
            get { return new[] { typeof(SatelliteCloudDevice) }; }
        }

        public DeviceEntity DeviceEntity { get; set; }
        public FirmwareEntity RadioFirmwareEntity { get; set; }
        public FirmwareEntity ControllerFirmwareEntity { get; set; }
        public NetworkInterfaceEntity[] NetworkInterfaceEntities { get; set; }
        public WiFiAccessPoint[] AccessibleWiFiAPs { get; set; }
        public bool InitializeComplete { get; set; }
    }
}
