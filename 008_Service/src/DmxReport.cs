/*
 * Builds the DMX section of a report as one ReportTable per satellite, exposed through
 * ITreeNodeLinks as a title table (Parent), a header table (Root) and the satellite rows
 * (Children). The constructor adds, for each satellite, its name, serial number and hub, then
 * three parallel columns for targeted DMX input triggers and three for DMX output fixtures.
 * Columns are added in the same order as the headers list, so the two must change together.
 */
using System.Collections.Generic;
using System.Linq;

using Oblania.Data.Entities;

using Oblania.Controller.Helpers;

class DmxReport : ITreeNodeLinks
{
    #region Private Fields

    /// <summary>
    /// One header per column added in the constructor, in the same order; Root turns each entry
    /// into a single-cell column.
    /// </summary>
    private List<string> headers = new List<string>
    {
        "Name","Serial Number","Hub",
        "DMX Input Group","DMX Input Profile","DMX Input Channel",
        "DMX Output Name","DMX Output Profile","DMX Output Channel"
    };

    private List<ReportTable> rows = new List<ReportTable>();

    #endregion Private Fields

    #region Public Constructors

    public DmxReport(IList<Satellite> satellites)
    {
        ReportTable d;

        foreach (var x in satellites)
        {
            d = new ReportTable();

            d.AddColumn(new List<string>() { x.Name }); // Satellite Name
            d.AddColumn(new List<string>() { x.SerialNumber }); // Satellite serial number

            // The hub name is filled only when the location is multipan capable; otherwise an
            // empty string keeps the column in place.
            var deviceLocation = x.Location.IsMultipanCapable ? x.ParentZigBeeDevice.Network.ParentDevice.Name : "";

            d.AddColumn(new List<string>() { deviceLocation }); // hub name

            var dmxInputTriggerNames = new List<string>();
            var dmxInputProfileNames = new List<string>();
            var dmxInputChannelNames = new List<string>();

            // Triggers without a target are skipped, so each of the three input lists gets one
            // entry per targeted trigger and they stay aligned; a satellite with none gets three
            // empty columns.
            foreach (var y in x.DMXTriggers.Where(t => t.Target != null))
            {
                dmxInputTriggerNames.Add(y.Target.Name);
                // Profile is cast to DmxFixtureTypes so its display name can be shown.
                dmxInputProfileNames.Add(((DmxFixtureTypes)y.Profile).GetDisplayName());
                dmxInputChannelNames.Add(y.StartChannel.ToString());
            }

            d.AddColumn(dmxInputTriggerNames);
            d.AddColumn(dmxInputProfileNames);
            d.AddColumn(dmxInputChannelNames);

            var dmxFixtureNames = new List<string>();
            var dmxFixtureTypeNames = new List<string>();
            var dmxFixtureChannelNames = new List<string>();

            foreach (var y in x.DMXOutFixtures)
            {
                dmxFixtureNames.Add(y.Name);
                dmxFixtureTypeNames.Add(y.Profile.GetDisplayName());
                dmxFixtureChannelNames.Add(y.DMXSlot.ToString());
            }

            d.AddColumn(dmxFixtureNames);
            d.AddColumn(dmxFixtureTypeNames);
            d.AddColumn(dmxFixtureChannelNames);

            rows.Add(d);
        }
    }

    #endregion Public Constructors

    #region Public Properties

    public ReportTable Parent
    {
        get
        {
            // A new title table is built on every get.
            var table = new ReportTable();
            table.AddColumn(new List<string>() { "Satellites DMX" });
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

    /// <summary>
    /// Returns the live rows list built in the constructor, not a copy.
    /// </summary>
    public List<ReportTable> Children { get { return rows; } }

    #endregion Public Properties
}
