using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Controller.Helpers;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.SatelliteControl.DmxInput;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensDmxTests
    {
        // The DMX input page (the satellite screen's, for the satellite selected) maps a group to DMX channels: the
        // 8/16-bit switch shows those profiles only, a start channel must leave room for every slot of the profile (two a
        // channel at 16 bits), and Set sends the filled trigger. The brightness override needs the satellite at the
        // location's required firmware.
        [Fact]
        public Task A_group_maps_to_DMX_channels_in_8_and_16_bit()
        {
            var location = new Location();
            location.CreateNewGroup();
            var satellite = new Satellite(location) { ImxVersion = "1.4.0+0", IsProvisioned = true };
            var group = location.CreateNewGroup();
            group.Name = "Lobby";
            location.RootGroup.AddSubGroup(group);
            DmxTrigger sent = null;
            return ControlScreensSatelliteSetupTests.Opened(location, async screen =>
            {
                IMessenger messenger = SimpleIoc.Default.GetInstance<IMessenger>();
                messenger.Register<MessageDefinitions.DmxTriggerSetMessage>(this, m => sent = m.Trigger);
                try
                {
                    await screen.SelectDeviceAsync(satellite);
                    GroupMappingViewModel mapping = ((SetupDmxInputViewModel)screen.CurrentViewModel).ContentTargets.Single(t => t.ContentTarget == group);
                    DmxProfileViewModel Profile(string name) => mapping.DmxProfilesShown.Single(p => p.Name == name);

                    mapping.SwitchTo8BitProfiles.Execute(null);
                    Assert.All(mapping.DmxProfilesShown.Where(p => p.IsVisible), p => Assert.EndsWith(" 8-bit", p.Name));
                    Assert.True(Profile("RGB 8-bit").IsVisible);
                    mapping.SwitchTo16BitProfiles.Execute(null);
                    Assert.All(mapping.DmxProfilesShown.Where(p => p.IsVisible), p => Assert.EndsWith(" 16-bit", p.Name));
                    Assert.True(Profile("RGB 16-bit").IsVisible);

                    mapping.SelectedDmxProfile = Profile("RGB 16-bit");
                    mapping.StartChannel = 508;
                    Assert.True(mapping.IsStartChannelInvalid);
                    mapping.StartChannel = 507;
                    Assert.False(mapping.IsStartChannelInvalid);
                    Assert.True(mapping.IsConfigurationValid);
                    Assert.True(mapping.BrightnessOverrideAllowed);

                    mapping.SetButtonCommand.Execute(null);
                    Assert.Same(group, sent.Target);
                    Assert.Equal(507, sent.StartChannel);
                    Assert.Equal((int)DmxFixtureTypes.rgb16bit, sent.Profile);
                    Assert.True(mapping.HasSetting);

                    mapping.SelectedDmxProfile = Profile("RGB 8-bit");
                    mapping.StartChannel = 510;
                    Assert.True(mapping.IsConfigurationValid);
                    mapping.StartChannel = 511;
                    Assert.False(mapping.IsConfigurationValid);

                    satellite.ImxVersion = "1.3.9+0";
                    mapping.SelectedDmxProfile = Profile("RGB 8-bit");
                    Assert.False(mapping.BrightnessOverrideAllowed);
                    Assert.False(mapping.AlwaysApplyAllowed);
                }
                finally
                {
                    messenger.Unregister(this);
                }
            });
        }
    }
}
