/*
 * Represents a virtual touchpad device and creates new ones on the server, then finds its
 * brightness group and brightness buttons among its IO interfaces.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Implementation.Entities;
using Oblania.Types;

namespace com.oblania.API.Implementation
{
    internal class VirtualTouchpad : Device, IVirtualTouchpad
    {
        public VirtualTouchpad(DeviceEntity entity, ISyncService<Device> syncService) : base(entity, syncService)
        {
        }

        /// <summary>
        /// Builds a provisioned, user-created device entity and saves it through a new device sync
        /// service that reuses the given service's URL, credentials and hub capabilities. Only
        /// after that save does it create a TouchpadFaceplate IO interface parented to the new
        /// entity's Id and save it through its own sync service. The faceplate is not returned.
        /// </summary>
        public static async Task<VirtualTouchpad> CreateAsync(String name, String serial, int logical, Guid panID, ISyncService service, CancellationToken token)
        {
            var entity = new DeviceEntity() { IsProvisioned = true, Name = name, SerialNumber = serial, PANId = panID, IsUserCreated = true, Logical = logical, Type=typeof(VirtualTouchpad).Name};
            var vtp = new VirtualTouchpad(entity, new ObjectSyncService<AjaxDeviceUpdateAction>(service.ServerUrl, panID, service.UserCredentials, service.HubCapabilities));
            await vtp.SaveAsync(token);

            var ioie = new IOInterfaceEntity() { PANId = panID, ParentDeviceId = entity.Id, Type=typeof(TouchpadFaceplate).Name };
            var svc = new ObjectSyncService<AjaxIOInterfaceUpdateAction>(service.ServerUrl, panID, service.UserCredentials, service.HubCapabilities);
            var faceplate = new TouchpadFaceplate(ioie, svc);
            await svc.UpdateItemAsync(faceplate, token);

            return vtp;
        }
        
        public IBrightnessGroup BrightnessGroup 
        { 
            get 
            { 
                // Returns the first IO interface that is a brightness group, or null when there is
                // none.
                return (IBrightnessGroup)IOInterfaces.OfType<IBrightnessGroup>().FirstOrDefault();
            }
        }

        public bool BrightnessButtonsPresent
        {
            get
            {
                if (BrightnessGroup == null) return false;
                // True only if some button's first input state is a brightness step or level
                // press; a button with no states yields null, which matches neither.
                // BrightnessGroup is evaluated twice, and each evaluation scans IOInterfaces.
                return BrightnessGroup.Buttons.OfType<IButton>().Any(b => b.InputFixtureStates.FirstOrDefault() is TouchpadBrightnessStepButtonPressed || b.InputFixtureStates.FirstOrDefault() is TouchpadBrightnessLevelButtonPressed);
            }
        }        
    }
}
