using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.Publish;
using Oblania.Utils.Reporting;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The publish screen (PublishViewModel): a publish in which one hub fails lists that hub alone for retry; Ignore
    /// reports the failure passed over with the listed hub; Retry All publishes the listed hub again and, once it
    /// goes through, empties the list and reports success. The installation's connection is a stand-in that fails
    /// the hubs it is told to, and the factory's two tree calls are made as ViewModelFactory makes them; the
    /// screen's storage calls are
    /// recorded, so the installation stays out of the shared test store (the sync tests upload what it holds). The constructor's WPF-dispatched
    /// commands don't load under Mono, so the screen is made without it and the commands' methods are run.
    /// </summary>
    public class PublishScreenTests
    {
        [Fact]
        public async Task A_publish_with_one_failing_hub_lists_it_for_retry_and_Ignore_and_Retry_All_act_on_it()
        {
            var location = new Location { Title = "Publish screen" };
            var hall = new SatelliteCloud { Name = "Hall", SerialNumber = "2A", IsProvisioned = true };
            var yard = new SatelliteCloud { Name = "Yard", SerialNumber = "2B", IsProvisioned = true };
            DeviceEntityHelper.AttachNewDevice(location, hall);
            DeviceEntityHelper.AttachNewDevice(location, yard);
            var connection = new Connection { Failing = { yard } };
            var messenger = new Messenger();
            var screen = (PublishViewModel)FormatterServices.GetUninitializedObject(typeof(PublishViewModel));
            Set(screen, "deviceTreeLoader", new Proxy<IDialogService2>(call => call.MethodName == "CreateFilterableTreeViewAsync"
                ? (object)Task.FromResult(new FilterableTreeViewModel())
                : Task.FromResult(new PublishRetryTreeItem(messenger, (Device)call.Args[0], (AppContext)call.Args[1], (FilterableTreeItem)call.Args[2]))).Make());
            Set(screen, "location", location);
            var events = new List<string>();
            Set(screen, "persistenceService", new Proxy<IPersistenceService>(call =>
            {
                if (call.MethodName == "CreateEvent") events.Add((Event.EventTypes)call.Args[0] + ": " + call.Args[1]);
                return call.MethodName == "SaveLocationAsync" ? Task.FromResult<PersistenceResult<Location>>(null) : null;
            }).Make());
            Set(screen, "appContext", new Proxy<AppContext>(call => call.MethodName == "get_Synchronizer" ? (object)connection : connection).Make());
            var reports = new List<DeviceBinding>();
            screen.StatusChanged = reports.Add;
            await screen.Load();
            screen.BeginPublish();

            await screen.PublishDevicesAsync(new CommandPublisher(), new HashSet<Device> { hall, yard }, false, false, false, false, null, false);

            var row = (PublishRetryTreeItem)Assert.Single(screen.RetryListVM.RootNode.Children);
            Assert.Same(yard, row.Device);
            Assert.Equal("Move closer to this device and retry. If the problem persistes try running Diagnostics.", row.PublishError);
            Assert.True(screen.IsShowingError);
            Assert.Contains("PublishFailure: Error(s) occurred during publishing", events);
            Assert.Empty(reports);

            await Run(screen, "IgnoreFailuresAsync");
            Assert.Equal(PublishStatus.Ignored, reports.Last().Status);
            Assert.Equal(new[] { yard }, reports.Last().Devices);

            connection.Failing.Clear();
            await Run(screen, "RetryAllAsync");
            Assert.Equal(1, connection.Flushes);
            Assert.Equal(new[] { yard }, connection.Published.Last());
            Assert.Empty(screen.RetryListVM.RootNode.Children);
            Assert.Equal(PublishStatus.Success, reports.Last().Status);
            Assert.Equal("DevicePublish: Publish Succeeded", events.Last());
        }

        static void Set(PublishViewModel screen, string field, object value)
        {
            typeof(PublishViewModel).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, value);
        }

        static Task Run(PublishViewModel screen, string method)
        {
            return (Task)typeof(PublishViewModel).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, null);
        }

        // The installation's connection: publishes fail for the hubs in Failing.
        class Connection : IPublishOperations, IPublishHandler
        {
            public readonly HashSet<Device> Failing = new HashSet<Device>();
            public readonly List<Device[]> Published = new List<Device[]>();
            public int Flushes;

            public Task<IEnumerable<DeviceResult<Device>>> PublishAsync(Location location, ISet<Device> devices, CommandPublisher deviceSet, IProgress<int> progress,
                bool forceFullPublish, bool resendUnchanged, bool skipVerify, bool extraFlag1, bool? extraFlag2)
            {
                Published.Add(devices.ToArray());
                // A failed message with no status reply, as the collector's own steps report one.
                return Task.FromResult<IEnumerable<DeviceResult<Device>>>(devices.Where(Failing.Contains).Select(d => new FailureResult<Device>(d, ErrorCondition.MessageFailed, "Message Failed")).ToList());
            }

            public Task FlushPendingTransitions()
            {
                Flushes++;
                return Task.FromResult(0);
            }
        }
    }
}
