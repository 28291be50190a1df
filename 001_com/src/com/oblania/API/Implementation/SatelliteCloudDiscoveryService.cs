using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Linq;
using System.Collections.Concurrent;

namespace com.oblania.API.Implementation
{
    /// <summary>
    /// Provides implementation of device discovery from the internet (Satellite Cloud)
    /// </summary>
    internal class SatelliteCloudDiscoveryService
    {
        private IUPnPUDPSender _udpSender;
        private String _endpoint;

        /// <summary>
        /// Initializes new instance of <see cref="SatelliteCloudDiscoveryService"/>
        /// </summary>
        /// <param name="endpoint">Endpoint of utility cloud service</param>
        public SatelliteCloudDiscoveryService(String endpoint)
        {
            this._endpoint      = endpoint;
            // One sender is created per service instance and shared by UPnP discovery and the
            // reachability checks.
            this._udpSender     = DependencyFactory.CreateUPnPUDPSender();
        }

        /// <summary>
        /// Discover devices asynchoronously
        /// </summary>
        /// <param name="token"><see cref="CancellationToken"/> object associated with async operaiton</param>
        /// <param name="scope">Scope of discovery command</param>
        /// <param name="installationIds">Users this device belongs to</param>
        /// <param name="verifyReachable">Verify reachability of device on local network or not</param>
        /// <returns><see cref="Task{IEnumerable{IOblaniaDeviceConnectionInfo}}"/></returns>
        public async Task<IEnumerable<IOblaniaDeviceConnectionInfo>> DiscoverDevicesAsync(CancellationToken token, OblaniaDeviceDiscoveryScope scope = OblaniaDeviceDiscoveryScope.Default, Guid[] installationIds = null, bool verifyReachable = true)
        {
            // Check for cancellation
            token.ThrowIfCancellationRequested();

            IEnumerable<IOblaniaDeviceConnectionInfo> allDevices = null;

            switch (scope)
            {
                case OblaniaDeviceDiscoveryScope.Default:
                {
                    // Run local and service assisted discovery in parallel
                    IEnumerable<IOblaniaDeviceConnectionInfo> upnpDevices = new List<IOblaniaDeviceConnectionInfo>();
                    IEnumerable<IOblaniaDeviceConnectionInfo> serviceDevices = new List<IOblaniaDeviceConnectionInfo>();

                    try
                    {
                        // Each task writes its result into the captured local only when it
                        // completes. The lists start out empty, so a task that fails leaves an
                        // empty list and the Union below still works.
                        var upnpTask = Task.Run(async () => upnpDevices = await this.DiscoverDevicesThroughUPnPAsync(token));
                        var serviceTask = Task.Run(async () => serviceDevices = await this.DiscoverDevicesThroughOblaniaServiceAsync(token, installationIds, verifyReachable));

                        // Both discoveries run at once, and this waits for both. A
                        // TimeoutException from either is swallowed, so whatever the other path
                        // managed to store is still returned. Any other exception reaches the
                        // caller.
                        await Task.WhenAll(upnpTask, serviceTask);
                    }
                    catch (TimeoutException)
                    {
                    }

                    // Union drops duplicates using the items' own equality, so a device seen by
                    // both UPnP and the cloud appears once only if its two connection-info objects
                    // compare equal. The result is lazy and is evaluated when enumerated.
                    allDevices = upnpDevices.Union(serviceDevices);
                    break;
                }
                case OblaniaDeviceDiscoveryScope.Cloud:
                    allDevices = await this.DiscoverDevicesThroughOblaniaServiceAsync(token, installationIds, verifyReachable);
                    break;
                case OblaniaDeviceDiscoveryScope.Local:
                    allDevices = await this.DiscoverDevicesThroughUPnPAsync(token);
                    break;
            }

            // The installation filter runs after merging, so it also removes UPnP devices whose
            // installation id did not come back or does not match. A null array means no filtering
            // at all.
            if (installationIds != null)
                allDevices = allDevices.Where(s => installationIds.Contains(s.InstallationId));

            return allDevices;
        }

        /// <summary>
        /// Discover devices asynchoronously using UPnP protocol discovery
        /// </summary>
        /// <param name="token"><see cref="CancellationToken"/> object associated with async operaiton</param>
        /// <returns><see cref="Task{IEnumerable{IOblaniaDeviceConnectionInfo}}"/></returns>
        private async Task<IEnumerable<IOblaniaDeviceConnectionInfo>> DiscoverDevicesThroughUPnPAsync(CancellationToken token)
        {
            // Check for cancellation
            token.ThrowIfCancellationRequested();

            // Create collection to hold devices
            var devices = new HashSet<SatelliteCloudDeviceConnectionInfo>();

            // Send discover request
            var responses = await _udpSender.SendMulticastDiscoveryAsync(1900);

            // Cycle thru responses
            foreach (var resp in responses)
            {
                // Only responses that contain this marker are parsed. Every other multicast reply
                // is ignored.
                if (resp.Contains(mgucsenckh.tltxtsnygx(10924)))
                {
                    var IPRegex = Regex.Match(resp, mgucsenckh.tltxtsnygx(10940));
                    var UuidRegex = Regex.Match(resp, mgucsenckh.tltxtsnygx(10954));
                    var LocationRegex = Regex.Match(resp, mgucsenckh.tltxtsnygx(10988));
                    var InstallationIdRegex = Regex.Match(resp, mgucsenckh.tltxtsnygx(11003));
                    var IsCloudServiceRegex = Regex.Match(resp, mgucsenckh.tltxtsnygx(10523));
                    var DeviceFamilyNameRegex = Regex.Match(resp, mgucsenckh.tltxtsnygx(10548));
                    var IpAddressRegex = Regex.Match(resp, mgucsenckh.tltxtsnygx(10576));
                    var SerialNumberRegex = Regex.Match(resp, mgucsenckh.tltxtsnygx(10614));

                    // If devices are found and definition looks like device definition
                    if (IPRegex.Success && UuidRegex.Success && LocationRegex.Success)
                    {
                        // Pre-validate IP Address
                        var ipAddress = IPRegex.Groups[1].Value;
                        // Responses whose address fails the four-part numeric check are dropped
                        // without notice.
                        if (IsValidIPAddress(ipAddress))
                        {
                            String uuid = UuidRegex.Groups[1].Value;
                            String location = LocationRegex.Groups[1].Value;
                            String installationId = null;
                            Boolean isCloudService = false;
                            OblaniaDeviceFamilyType deviceFamilyType = OblaniaDeviceFamilyType.Unknown;
                            String serial = null;
                            String ipAddress2 = null;

                            if (InstallationIdRegex.Success)
                                installationId = InstallationIdRegex.Groups[1].Value;

                            // If the value cannot be parsed, TryParse leaves the flag false.
                            if (IsCloudServiceRegex.Success)
                                Boolean.TryParse(IsCloudServiceRegex.Groups[1].Value, out isCloudService);

                            if (DeviceFamilyNameRegex.Success)
                            {
                                uint deviceFamilyTypeInt = 0u;
                                // A failed parse sets the value to 0. The enum cast does not check
                                // the range, so any unsigned number becomes a family value as it
                                // stands.
                                uint.TryParse(DeviceFamilyNameRegex.Groups[1].Value, out deviceFamilyTypeInt);
                                deviceFamilyType = (OblaniaDeviceFamilyType)deviceFamilyTypeInt;
                            }

                            if (IpAddressRegex.Success)
                                ipAddress2 = IpAddressRegex.Groups[1].Value;

                            if (SerialNumberRegex.Success)
                                serial = SerialNumberRegex.Groups[1].Value;

                            // The HashSet collapses repeated replies from the same device, but
                            // only if the connection-info type defines equality.
                            devices.Add(new SatelliteCloudDeviceConnectionInfo(ipAddress, uuid, location, installationId, isCloudService, true, deviceFamilyType, ipAddress2, serial));
                        }
                    }
                }
            }

            return devices;
        }

        /// <summary>
        /// Checks if device is reachable
        /// </summary>
        /// <param name="dev"></param>
        /// <returns></returns>
        private async Task<KeyValuePair<SatelliteCloudDeviceConnectionInfo, Boolean>> IsDeviceReachableAsync(SatelliteCloudDeviceConnectionInfo dev)
        {
            return new KeyValuePair<SatelliteCloudDeviceConnectionInfo, Boolean>
                        (
                            dev,
                            await _udpSender.SendDeviceAvailablityAsync(dev)
                        );                  
        }

        /// <summary>
        /// Get reachable devices
        /// </summary>
        /// <param name="allDevices"></param>
        /// <returns></returns>
        public async Task<IEnumerable<SatelliteCloudDeviceConnectionInfo>> GetReachableDevicesAsync(IEnumerable<SatelliteCloudDeviceConnectionInfo> allDevices)
        {
            // All reachability probes run in parallel. WhenAll returns the results in the same
            // order as the input, each paired with its device.
            KeyValuePair<SatelliteCloudDeviceConnectionInfo, Boolean>[] localDevices = await Task.WhenAll(allDevices.Select(this.IsDeviceReachableAsync));

            // Return devices that current potential result contains
            return localDevices.Where((t) => t.Value).Select(t => t.Key);
        }

        /// <summary>
        /// Discover devices asynchoronously using procotol assisted by Oblania Service
        /// </summary>
        /// <param name="token"><see cref="CancellationToken"/> object associated with async operaiton</param>
        /// <param name="installationIds">Oblania user ids (list of Guids)</param>
        /// <param name="verifyReachable">Verify that discovered ddevices are really there with local home network</param>
        /// <returns><see cref="Task{IEnumerable{IOblaniaDeviceConnectionInfo}}"/></returns>
        private async Task<IEnumerable<IOblaniaDeviceConnectionInfo>> DiscoverDevicesThroughOblaniaServiceAsync(CancellationToken token, Guid[] installationIds, Boolean verifyReachable)
        {
            // A new cloud client is created and pointed at the configured endpoint on every call.
            var utilCloudClient = DependencyFactory.CreateCloudDiscoveryClient();
            utilCloudClient.SetEndpoint(_endpoint);

            // Check for cancellation
            token.ThrowIfCancellationRequested();

            // Send request
            var devs = await utilCloudClient.GetRegisteredDevices(token, installationIds);

            if (devs != null)
            {
                // Entries without a device id, address or uuid, or with a malformed address, are
                // discarded. ToArray materializes the list so the reachability probes enumerate it
                // only once.
                var allDevices =    devs
                                    .Where(dev => dev.DeviceId.HasValue && dev.IpAddress != null && dev.Uuid != null && IsValidIPAddress(dev.IpAddress))
                                    .Select(dev => new SatelliteCloudDeviceConnectionInfo(dev.IpAddress, dev.Uuid, dev.Location, dev.InstallationId, true, installationIds != null, dev.DeviceType, dev.Ip2Address, dev.DeviceSerialNumber))
                                    .Distinct()
                                    .ToArray();

                if (verifyReachable)
                {
                    // Get device availability status based on network
                    var reachableDevices = await this.GetReachableDevicesAsync(allDevices);
                    return reachableDevices;
                }
                else
                {
                    return allDevices;
                }
            }

            // A null reply from the cloud gives an empty sequence instead of null.
            return new SatelliteCloudDeviceConnectionInfo[0];
        }

        /// <summary>
        /// Validates IP address for validity
        /// </summary>
        /// <param name="ipString"></param>
        /// <returns></returns>
        private bool IsValidIPAddress(String ipString)
        {
            Byte tempForParsing;

            if (String.IsNullOrWhiteSpace(ipString))
                return false;

            // This one specific string is rejected even though it would pass the numeric checks
            // below.
            if (ipString == mgucsenckh.tltxtsnygx(10900))
                return false;
            
            var ipBytes = ipString.Split('.');

            if (ipBytes.Length != 4)
                return false;

            return ipBytes.All(r => byte.TryParse(r, out tempForParsing));
        }
    }
}
