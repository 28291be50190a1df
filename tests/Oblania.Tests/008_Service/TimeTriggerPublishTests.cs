using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.Service
{
    /// <summary>
    /// The shows' publish (DeviceSetFactory.CreateTimeTriggerDeviceSet, the location publish's time trigger step) to
    /// the hub that runs them, on the device stand-in.
    /// </summary>
    public class TimeTriggerPublishTests
    {
        // A show run by its show group, at a place with daylight saving: its clock triggers and the sunrise and sunset
        // ones are stored in the order of the day (the clock triggers fall outside the year's sunrise and sunset
        // hours), disabled until the group runs them; the hub gets its daylight saving (one hour).
        [Fact]
        public async Task A_group_controlled_shows_triggers_are_stored_in_the_order_of_the_day_around_sunrise_and_sunset()
        {
            var location = new Location { TimeZone = "America/Chicago", Lat = 41.88m, Long = -87.63m };
            location.CreateNewGroup();
            var hub = new SatelliteCloud(location) { LongAddress = 0x0011223344556677UL, LogicalAddress = 6, IsProvisioned = true };
            var showGroup = new Scene(location) { Name = "Show group", TimeTriggerGroupNum = 5, SceneType = Scene.SceneTypes.ShowEnable };
            var show = new TimeTriggerEntry(location) { RunTime = "1,2,3,4,5", TimeTriggerEnableMode = TimeTriggerEnableMode.SHOW_WITH_GRP, MasterGroup = new MasterGroup(location), Scene = showGroup };
            Scene noon = Add(location, show, TimeTriggerType.Manual, t => t.ManualTime = "0 12");
            Scene sunset = Add(location, show, TimeTriggerType.Astronomical, t => { t.AstronomicalSetting = AstronomicalSettingType.Sunset; t.AstronomicalOffset = "-15 0"; });
            Scene night = Add(location, show, TimeTriggerType.Manual, t => t.ManualTime = "0 23");
            Scene early = Add(location, show, TimeTriggerType.Manual, t => t.ManualTime = "0 3");
            Scene sunrise = Add(location, show, TimeTriggerType.Astronomical, t => { t.AstronomicalSetting = AstronomicalSettingType.Sunrise; t.AstronomicalOffset = "10 0"; });

            var received = await DeviceSetFactoryTests.PublishAsync("CreateTimeTriggerDeviceSet", new HashSet<Device> { hub }, new List<TimeTriggerEntry> { show }, location, true, true);

            var triggers = received.Where(c => c.Key == "kOpcodeType_StoreTimeTrigger").Select(c => StoredTimeTrigger.FromBytes(c.Value)).ToList();
            Assert.Equal(new[] { early, sunrise, noon, sunset, night }.Select(s => s.LogicalIdentifier), triggers.Select(t => (int)t.SceneId));
            Assert.Equal(Enumerable.Range(0, 5), triggers.Select(t => (int)t.Index));
            Assert.All(triggers, t => Assert.Equal(5, t.Schedule.Group));
            Assert.All(triggers, t => Assert.Equal(0, t.Flags & StoredTimeTrigger.FlagEnabled));
            ThreePartRecord daylightSaving = ThreePartRecord.FromBytes(Assert.Single(received, c => c.Key == "kOpcodeType_TimeSetDST").Value);
            Assert.Equal(1, daylightSaving.Third.Offset);
        }

        // A place that keeps daylight saving now but had none in 1970: its hub still gets the one hour.
        [Fact]
        public async Task A_hub_gets_its_places_daylight_saving_of_today_not_that_of_1970()
        {
            var location = new Location { TimeZone = "Europe/Berlin", Lat = 52.52m, Long = 13.40m };
            var hub = new SatelliteCloud(location) { LongAddress = 0x0011223344556677UL, LogicalAddress = 6, IsProvisioned = true };

            var received = await DeviceSetFactoryTests.PublishAsync("CreateTimeTriggerDeviceSet", new HashSet<Device> { hub }, new List<TimeTriggerEntry>(), location, true, true);

            ThreePartRecord daylightSaving = ThreePartRecord.FromBytes(Assert.Single(received, c => c.Key == "kOpcodeType_TimeSetDST").Value);
            Assert.Equal(1, daylightSaving.Third.Offset);
        }

        static Scene Add(Location location, TimeTriggerEntry entry, TimeTriggerType type, Action<TimeTrigger> set)
        {
            var scene = new Scene(location) { Name = entry.TimeTriggers.Count() + " " + type, LogicalIdentifier = location.GetNextSceneId() };
            scene.AddSceneState(new SceneState(location) { IsOn = true, IsEnabled = true, Intensity = 50 });
            var trigger = new TimeTrigger(location) { TimeTriggerEntry = entry, TimeTriggerType = type, Scene = scene, Location = location };
            set(trigger);
            entry.AddTrigger(trigger);
            return scene;
        }
    }
}
