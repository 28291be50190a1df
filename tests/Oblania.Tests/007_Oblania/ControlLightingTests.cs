using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlLightingTests
    {
        // The control screens' lighting state (LightingViewModel, the ControlContext the detail screen's opener makes over
        // the installation's connection): content applied to the current group goes to the group's hub as the master
        // setting, then the lamp state; a scene faded is played by its id (PlayContent). The hub is on the device
        // stand-in (HubLinks), its network holding the group's lamp.
        [Fact]
        public Task Content_applied_to_a_group_is_sent_as_its_lamp_state_and_a_scene_is_played_by_its_id()
        {
            return HubLinks.WithHub(async (location, network, connection, standIn) =>
            {
                var lamp = new Lamp(location) { LampType = LampType.Bulb, LongAddress = 0x0102030405060708UL, LogicalAddress = 9, Network = network, IsProvisioned = true };
                lamp.AddEmitter(new Emitter(location));
                Group group = new Group(location) { LogicalAddress = 12 };
                group.AddEmitters(lamp.Emitters);
                var store = new PersistenceService(Oblania.Data.Endpoint.Test);
                await store.ClearAllEventsAsync();
                var lighting = new LightingViewModel(location, connection, null, null, new Messenger(), store);
                var applied = new System.Collections.Generic.List<LightContent>();
                lighting.ContentApplied += applied.Add;

                lighting.SetCurrentGroup(group);
                var content = new LightContent { Title = "Warm", XValue = 0.45, YValue = 0.41, Intensity = 60, WhiteSpectrum = 75, ContentType = LightContent.ContentTypes.Scene };
                lighting.ApplyLightContent(content);
                await lighting.FadeSceneAsync(new Scene(location) { LogicalIdentifier = 7 }, 1000);

                Assert.Same(content, Assert.Single(applied));
                Assert.Equal(60, group.CurrentIntensity);
                // The lamp state goes once the master setting is answered; the fade goes meanwhile.
                Assert.True(await ControlScreensLampTests.Eventually(() => standIn.Received.Any(r => r.Key == "kOpcodeType_ControlSetLampState")));
                var sent = standIn.Received.Select(r => r.Key).ToList();
                Assert.True(sent.IndexOf("kOpcodeType_ControlSetMasterBrightness") < sent.IndexOf("kOpcodeType_ControlSetLampState"));
                // The content's id leads the played record.
                Assert.Equal(new byte[] { 0, 7 }, standIn.Received.Single(r => r.Key == "kOpcodeType_PlayContent").Value.Take(2));
                Assert.DoesNotContain(store.LoadAllEventsAsync().Result, e => e.Item.EventType == Event.EventTypes.Exception);
            });
        }

        // A content previewed for a group (the colour director's SetGroupPosition) goes to that group, not to the
        // current one.
        [Fact]
        public Task Content_previewed_for_a_group_is_sent_to_that_group_not_the_current_one()
        {
            return HubLinks.WithHub(async (location, network, connection, standIn) =>
            {
                var lamp = new Lamp(location) { LampType = LampType.Bulb, LongAddress = 0x0102030405060708UL, LogicalAddress = 9, Network = network, IsProvisioned = true };
                lamp.AddEmitter(new Emitter(location));
                Group target = new Group(location) { LogicalAddress = 12 };
                target.AddEmitters(lamp.Emitters);
                var lighting = new LightingViewModel(location, connection, null, null, new Messenger(), null);
                lighting.SetCurrentGroup(new Group(location) { LogicalAddress = 13 });

                lighting.SetGroupPosition(target, new LightContent { XValue = 0.45, YValue = 0.41, Intensity = 60, ContentType = LightContent.ContentTypes.Scene }, 0);

                Assert.True(await ControlScreensLampTests.Eventually(() => standIn.Received.Any(r => r.Key == "kOpcodeType_ControlSetLampState")));
            });
        }

        // A colour outside the standard picker's triangle is clamped into it, on the content itself, unless the
        // location's white point allows the expanded gamut (LocationRules.AllowsExpandedGamut).
        [Fact]
        public void A_colour_outside_the_standard_gamut_is_clamped_unless_the_locations_white_point_allows_the_expanded_one()
        {
            foreach (var white in new[] { new { X = 0.4476, Y = 0.4074, Clamped = true }, new { X = 0.58, Y = 0.39, Clamped = false } })
            {
                Location location = new Location();
                Group group = new Group(location) { LogicalAddress = 3, DefaultChromaticityX = white.X, DefaultChromaticityY = white.Y };
                var lighting = new LightingViewModel(location, new InstallationConnection(new ControllerSession()), null, null, new Messenger(), null);
                lighting.SetCurrentGroup(group);
                var content = new LightContent { Title = "Deep red", XValue = 0.72, YValue = 0.27, Intensity = 80, ContentType = LightContent.ContentTypes.Scene };

                lighting.ApplyLightContent(content);

                // The nearest point of the triangle is its red corner.
                Assert.Equal(white.Clamped ? 0.6811 : 0.72, content.XValue, 4);
                Assert.Equal(content.XValue, group.CurrentChromaticityX);
            }
        }
    }
}
