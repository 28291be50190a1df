/*
 * Three internal subclasses of NetworkInterface that differ only in the interface they implement:
 * IGreenPHY, IWiFi or IEthernet. Callers can tell the kind by type alone, since none adds state or
 * behavior.
 */
using com.oblania.API.Interfaces;
using Newtonsoft.Json;
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Interfaces.Entities;

namespace com.oblania.API.Implementation
{
    #region GreenPHY

    /// <summary>
    /// GreenPHY Network Interface.
    /// </summary>
    internal class GreenPHYNetworkInterface : NetworkInterface, IGreenPHY
    {
        /// <summary>
        /// Passes the entity and sync service unchanged to the base constructor.
        /// </summary>
        public GreenPHYNetworkInterface(NetworkInterfaceEntity entity, ISyncService<NetworkInterface> svc) : base(entity,svc)
        {
        }
    }

    #endregion

    #region WiFi

    /// <summary>
    /// WiFi Network Interface.
    /// </summary>
    internal class WiFiNetworkInterface : NetworkInterface, IWiFi
    {
        /// <summary>
        /// Like the GreenPHY constructor, all setup is left to the base class.
        /// </summary>
        public WiFiNetworkInterface(NetworkInterfaceEntity entity, ISyncService<NetworkInterface> svc) : base(entity,svc)
        {
        }
    }

    #endregion

    #region Ethernet

    /// <summary>
    /// Ethernet Network Interface.
    /// </summary>
    internal class EthernetNetworkInterface : NetworkInterface, IEthernet
    {
        /// <summary>
        /// Adds no setup beyond the base constructor.
        /// </summary>
        public EthernetNetworkInterface(NetworkInterfaceEntity entity, ISyncService<NetworkInterface> svc) : base(entity, svc)
        {

        }
    }

    #endregion
}
