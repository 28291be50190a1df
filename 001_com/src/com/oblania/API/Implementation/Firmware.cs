/*
 * Wraps a firmware entity and parses its version string into major, minor and patch numbers once,
 * in the constructor. Parent device and chip read and write straight through to the entity, while
 * the three numbers are cached in fields.
 */
using System;
using com.oblania.API.Implementation.Entities;
using Oblania.Types;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation
{
    internal class Firmware : BaseObject<FirmwareEntity>, IFirmware, IIdentifiable
    {
        private int _major;
        private int _minor;
        private int _patch;
       
        public Firmware(FirmwareEntity entity, ISyncService<Firmware> syncService) : base(entity)
        {
            _entity = entity;
            // Splitting on both '.' and '+' turns "1.4.2+77" into ["1","4","2","77"]; only the
            // first three parts are read, so anything after '+' is ignored. A version with fewer
            // than three parts, or a non-numeric part, makes the constructor throw.
            var parts = Version.Split(new Char[]{'.','+'});
            _major = Convert.ToInt32(parts[0]);
            _minor = Convert.ToInt32(parts[1]);
            _patch = Convert.ToInt32(parts[2]);
            
        }

        public override void SetSyncService(ISyncService svc) 
        {
           //NOP for the moment
        }

        
        public Guid ParentDeviceId 
        { 
            get 
            { 
                return _entity.ParentDeviceId; 
            }
            set
            {
                _entity.ParentDeviceId = value;
            }    
        }

        public tChip Chip 
        { 
            get 
            { 
                // The entity keeps the chip as an int; casting to tChip succeeds even for a value
                // with no matching enum member.
                return (tChip)_entity.Chip; 
            }
            set
            {
                _entity.Chip = (int)value;
            }    
        }

        public String Version
        {
            get{ return _entity.Version; }
        }

        public int Major
        {
            get{ return _major; }

        }

        public int Minor
        {
            get{ return _minor;}
        }

        public int Patch
        {
            get{ return _patch;}

        }
    }
}   
