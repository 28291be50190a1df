/*
 * Creates a SatelliteCloudDeviceService for a given user behind IDeviceServiceFactory; Instance
 * returns a new factory on every access, so callers share no state through it.
 */
using Newtonsoft.Json;
using Newtonsoft;
using com.oblania.API.Utilities;

namespace com.oblania.API.Implementation
{
    public class SatelliteCloudDeviceServiceFactory : IDeviceServiceFactory
    {
        #region Properties

        public static IDeviceServiceFactory Instance
        {
            get
            {
                return new SatelliteCloudDeviceServiceFactory();
            }
        }

        #endregion Properties

        #region Public Methods

        public ISatelliteCloudDeviceService Create(IUser user)
        {
            return new SatelliteCloudDeviceService(user);
        }


        #endregion Public Methods
    }
}
