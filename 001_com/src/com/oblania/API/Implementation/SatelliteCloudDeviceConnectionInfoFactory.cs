/*
 * Deserializes JSON into a SatelliteCloudDeviceConnectionInfo and returns it as an
 * IDeviceConnectionInfo; Instance builds a new factory on each read rather than caching one.
 */
using Newtonsoft.Json;

namespace com.oblania.API.Implementation
{
    public class SatelliteCloudDeviceConnectionInfoFactory : IDeviceConnectionInfoFactory
    {
        #region Properties

        public static SatelliteCloudDeviceConnectionInfoFactory Instance
        {
            get
            {
                return new SatelliteCloudDeviceConnectionInfoFactory();
            }
        }

        #endregion Properties

        #region Public Methods
        public IDeviceConnectionInfo DeserializeJson(JsonReader reader, JsonSerializer serializer)
        {
            // The caller's serializer settings and converters apply; a null result casts to null.
            return (IDeviceConnectionInfo)serializer.Deserialize(reader, typeof(SatelliteCloudDeviceConnectionInfo));
        }
        #endregion Public Methods
        
    }
}
