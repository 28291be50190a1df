using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.TimeTriggers;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    // The time trigger screen's assignment tabs: the manual tab's clock time and the astronomical tab's offset, each
    // read and written straight through to the show's trigger in the form the publish reads ("minutes hours").
    public class ControlAssignmentTests
    {
        [Fact]
        public void The_manual_tab_stores_the_typed_clock_time_on_the_trigger()
        {
            var location = new Location();
            var trigger = new TimeTrigger(location) { TimeTriggerType = TimeTriggerType.Manual };

            var manual = new ManualAssignmentViewModel(null, null, location, Context(), null, trigger);
            // A new trigger is given noon, so it is never saved without a time.
            Assert.Equal("0 12", trigger.ManualTime);

            manual.WallClockTime = "7:45 PM";

            Assert.Equal("45 19", trigger.ManualTime);
            Assert.Equal("7:45 PM", manual.WallClockTime);
        }

        [Fact]
        public void The_astronomical_tab_stores_a_signed_offset_and_keeps_the_last_valid_one()
        {
            var location = new Location();
            var trigger = new TimeTrigger(location) { TimeTriggerType = TimeTriggerType.Astronomical };
            var astronomical = new AstronomicalAssignmentViewModel(null, null, location, Context(), null, trigger);
            Assert.Equal("+0:00", astronomical.SelectedAstronomicalOffset);

            astronomical.SelectedAstronomicalOffset = "-1:15";
            Assert.Equal("-15 -1", trigger.AstronomicalOffset);

            // An offset without a sign is refused: the last valid one stays.
            astronomical.SelectedAstronomicalOffset = "2:30";
            Assert.Equal("-15 -1", trigger.AstronomicalOffset);
            Assert.Equal("-1:15", astronomical.SelectedAstronomicalOffset);
        }

        static ControlContext Context()
        {
            return (ControlContext)new NoLighting().GetTransparentProxy();
        }

        // The shared lighting as the assignment tabs' base reads it when made: its curve manager, keypad lighting and
        // scene player, none of which these tabs' times use.
        class NoLighting : RealProxy
        {
            public NoLighting() : base(typeof(ControlContext))
            {
            }

            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Assert.StartsWith("get_tpyhovgdp", call.MethodName);
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
