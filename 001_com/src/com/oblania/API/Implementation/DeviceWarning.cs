/*
 * Wraps a device warning entity read-only, passing through its device id and casting its stored
 * warning value to DeviceWarnings.
 */
using com.oblania.API.Implementation.Entities;
using Oblania.Projects2;
using System;
 
namespace com.oblania.API.Implementation
{
    public class DeviceWarning : IDeviceWarning
    {
        private DeviceWarningEntity _entity;

        public DeviceWarning(DeviceWarningEntity entity)
        {
            _entity = entity;
        }
        public Guid DeviceId
        {
            get { return _entity.DeviceId; }
        }

        /// <summary>
        /// The cast does not check that the stored value is a defined member of the enum.
        /// </summary>
        public DeviceWarnings Warning
        {
            get { return (DeviceWarnings)_entity.DeviceWarning; }
        }
    }
}
