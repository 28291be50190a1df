using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.LightContentControl;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensLightContentTests
    {
        // The light content detail's Play (PlayCommand): a dimming curve plays at full intensity only where every
        // provisioned device runs the dim curve sync firmware (LocationRules.SupportsDimmingCurve); elsewhere Play
        // does nothing. The constructor names WPF's Point, which Mono can't load, so the screen is made without it.
        [Fact]
        public void A_dimming_curve_plays_only_where_the_devices_run_the_dim_curve_firmware()
        {
            var location = new Location();
            var lamp = new Lamp { Name = "Hall", IsProvisioned = true, LongAddress = 0x0011223344556677UL, EmberVersion = "1.12.0+0" };
            DeviceEntityHelper.AttachNewDevice(location, lamp);
            var curve = new LightContent { ContentType = LightContent.ContentTypes.DimmingCurve, Intensity = 40 };
            var played = new List<LightContent>();
            var detail = (ContentDetailViewModel)FormatterServices.GetUninitializedObject(typeof(ContentDetailViewModel));
            Set(detail, "_lightContent", curve);
            Set(detail, "_controlContext", (ControlContext)new LampService(location, played).GetTransparentProxy());
            MethodInfo play = typeof(ContentDetailViewModel).GetMethod("PlayContent", BindingFlags.Instance | BindingFlags.NonPublic);

            play.Invoke(detail, null);
            Assert.Empty(played);

            lamp.EmberVersion = "1.15.0+0";
            play.Invoke(detail, null);
            Assert.Same(curve, Assert.Single(played));
            Assert.Equal(100, curve.Intensity);
        }

        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        // A ControlContext that answers the location and records what it is asked to play.
        class LampService : RealProxy
        {
            readonly Location location;
            readonly List<LightContent> played;

            public LampService(Location location, List<LightContent> played) : base(typeof(ControlContext))
            {
                this.location = location;
                this.played = played;
            }

            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == "SelectContent")
                {
                    played.Add((LightContent)call.Args[0]);
                    return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
                }

                Assert.Equal("get_Location", call.MethodName);
                return new ReturnMessage(location, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
