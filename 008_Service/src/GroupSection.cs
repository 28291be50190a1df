/*
 * Builds the groups section of a report, with one table row per group. List-valued columns hold
 * one entry per line, and the single-value cells are padded with blanks beneath them. Each private
 * Add helper appends columns to the row passed in, so their call order decides which header each
 * column falls under.
 */
using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;

class GroupSection : ITreeNodeLinks
{
    List<string> headers = new List<string>
    {
        "Name", "Sub Groups", "Oblania Lights", "Pixel", "Analog Outputs", "Dmx Outputs", "Dimmers", "Keypads",
        "Content Name", "X", "Y", "Intensity", "Vibrancy"
    };
    List<ReportTable> rows = new List<ReportTable>();
    public GroupSection(IEnumerable<Group> groups)
    {
        // Row height comes from the longest list. For example, a group with 2 sub groups and 5
        // emitters gives a 5-line row, and its name cell is followed by 4 blank lines.
        foreach (var group in groups.ToList())
        {
            ReportTable row = new ReportTable();
            row.AddColumn(new List<string> { group.Name });

            // Columns must be added in the same order as the headers. Every header, Keypads
            // included, has a matching call here.
            this.AddSubGroups(group.SubGroups, ref row);
            this.AddEmitters(group.Emitters, ref row);
            this.AddAnalogOutputs(group.AnalogOutputs, ref row);
            this.AddDmxOutputs(group.DMXOutputs, ref row);
            this.AddDimmers(group.Dimmers, ref row);
            this.AddKeypads(group.Keypads, ref row);
            // A group without default light content is reported as "Manual Control".
            if (group.DefaultLightContent != null)
            {
                row.AddColumn(new List<string> { group.DefaultLightContent.ToString() });
            }
            else
            {
                row.AddColumn(new List<string> { "Manual Control" });
            }
            row.AddColumn(new List<string> { group.DefaultChromaticityX.ToString() });
            row.AddColumn(new List<string> { group.DefaultChromaticityY.ToString() });
            row.AddColumn(new List<string> { group.DefaultIntensity.ToString() });
            // The Vibrancy header is filled from the group's default white spectrum value.
            row.AddColumn(new List<string> { group.DefaultWhiteSpectrum.ToString() });
            this.rows.Add(row);
        }
    }
    public ReportTable Parent
    {
        get
        {
            ReportTable row = new ReportTable();
            row.AddColumn(new List<string> { "Groups" });
            return row;
        }
    }
    public ReportTable Root
    {
        get
        {
            ReportTable row = new ReportTable();
            foreach (var header in this.headers)
            {
                row.AddColumn(new List<string> { header });
            }
            return row;
        }
    }
    public List<ReportTable> Children
    {
        get
        {
            return this.rows;
        }
    }
    private void AddSubGroups(IEnumerable<Group> subGroups, ref ReportTable table)
    {
        // An empty collection still adds a column, which padding fills with blanks, so the column
        // count stays fixed.
        table.AddColumn(subGroups.Select(dt => dt.Name).ToList());
    }
    private void AddAnalogOutputs(IEnumerable<AnalogIoConfiguration> outputs, ref ReportTable table)
    {
        table.AddColumn(outputs.Select(dt => dt.Name + " on " + dt.Satellite.Name).ToList());
    }
    private void AddDmxOutputs(IEnumerable<DmxOutFixture> fixtures, ref ReportTable table)
    {
        table.AddColumn(fixtures.Select(dt => dt.Name + " on " + dt.Satellite.Name).ToList());
    }
    private void AddDimmers(IEnumerable<Dimmer> dimmers, ref ReportTable table)
    {
        table.AddColumn(dimmers.Select(dt => dt.Name + " on " + dt.Device.Name).ToList());
    }
    private void AddKeypads(IEnumerable<Keypad> keypads, ref ReportTable table)
    {
        table.AddColumn(keypads.Select(dt => dt.Name).ToList());
    }
    /// <summary>
    /// Adds two columns, lamp names and then one-based sub-channels, which fall under "Oblania
    /// Lights" and "Pixel". Both are filled in parallel, so entry i of each describes the same
    /// emitter.
    /// </summary>
    private void AddEmitters(IEnumerable<Emitter> emitters, ref ReportTable table)
    {
        List<string> lampNames = new List<string>();
        List<string> channels = new List<string>();
        // Distinct drops repeated emitters under their equality, so an emitter listed twice
        // appears once.
        foreach (Emitter emitter in emitters.Distinct().ToList())
        {
            string s = "";
            Lamp theLamp = emitter.Lamp;
            // Bulb and Linear lamps show only their name, while other lamp types also name the
            // satellite they sit on.
            if (theLamp.LampType == LampType.Bulb || theLamp.LampType == LampType.Linear)
            {
                s = theLamp.Name;
            }
            else
            {
                s = theLamp.Name + " on " + theLamp.Satellite.Name;
            }
            lampNames.Add(s);
            // SubChannel is shown one-based: a SubChannel of 0 prints as "1".
            channels.Add((emitter.SubChannel + 1).ToString());
        }
        table.AddColumn(lampNames);
        table.AddColumn(channels);
    }
}
