/*
 * Wraps a system status entity read-only, passing its publishing and firmware flags through and
 * wrapping each device warning entity in a DeviceWarning once, in the constructor. Later changes
 * to the entity's warning collection are not reflected in the wrapped list.
 */
using com.oblania.API.Implementation.Entities;
using Oblania.Projects2;
using System.Collections.Generic;

namespace com.oblania.API.Implementation
{
    public class SystemStatus : ISystemStatus
    {
        SystemStatusEntity _entity = null;
        List<IDeviceWarning> _deviceWarningList = null;
        List<IPublishingError> _publishingErrorList = null;

        public SystemStatus(SystemStatusEntity entity)
        {
            _entity = entity;
            _deviceWarningList = new List<IDeviceWarning>();
            // A null warning collection throws here, and an empty one gives an empty list.
            foreach (DeviceWarningEntity warning in _entity.DeviceWarnings)
            {
                _deviceWarningList.Add(new DeviceWarning(warning));
            }
        }

        public SystemStatusEntity Entity
        {
            get {
                return _entity;
            }
            
        }

        public bool PublishingComplete
        {
            get
            {
                return _entity.PublishingComplete;
            }            
        }

        public bool FirmwareNeedsUpdate
        {
            get
            {
                return _entity.FirmwareNeedsUpdate;
            }
        }

        /// <summary>
        /// Every call returns the same list instance, so a caller that changes it changes what
        /// later callers see.
        /// </summary>
        public List<IDeviceWarning> DeviceWarnings
        {
            get {                
                return _deviceWarningList;
                }

        }

        public List<IPublishingError> PublishingErrors
        {
            get {
                return _publishingErrorList;
                }

        }
    }
}
