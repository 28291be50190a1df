using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Oblania.Data.Entities;

/// <summary>
/// PublishingExtensions' publish units of keypads and shows: they rest on KeypadLogicBuilder and
/// TimeTriggerCommandBuilder alone.
/// </summary>
public static partial class PublishingExtensions
{
    public static CommandPublisher CreateKeypadSetupMessages(this IEnumerable<Keypad> keypads, bool publishAll = false)
    {
        var publisher = new CommandPublisher();
        foreach (Keypad keypad in keypads)
        {
            var sw = Stopwatch.StartNew();
            publisher.MergeFrom(KeypadLogicBuilder.BuildKeypadActions(keypad));
            sw.Stop();
            Console.WriteLine("Setup Keypad: " + sw.ElapsedMilliseconds + " " + keypad.Name);
        }
        // Triggers are built once for the whole set after the per-keypad actions, not once per
        // keypad.
        publisher.MergeFrom(KeypadLogicBuilder.BuildTriggersForKeypads(keypads, publishAll));
        return publisher;
    }

    public static CommandPublisher CreateTimeTriggerMessages(this IEnumerable<TimeTriggerEntry> entries, Location location, bool shouldPublishEmitters = false, bool shouldPublishGroups = false)
    {
        var publisher = new CommandPublisher();
        // Device setup is skipped when location is null, but enabled entries still call
        // GetTimeTriggerRunner on that location.
        if (location != null)
        {
            foreach (Device device in location.ProvisionedDevices.Where(d => d.HasCPU))
            {
                publisher.MergeFrom(TimeTriggerCommandBuilder.BuildDeviceSetup(device));
            }
        }

        // Entries with any mode other than Disabled count as enabled. Commands are built only when
        // a runner device exists. The scenes' removal is the whole location's in both publishes, as the
        // builder removes no single scene's content.
        IEnumerable<TimeTriggerEntry> enabledEntries = entries.Where(entry => entry.TimeTriggerEnableMode != EnableMode.Disabled);
        if (enabledEntries.Any())
        {
            Device runner = location.GetTimeTriggerRunner();
            if (runner != null)
            {
                publisher.MergeFrom(TimeTriggerCommandBuilder.BuildTimeTriggerCommands(runner, enabledEntries, true, shouldPublishGroups));
            }
        }
        return publisher;
    }
}
