/*
 * Builds the dimmers section of a report. The constructor turns each dimmer into a one-line row
 * whose five cells follow the header order. Parent gives a one-cell "Dimmers" label, Root gives a
 * header row, and Children gives the stored rows.
 */
using System.Collections.Generic;
using Oblania.Data.Entities;

class DimmerSection : ITreeNodeLinks
{
    private List<string> headers = new List<string>
{
    "Name", "Attached Device", "Dim Curve", "Low Trim", "High Trim"
};
    private List<ReportTable> rows = new List<ReportTable>();
    public DimmerSection(IList<Dimmer> dimmers)
    {
        foreach(var dimmer in dimmers)
        {
            // Each cell is its own single-item column, so the row stays one line tall and its
            // cells line up under the five headers.
            ReportTable row = new ReportTable();
            row.AddColumn(new List<string> { dimmer.Name });
            row.AddColumn(new List<string> { dimmer.Device.Name});
            row.AddColumn(new List<string>{ dimmer.GetDimCurveDisplayName() } );
            row.AddColumn(new List<string> { dimmer.LowTrim.ToString() });
            row.AddColumn(new List<string> { dimmer.HighTrim.ToString() });
            rows.Add(row);
        }
    }

    public ReportTable Parent
    {
        get
        {
            ReportTable row = new ReportTable();
            row.AddColumn(new List<string> { "Dimmers" });
            return row;
        }
    }

    public ReportTable Root
    {
        get
        {
            // A new table is built on every read, so changing it leaves the stored headers as they
            // were.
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
}
