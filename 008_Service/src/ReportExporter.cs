/*
 * Writes a project's external items to one text file as a series of report sections, one per kind
 * of project data. ExportToFile opens the writer and calls the Serialize_ helpers in a fixed
 * order. Each helper filters its collection, wraps it in a report object and passes it to
 * Serialize, which writes the report's text followed by a separator. The writer is the only state
 * they share, so the order of the calls is the order of the sections in the file.
 */
using System.IO;
using System.Collections.Generic;
using System.Linq;

public class ReportExporter
{
    private const string Header = "\n\n";

    public ReportExporter()
    {
    }

    /// <summary>
    /// Returns false only when an IOException is thrown while opening or writing; any other
    /// exception reaches the caller. The directory argument goes straight to the StreamWriter
    /// constructor, so it is used as the path of the output file.
    /// </summary>
    public bool ExportToFile(Project project, string directory)
    {
        bool wasWriteSuccess = true;
        try
        {
            using (StreamWriter outFile = new StreamWriter(directory))
            {
                if (project.HasDeviceItems)
                {
                    Serialize_DeviceItems(project, outFile);
                }

                // The remaining sections are requested here without any check, because each helper
                // skips its own section when its collection is null.
                Serialize_ChildDevices(project, outFile);
                Serialize_ItemGroups(project, outFile);
                Serialize_Dependencies(project, outFile);
                Serialize_Triggers(project, outFile);
                Serialize_CacheContexts(project, outFile);
                Serialize_ChunkDescriptors(project, outFile);
                Serialize_DeviceGroups(project, outFile);
                Serialize_AlarmEntries(project, outFile);
                outFile.Close();
            }
        }
        catch (IOException)
        {
            wasWriteSuccess = false;
        }
        return wasWriteSuccess;
    }

    private void Serialize_DeviceItems(Project project, StreamWriter outFile)
    {
        if (project.HasDeviceItems)
        {
            var references = new ReferenceReport(project.DeviceItems.Where(x => x.IsExternal).ToList());
            Serialize(references, outFile);
        }
    }

    private void Serialize_ChildDevices(Project project, StreamWriter outFile)
    {
        if (project.ChildDevices != null)
        {
            // Two reports are built from the same external child devices, first with the flag
            // false and then with it true, so they appear as two consecutive sections.
            var channels = new FixtureChannelReport(project.ChildDevices.Where(x => x.IsExternal).ToList(), false);
            Serialize(channels, outFile);
            var flaggedChannels = new FixtureChannelReport(project.ChildDevices.Where(x => x.IsExternal).ToList(), true);
            Serialize(flaggedChannels, outFile);
        }
    }

    private void Serialize_ItemGroups(Project project, StreamWriter outFile)
    {
        if (project.ItemGroups != null)
        {
            // The list holds the root group followed by its direct subgroups; groups nested deeper
            // are not added to this list.
            var groups = new List<ItemGroup>();
            groups.Add(project.RootGroup);
            groups.AddRange(project.RootGroup.SubGroups);
            var tables = new TableReport(groups);
            Serialize(tables, outFile);
        }
    }

    private void Serialize_CacheContexts(Project project, StreamWriter outFile)
    {
        if (project.CacheContexts != null)
        {
            var procedures = new ProcedureTreeBuilder(project.CacheContexts.Where(x => x.IsExternal).ToList());
            Serialize(procedures, outFile);
        }
    }

    private void Serialize_ChunkDescriptors(Project project, StreamWriter outFile)
    {
        if (project.ChunkDescriptors != null)
        {
            var columns = new ColumnReport(project.ChunkDescriptors.Where(x => x.IsExternal).ToList());
            Serialize(columns, outFile);
        }
    }

    private void Serialize_DeviceGroups(Project project, StreamWriter outFile)
    {
        if (project.DeviceGroups != null)
        {
            var fixtureTypes = new FixtureTypeReport(project.DeviceGroups.Where(x => x.IsExternal).ToList());
            Serialize(fixtureTypes, outFile);
            var fixtureModes = new FixtureModeReport(project.DeviceGroups.Where(x => x.IsExternal).ToList());
            Serialize(fixtureModes, outFile);
        }
    }

    private void Serialize_Dependencies(Project project, StreamWriter outFile)
    {
        if (project.Dependencies != null)
        {
            // Every dependency except implicit ones is reported; unlike the other sections, no
            // external filter is applied.
            var scenes = new SceneReport(project.Dependencies.Where(x => x.Kind != Dependency.DependencyKind.Implicit));
            Serialize(scenes, outFile);
        }
    }

    private void Serialize_Triggers(Project project, StreamWriter outFile)
    {
        if (project.Triggers != null)
        {
            var triggers = new TriggerTreeBuilder(project.Triggers);
            Serialize(triggers, outFile);
        }
    }

    private void Serialize_AlarmEntries(Project project, StreamWriter outFile)
    {
        if (project.AlarmEntries != null)
        {
            // Alarm entries are selected by whether their device is external, not by a flag on the
            // entry itself.
            var parameters = new ParameterReport(project.AlarmEntries.Where(x => x.Device.IsExternal).ToList());
            Serialize(parameters, outFile);
        }
    }

    /// <summary>
    /// Each section is the primary table, then the secondary table, then every member table, each
    /// written via ToString. Header is written last so that consecutive sections are separated by
    /// two newlines.
    /// </summary>
    private void Serialize(IGroupHolder report, StreamWriter stream)
    {
        stream.Write(report.Primary.ToString());
        stream.Write(report.Secondary.ToString());
        foreach (CsvTable s in report.Members)
        {
            stream.Write(s.ToString());
        }
        stream.Write(Header);
    }
}
