using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Controller.Helpers;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.SatelliteControl.DmxInput;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensDmxTests
    {
        // The DMX input screen maps a group to DMX channels: the 8/16-bit switch shows that list only, a start channel
        // must leave room for every slot of the profile (two a channel at 16 bits), and Set sends the filled trigger.
        // The brightness override needs the satellites at the location's required firmware. The constructor builds
        // WPF-dispatched commands Mono can't load, so the screen is made without it and given what it sets.
        [Fact]
        public void A_group_maps_to_DMX_channels_in_8_and_16_bit()
        {
            var location = new Location();
            var satellite = new Satellite(location) { ImxVersion = "1.4.0+0", IsProvisioned = true };
            var group = new Group(location) { Name = "Lobby" };
            var profiles = new[]
            {
                new DmxProfileViewModel(DmxFixtureTypes.I8bit, "I 8-bit", "", ""),
                new DmxProfileViewModel(DmxFixtureTypes.I16bit, "I 16-bit", "", ""),
                new DmxProfileViewModel(DmxFixtureTypes.rgb8bit, "RGB 8-bit", "", ""),
                new DmxProfileViewModel(DmxFixtureTypes.rgb16bit, "RGB 16-bit", "", ""),
            };
            var messenger = new Messenger();
            DmxTrigger sent = null;
            messenger.Register<MessageDefinitions.DmxTriggerSetMessage>(this, m => sent = m.Trigger);

            var mapping = (GroupMappingViewModel)FormatterServices.GetUninitializedObject(typeof(GroupMappingViewModel));
            Set(mapping, "_messenger", messenger);
            Set(mapping, "_context", (ControlContext)new AccessRightsOnly(location).GetTransparentProxy());
            Set(mapping, "_contentTarget", group);
            Set(mapping, "_satellite", satellite);
            Set(mapping, "_dmxProfilesShown", profiles.ToList());
            Set(mapping, "_startChannel", 1);

            Run(mapping, "ExecuteSwitchTo8BitCommand");
            Assert.Equal(new[] { "I 8-bit", "RGB 8-bit" }, profiles.Where(p => p.IsVisible).Select(p => p.Name).ToArray());
            mapping.DMX8BitSelected = false;
            Run(mapping, "OnDmxBitSelectionChanged");
            Assert.True(mapping.DMX16BitSelected);
            Assert.Equal(new[] { "I 16-bit", "RGB 16-bit" }, profiles.Where(p => p.IsVisible).Select(p => p.Name).ToArray());

            mapping.SelectedDmxProfile = profiles[3];
            mapping.StartChannel = 508;
            Assert.True(mapping.IsStartChannelInvalid);
            mapping.StartChannel = 507;
            Assert.False(mapping.IsStartChannelInvalid);
            Assert.True(mapping.IsConfigurationValid);
            Assert.True(mapping.BrightnessOverrideAllowed);

            Run(mapping, "HandlerOfSetCommand");
            Assert.Same(group, sent.Target);
            Assert.Equal(507, sent.StartChannel);
            Assert.Equal((int)DmxFixtureTypes.rgb16bit, sent.Profile);
            Assert.True(mapping.HasSetting);

            mapping.SelectedDmxProfile = profiles[2];
            mapping.StartChannel = 510;
            Assert.True(mapping.IsConfigurationValid);
            mapping.StartChannel = 511;
            Assert.False(mapping.IsConfigurationValid);

            satellite.ImxVersion = "1.3.9+0";
            mapping.SelectedDmxProfile = profiles[2];
            Assert.False(mapping.BrightnessOverrideAllowed);
            Assert.False(mapping.AlwaysApplyAllowed);
        }

        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        static void Run(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
        }

        // A ControlContext that answers only AccessRights, the one member the mapping reads.
        class AccessRightsOnly : RealProxy
        {
            readonly Location location;

            public AccessRightsOnly(Location location) : base(typeof(ControlContext))
            {
                this.location = location;
            }

            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Assert.Equal("get_AccessRights", call.MethodName);
                return new ReturnMessage(location, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
