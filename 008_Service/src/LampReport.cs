/*
 * Builds a report of either lamps or luminaires, chosen by a constructor flag, as one ReportTable
 * per emitter row. Lamps are taken in name order; BuildLampRows decides from the lamp type and the
 * mode which emitters give rows, and BuildEmitterRow fills the nine columns in the order of the
 * headers list. Parent shows the title picked from the flag, Root the headers.
 */
using System.Collections.Generic;
using System.Linq;

using Oblania.Data.Entities;

class LampReport : ITreeNodeLinks
{
    #region Private Fields

    /// <summary>
    /// Set once in the constructor before any rows are built, since BuildLampRows reads it for
    /// every lamp.
    /// </summary>
    private bool isLuminaireMode;
    private string title = "";

    private List<string> headers = new List<string>
    {
        "Name","Pixel","Serial Number","Hub","Content Name","X","Y","Intensity","Vibrancy"
    };

    private List<ReportTable> rows = new List<ReportTable>();

    #endregion Private Fields

    #region Public Constructors

    public LampReport(IList<Lamp> lamps, bool isLuminaires)
    {
        isLuminaireMode = isLuminaires;

        if (isLuminaires)
            title = "Luminaires";
        else
            title = "Lamps";

        // Sorted by name, so rows from different lamps appear alphabetically.
        foreach (var lamp in lamps.OrderBy(l => l.Name).ToList())
        {
            rows.AddRange(BuildLampRows(lamp));
        }
    }

    #endregion Public Constructors

    #region Public Properties

    public ReportTable Parent
    {
        get
        {
            var table = new ReportTable();
            table.AddColumn(new List<string>() { title });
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

    private List<ReportTable> BuildLampRows(Lamp lamp)
    {
        var tables = new List<ReportTable>();

        // HX and HTX lamps give rows only in lamp mode, and only from their first emitter; HTLX
        // lamps give rows only in luminaire mode. Any other pairing returns an empty list, so for
        // example an HTLX lamp adds nothing to a lamp report.
        if ((lamp.LampType == LampType.HX || lamp.LampType == LampType.HTX) && !isLuminaireMode)
        {
            var emitter = lamp.Emitters.FirstOrDefault();
            if (emitter != null)
            {
                tables.Add(BuildEmitterRow(emitter, lamp.Name));
            }
        }
        else if (lamp.LampType == LampType.HTLX && isLuminaireMode)
        {
            // Emitters are ordered by SubChannel so pixel numbers ascend within a luminaire.
            foreach (var emitter in lamp.Emitters.OrderBy(e => e.SubChannel).ToList())
            {
                // The Satellite check does not depend on the emitter, so an HTLX lamp with no
                // satellite gives no rows at all.
                if (emitter == null || lamp.Satellite == null)
                    continue;

                tables.Add(BuildEmitterRow(emitter, lamp.Name));
            }
        }

        return tables;
    }

    private ReportTable BuildEmitterRow(Emitter emitter, string name)
    {
        var n = new ReportTable();

        n.AddColumn(new List<string>() { name }); // luminaire name
        // Pixel number is shown from 1: SubChannel 0 becomes "1", SubChannel 3 becomes "4".
        n.AddColumn(new List<string>() { (emitter.SubChannel + 1).ToString() }); // pixel number
        n.AddColumn(new List<string>() { emitter.Lamp.SerialNumber }); // serial number

        // Hub name is filled only for multipan-capable locations, empty otherwise, so the column
        // count stays at nine.
        var deviceLocation = emitter.Location.IsMultipanCapable ? emitter.ParentZigBeeDevice.Network.ParentDevice.Name : "";

        n.AddColumn(new List<string>() { deviceLocation }); // hub name

        if (emitter.DefaultLightContent != null)
            n.AddColumn(new List<string>() { emitter.DefaultLightContent.ToString() }); // content name
        else
            n.AddColumn(new List<string>() { "Manual Control" }); // content name

        n.AddColumn(new List<string>() { emitter.DefaultChromaticityX.ToString() }); // x
        n.AddColumn(new List<string>() { emitter.DefaultChromaticityY.ToString() }); // y
        n.AddColumn(new List<string>() { emitter.DefaultIntensity.ToString() }); // intensity
        // The vibrancy column shows DefaultWhiteSpectrum as stored.
        n.AddColumn(new List<string>() { emitter.DefaultWhiteSpectrum.ToString() }); // vibrancy

        return n;
    }

    #endregion Private Methods
}
