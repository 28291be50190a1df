/*
 * Represents a lamp device whose emitters are looked up in the object repository of the lamp's
 * PAN.
 */
using System.Collections.Generic;
using com.oblania.API.Implementation.Entities;
using Oblania.Types;

namespace com.oblania.API.Implementation
{
    internal class Lamp : Device, ILamp
    {
        private IList<Emitter> _emitters;
        public Lamp(DeviceEntity entity, ISyncService<Device> syncService) : base(entity, syncService)
        {            
        }

        public IEnumerable<IEmitter> Emitters
        {
            get
            {
                // Loaded on first read and then cached, so emitters added to the repository later
                // are not seen by this instance.
                if(_emitters == null) _emitters = ObjectRepository.GetInstance(PANId).GetItems<Emitter>(x => x.ParentLampId == Id);
                return _emitters;
            }
        }      
    }
}
