using System;
using System.IO;
using System.Linq;
using Oblania.Data.Entities;
using Xunit;
using AnalogProfile = Oblania.Controller.Controller.AnalogProfile;

namespace Oblania.Tests.Service
{
    public class LocationExportTests
    {
        [Fact]
        public void An_installations_csv_export_reads_back_its_devices_groups_and_scenes()
        {
            var location = new Location();
            var root = new Group(location) { Name = "Installation", LogicalAddress = 0 };
            var kitchen = new Group(location) { Name = "Kitchen", LogicalAddress = 0x4001 };
            root.AddSubGroup(kitchen);
            var lamp = new Lamp(location) { Name = "Pendant", SerialNumber = "L7", LampType = LampType.HX, LongAddress = 0x0102030405060708UL, LogicalAddress = 7, Status = Device.DeviceStatus.Provisioned };
            var spare = new Lamp(location) { Name = "Spare", LampType = LampType.HX, LongAddress = 0x0102030405060709UL };
            var satellite = new Satellite(location) { Name = "Sat A", SerialNumber = "SAT42", LongAddress = 0x11UL, Status = Device.DeviceStatus.Provisioned };
            var port = new AnalogIoConfiguration(location) { Satellite = satellite, FirstPortNumber = 2, NumberOfPorts = 2, AnalogProfile = AnalogProfile.OccupancyMode };
            port.AddContentTargets(new[] { kitchen });
            lamp.AddEmitter(new Emitter(location));
            spare.AddEmitter(new Emitter(location));
            var scene = new Scene(location) { Name = "Evening" };
            scene.AddSceneStates(new[] { new SceneState(location) { Target = kitchen } });
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            try
            {
                Assert.True(new LocationValidator().Validate(location, path));

                var lines = File.ReadAllLines(path).ToList();
                // Each section is its title, its header row and its rows, then a blank line.
                Assert.Equal("\"Lamps\",", lines[0]);
                Assert.Equal("\"Pendant\",\"1\",\"L7\",\"\",\"Manual Control\",\"0\",\"0\",\"0\",\"0\",", lines[2]);
                Assert.DoesNotContain(lines, l => l.Contains("Spare"));
                Assert.StartsWith("\"Kitchen\",", lines[lines.IndexOf("\"Groups\",") + 3]);
                Assert.StartsWith("\"Evening\",\"Installation\",", lines[lines.IndexOf("\"Scenes\",") + 2]);
                // The analog port's row: its two ports, its hardware and direction (by their own names,
                // not their aliases), its profile's text and the group it targets.
                Assert.StartsWith("\"Sat A\",\"SAT42\",\"\",\"2, 3\",\"ContactClosure Input\",\" \",\"Occupancy Mode (Configure 2 scenes)\",\"Kitchen\",", lines[lines.IndexOf("\"Satellites AIO\",") + 2]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        // The groups' table has a keypads column, so each group's content stands under its Content Name header.
        [Fact]
        public void An_exports_group_rows_put_the_content_under_its_header()
        {
            var location = new Location();
            new Group(location) { Name = "Installation", LogicalAddress = 0 };
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            try
            {
                Assert.True(new LocationValidator().Validate(location, path));

                var lines = File.ReadAllLines(path).ToList();
                int title = lines.IndexOf("\"Groups\",");
                var headers = lines[title + 1].Split(',').ToList();
                Assert.Equal("\"Manual Control\"", lines[title + 2].Split(',')[headers.IndexOf("\"Content Name\"")]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void An_export_to_a_folder_that_does_not_exist_reports_failure()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "site.csv");

            Assert.False(new LocationValidator().Validate(new Location(), path));
        }
    }
}
