/*
 * Builds entity records that share one newly generated PAN id and turns each into an object with
 * ObjectFactory.CreateObject. Each object goes into the repository fetched for that PAN id. The
 * method throws a bare Exception when an object is null or is not the expected type. Its second
 * half builds a ballast record plus network interface, emitter and firmware records that name the
 * ballast's Id as their parent. It adds those children before the ballast, then reads the
 * ballast's FixtureAssignments and Emitters collections.
 */
using System;
using System.Linq;
using com.oblania.API.Drivers;
using Oblania.Types;
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Implementation;

namespace com.oblania.API.Implementation 
{
    public class EntityTests 
    {
        public void TestEntities()
        {
            // A fresh Guid per run keys a new repository, and every entity below copies it into
            // PANId.
            var panid = Guid.NewGuid();

            // The repository is looked up by the PAN id, so every AddItem call in this method
            // targets the same instance.
            var repo = ObjectRepository.GetInstance(panid);

            //create base devices
            var ded0 = new DeviceEntity();
            ded0.IsProvisioned = true;
            ded0.Type = "com.oblania.base.device";
            ded0.Id = Guid.NewGuid();
            ded0.PANId = panid;

            // The `as Device` cast yields null rather than throwing on a mismatch; the null check
            // below detects it, but only after the object has been passed to AddItem.
            var d0 = ObjectFactory.CreateObject<Device>(ded0, null) as Device;
            repo.AddItem(d0);

            //assert it exists
            if (d0 == null)
            {
                throw new Exception();
            }

            var ded1 = new DeviceEntity();
            ded1.IsProvisioned = true;
            ded1.Type = "com.oblania.electrical.ballast";
            ded1.Id = Guid.NewGuid();
            ded1.PANId = panid;

            var d1 = ObjectFactory.CreateObject<Device>(ded1, null) as Device;
            repo.AddItem(d1);

            //assert it exists and is the correct type
            if (d1 as Ballast == null)
            {
                // Reached when `d1 as Ballast` is null, meaning the ballast type string did not
                // produce a Ballast or produced nothing.
                throw new Exception();
            }

            var ded2 = new DeviceEntity();
            ded2.IsProvisioned = true;
            ded2.Type = "com.oblania.control";
            ded2.Id = Guid.NewGuid();
            ded2.PANId = panid;

            var d2 = ObjectFactory.CreateObject<Device>(ded2, null) as Device;
            repo.AddItem(d2);

            //assert it exists and is the correct type
            if (d2 as Control == null)
            {
                // Same check for the control type string, which must produce a Control.
                throw new Exception();
            }

            var ed = new EmitterEntity();
            ed.Subchannel = 0;
            ed.Type = "com.oblania.base.emitter";
            ed.Id = Guid.NewGuid();
            ed.PANId = panid;

            var e0 = ObjectFactory.CreateObject<Emitter>(ed, null) as Emitter;
            repo.AddItem(e0);

            //assert it exists
            if (e0 == null)
            {
                throw new Exception();
            }

            var fd0 = new FirmwareEntity()
            {
                Id = Guid.NewGuid(),
                Type = "com.oblania.base.firmware",
                PANId = panid,
                Version = "0.0.0.0"
            };
            var f0 = ObjectFactory.CreateObject<Firmware>(fd0, null) as Firmware;
            repo.AddItem(f0);

            //assert it exists
            if (f0 == null)
            {
                throw new Exception();
            }

            // The Id of this second ballast record is the parent id that the interface, emitter
            // and firmware records below point to. Its ParentNetworkInterfaceId is left as
            // Guid.Empty.
            DeviceEntity dd0 = new DeviceEntity
            {
                Id = Guid.NewGuid(),
                PANId = panid,
                Type = "com.oblania.electrical.ballast",
                IsProvisioned = true,
                ModelName = "Lombardy",
                Name = "Lombardy1",
                ParentNetworkInterfaceId = Guid.Empty,
                SerialNumber = "000102030405"
            };

            NetworkInterfaceEntity nid0 = new NetworkInterfaceEntity()
            {
                Id = Guid.NewGuid(),
                PANId = panid,
                Type = "com.oblania.network.interface.ip",
                ParentDeviceId = dd0.Id
            };

            EmitterEntity ee0 = new EmitterEntity()
            {
                Id = Guid.NewGuid(),
                PANId = panid,
                Type = "com.oblania.base.emitter",
                ParentLampId = dd0.Id,
                Subchannel = 0
            };

            FirmwareEntity fe0 = new FirmwareEntity()
            {
                Id = Guid.NewGuid(),
                PANId = panid,
                Type = "com.oblania.base.firmware",
                Version = "2.1.0",
                ParentDeviceId = dd0.Id
            };

            // The children are created and added before the ballast object, so they are already in
            // the repository when the ballast is created.
            var firm = ObjectFactory.CreateObject<Firmware>(fe0, null) as Firmware;
            repo.AddItem(firm);

            var e = ObjectFactory.CreateObject<Emitter>(ee0, null) as Emitter;
            repo.AddItem(e);

            var i = ObjectFactory.CreateObject<NetworkInterface>(nid0, null) as NetworkInterface;
            repo.AddItem(i);

            var d = ObjectFactory.CreateObject<Device>(dd0, null) as Ballast;
            repo.AddItem(d as Device);

            // ToArray materialises both collections; FirstOrDefault gives null rather than
            // throwing if Emitters is empty.
            var a = ((Ballast)d).FixtureAssignments.ToArray();

            var erz = ((Ballast)d).Emitters.ToArray();
            var f = erz.FirstOrDefault();
        }
    }
}
