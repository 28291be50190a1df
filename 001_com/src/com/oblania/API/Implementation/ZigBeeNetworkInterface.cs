/*
 * Presents a ZigBee network interface by reusing the base NetworkInterface, built from an entity
 * and a sync service, and adding a MacAddress that reads the entity's ZigBee MAC address on each
 * access.
 */
using Oblania.Types;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using com.oblania.API.Implementation.Entities;
using Oblania.Sync;

namespace com.oblania.API.Implementation
{
    class ZigBeeNetworkInterface : NetworkInterface,
        IZigBeeNetworkInterface,
        INetworkInterface,
        IRepositoryObject,
        IKeyedObject,
        INotifyPropertyChanged
    {
        /// <summary>
        /// Hands the entity and sync service to the base constructor unchanged and sets no state of
        /// its own.
        /// </summary>
        public ZigBeeNetworkInterface(NetworkInterfaceEntity entity, ISyncService<NetworkInterface> svc) : base(entity, svc) { }

        /*
            IZigBeeNetworkInterface Member
        */
        public ulong MacAddress => _entity.ZigBeeMACAddress;
    }
}
