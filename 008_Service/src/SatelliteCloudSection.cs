/*
 * Builds the hubs section of a report. Satellites are sorted by logical address, and each one
 * becomes a one-line row of name, serial number and network channel. Parent, Root and Children
 * expose the "Hubs" label, a header row built on each read, and the stored rows.
 */
using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;

class SatelliteCloudSection : ITreeNodeLinks
{
    List<string> headers = new List<string>
    {
            "Name", "Serial Number", "Channel"
        };
    List<ReportTable> rows = new List<ReportTable>();
    public SatelliteCloudSection(IEnumerable<SatelliteCloud> satellites)
    {
        IEnumerable<SatelliteCloud> source = satellites;
        // Sorting before the rows are built fixes the order of Children. OrderBy is stable, so
        // satellites with equal addresses keep their input order.
        List<SatelliteCloud> ordered = source.OrderBy(satellite => satellite.LogicalAddress).ToList();
            foreach (var satellite in ordered)
            {
                ReportTable row = new ReportTable();
                row.AddColumn(new List<string> { satellite.Name });
                row.AddColumn(new List<string> { satellite.SerialNumber });
                row.AddColumn(new List<string> { satellite.Network.Channel });

                this.rows.Add(row);
            }
    }
    public ReportTable Parent
    {
        get
        {
            ReportTable row = new ReportTable();
            row.AddColumn(new List<string> { "Hubs" });
            return row;
        }
    }
    public ReportTable Root
    {
        get
        {
            // Each header becomes its own single-cell column, which gives a one-line row of three
            // cells.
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
            // Returns the live list rather than a copy, so changes made through it also change the
            // section.
            return this.rows;
        }
    }
    private void AddEmitterColumns(IEnumerable<Emitter> emitters, ref ReportTable table)
    {
        List<string> lampNames = new List<string>();
        List<string> channels = new List<string>();
        foreach (Emitter emitter in emitters.Distinct().ToList())
        {
            string s = "";
            Lamp theLamp = emitter.Lamp;
            if (theLamp.LampType == LampType.Bulb || theLamp.LampType == LampType.Linear)
            {
                s = theLamp.Name;
            }
            else
            {
                s = theLamp.Name + " on " + theLamp.Satellite.Name;
            }
            lampNames.Add(s);
            channels.Add((emitter.SubChannel + 1).ToString());
        }
        table.AddColumn(lampNames);
        table.AddColumn(channels);
    }
}
