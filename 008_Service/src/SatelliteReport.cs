/*
 * Builds the satellite analog I/O section of a report as one ReportTable per satellite: name,
 * serial number and hub, then a sub-table per analog I/O configuration merged in at the "AIO Port
 * Number" column. Each configuration's sub-table is chosen by its profile as a target row, a
 * dimming row or an output row, and dimming rows merge in further sub-tables, one per trigger,
 * holding scene data. Blank-column counts and merge offsets are worked out from positions in the
 * headers list, so reordering or renaming headers shifts the layout.
 */
using System;
using System.Collections.Generic;

using Oblania.Data.Entities;

class SatelliteReport : ITreeNodeLinks
{
    #region Private Fields

    /// <summary>
    /// Eighteen headers; the build methods look up "AIO Port Number", "Trigger" and "Profile Type"
    /// by name to size their offsets and blank runs.
    /// </summary>
    private List<string> headers = new List<string>
    {
        "Name","Serial Number","Hub","AIO Port Number","Port Type","Profile Name","Profile Type","Groups","Trigger",
        "Scene Name","Target","Content Name","X","Y","Intensity","Vibrancy",
        "On/Off","Fade"
    };

    private List<ReportTable> rows = new List<ReportTable>();

    #endregion Private Fields

    #region Public Constructors

    public SatelliteReport(IList<Satellite> satellites)
    {
        ReportTable q;

        foreach (var x in satellites)
        {
            q = new ReportTable();

            q.AddColumn(new List<string>() { x.Name }); // Satellite Name
            q.AddColumn(new List<string>() { x.SerialNumber }); // Satellite serial number

            var deviceLocation = x.Location.IsMultipanCapable ? x.ParentZigBeeDevice.Network.ParentDevice.Name : "";

            q.AddColumn(new List<string>() { deviceLocation }); // hub name

            // q already holds three columns (name, serial, hub) when the configuration sub-tables
            // are merged in.
            AddConfigurationRows(x.AnalogIoConfigurations, ref q);

            rows.Add(q);
        }
    }

    #endregion Public Constructors

    #region Public Properties

    public ReportTable Parent
    {
        get
        {
            var table = new ReportTable();
            table.AddColumn(new List<string>() { "Satellites AIO" });
            return table;
        }
    }

    public ReportTable Root
    {
        get
        {
            var r = new ReportTable();

            foreach (var x in headers)
                r.AddColumn(new List<string>() { x });

            return r;
        }
    }

    public List<ReportTable> Children { get { return rows; } }

    #endregion Public Properties

    #region Private Methods

    private void AddConfigurationRows(IEnumerable<AnalogIoConfiguration> configurations, ref ReportTable table)
    {
        // With the current headers k is 3, matching the three columns added before this call.
        var k = headers.IndexOf("AIO Port Number");
        var conifiguraitons = new List<ReportTable>();

        foreach (var x in configurations)
        {
            var w = new ReportTable();

            // Checks run in order targetable, dimming, output; a configuration matching none is
            // still added as an empty table, so the list keeps one entry per configuration.
            if (AnalogCommandBuilder.IsTargetableProfile(x.IoDirection, x.AnalogProfile))
            {
                w = BuildTargetRow(x);
            }
            else if (AnalogCommandBuilder.IsDimmingProfile(x.IoDirection, x.AnalogProfile))
            {
                w = BuildDimmingRow(x);
            }
            else if(x.IsOutput)
            {
                w = BuildOutputRow(x);
            }

            conifiguraitons.Add(w);
        }

        table.MergeTables(conifiguraitons, k);
    }

    private ReportTable BuildTargetRow(AnalogIoConfiguration configuration)
    {
        var h = new ReportTable();

        // Port numbers and port type fill the first two positions; the blank column sits under
        // "Profile Name" and the profile description under "Profile Type".
        h.AddColumn(new List<string>() { GetPortNumbers(configuration) });
        h.AddColumn(new List<string>() { GetPortType(configuration) });
        h.AddBlankColumns(1);
        h.AddColumn(new List<string>() { configuration.AnalogProfile.GetDescription() });

        var targetNames = new List<string>();
        foreach (ContentTarget x in configuration.Targets)
            targetNames.Add(x.Name);

        // Target names sit under "Groups", one per target.
        h.AddColumn(targetNames);
        // Pads from "Trigger" to the end: 18 - 8 = 10 blank columns.
        h.AddBlankColumns(headers.Count - headers.IndexOf("Trigger"));

        return h;
    }

    private ReportTable BuildDimmingRow(AnalogIoConfiguration configuration)
    {
        var x = new ReportTable();
        x.AddColumn(new List<string>() { GetPortNumbers(configuration) });
        x.AddColumn(new List<string>() { GetPortType(configuration) });
        // Same leading layout as a target row, but with a blank under "Groups" before the trigger
        // sub-tables are merged.
        x.AddBlankColumns(1);
        x.AddColumn(new List<string>() { configuration.AnalogProfile.GetDescription() });
        x.AddBlankColumns(1);

        AddTriggerRows(configuration, ref x);

        return x;
    }

    private ReportTable BuildOutputRow(AnalogIoConfiguration configuration)
    {
        var x = new ReportTable();
        x.AddColumn(new List<string>() { GetPortNumbers(configuration) });
        x.AddColumn(new List<string>() { GetPortType(configuration) });
        // The configuration name sits in the "Profile Name" position.
        x.AddCell(configuration.Name);
        // Pads from "Profile Type" to the end: 18 - 6 = 12 blank columns.
        x.AddBlankColumns(headers.Count - headers.IndexOf("Profile Type"));

        return x;
    }

    private void AddTriggerRows(AnalogIoConfiguration configuration, ref ReportTable table)
    {
        // 8 - 3 = 5, the number of columns the dimming row holds before "Trigger".
        var size = headers.IndexOf("Trigger") - headers.IndexOf("AIO Port Number");
        var triggers = new List<ReportTable>();

        foreach (var x in configuration.Triggers)
        {
            var w = new ReportTable();

            // A trigger without a scene still adds an empty table, keeping one entry per trigger.
            if (x.Scene != null)
            {
                w.AddCell(x.TriggerNumber.ToString());
                w.AddColumn(new List<string>() { x.Scene.Name });
                // Scene detail columns come from ReportTable.FromScene after the trigger number
                // and scene name.
                w.AppendTable(ReportTable.FromScene(x.Scene));
            }

            triggers.Add(w);
        }

        table.MergeTables(triggers, size);
    }

    /// <summary>
    /// Joins the hardware description and the direction description with a space.
    /// </summary>
    private string GetPortType(AnalogIoConfiguration configuration) => configuration.AIOHardwareConfiguration.GetDescription() + " " + configuration.IoDirection.GetDescription();

    /// <summary>
    /// Separates ports with ", " except after the one equal to LastPortNumber: ports 1 and 2 with
    /// LastPortNumber 2 give "1, 2".
    /// </summary>
    private string GetPortNumbers(AnalogIoConfiguration configuration) 
    {
        var str = "";

        foreach (var x in configuration.GetListOfPortNums())
        {
            var y = (int)x;
            str = str + y;

            if (y != configuration.LastPortNumber)
                str += ", ";
        }

        return str;
    }

    #endregion Private Methods
}
