using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.Modules.LightContentControl;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensLightContentTests
    {
        // The light content detail's Play (PlayContentCommand, the detail made by the factory over the control screens'
        // lighting state): a dimming curve plays, at full intensity, only where every provisioned device runs the dim
        // curve sync firmware (LocationRules.SupportsDimmingCurve); elsewhere Play does nothing.
        [Fact]
        public async Task A_dimming_curve_plays_only_where_the_devices_run_the_dim_curve_firmware()
        {
            var location = new Location();
            var lamp = new Lamp { Name = "Hall", IsProvisioned = true, LongAddress = 0x0011223344556677UL, EmberVersion = "1.12.0+0" };
            DeviceEntityHelper.AttachNewDevice(location, lamp);
            var curve = new LightContent { ContentType = LightContent.ContentTypes.DimmingCurve, Intensity = 40 };
            var messenger = new Messenger();
            var store = new PersistenceService(Oblania.Data.Endpoint.Test);
            var lighting = new LightingViewModel(location, new InstallationConnection(new ControllerSession()), null, null, messenger, store);
            await lighting.InitializeAsync();
            lighting.SetCurrentGroup(new Group(location) { Name = "Front", LogicalAddress = 0x4003 });
            var played = new List<LightContent>();
            lighting.ContentApplied += played.Add;
            ContentDetailViewModel detail = await new ViewModelFactory(null, null, messenger, null, null, null, store)
                .CreateContentDetailAsync(curve, lighting, ColorDirectorViewModel.ColorDirectorModes.Group);

            detail.PlayContentCommand.Execute(null);
            Assert.Empty(played);

            lamp.EmberVersion = "1.15.0+0";
            detail.PlayContentCommand.Execute(null);
            Assert.Same(curve, Assert.Single(played));
            Assert.Equal(100, curve.Intensity);
        }
    }
}
