using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Data.Entities;

namespace Oblania.MockUp.Modules.Publish
{
    /// <summary>
    /// The publish screen's connection, device set, result events and load.
    /// </summary>
    public partial class PublishViewModel
    {
        private AppContext appContext;

        /// <summary>
        /// The device set of the last publish; a retry publishes it again to the chosen devices.
        /// </summary>
        private DeviceSet deviceSet;

        /// <summary>
        /// The installation's connection (appContext), which the publish and the retry items take.
        /// </summary>
        private AppContext locationUserSession => appContext;

        /// <summary>
        /// StatusChanged under two further names; the detail screen's device replacement waits on them.
        /// </summary>
        public event Action<DeviceBinding> ReplaceResultReceived
        {
            add { StatusChanged += value; }
            remove { StatusChanged -= value; }
        }

        public event Action<DeviceBinding> ReplaceCompleted
        {
            add { StatusChanged += value; }
            remove { StatusChanged -= value; }
        }

        /// <summary>
        /// The factory's Load runs this: the retry list is loaded before the screen publishes.
        /// </summary>
        public Task InitializeAsync()
        {
            return LoadRetryListAsync();
        }

        public void EnterWriteMode(string publishText)
        {
            BeginPublish(publishText);
        }

        private string GetPublishError(IEnumerable<DeviceResult<Device>> failures, Device device)
        {
            return GetFailureDisplayMessageFunc(failures, device);
        }

        private static bool IsSatelliteCloudGroup(KeyValuePair<Device, HashSet<DeviceResult<Device>>> group)
        {
            return group.Key is SatelliteCloud;
        }

        private static bool IsNotRepeater(Device device)
        {
            return !device.IsRepeater;
        }
    }
}
