/*
 * Builds the scene section of a report as one ReportTable per scene that has scene states, with
 * scenes taken in SceneType order. For each scene, DeviceMessageBuilder.MapSceneStatesByGroup
 * gives group and scene state pairs; each pair with a state adds one entry to each of 26 parallel
 * lists, which become the columns after the scene name. Those 27 columns follow the order of the
 * headers list, and Parent, Root and Children expose title, headers and rows as in the other
 * report builders.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Oblania.Data.Entities;

class SceneReport : ITreeNodeLinks
{
    #region Private Fields

    /// <summary>
    /// 27 headers: the scene name plus one per parallel list, in the order the lists are added as
    /// columns.
    /// </summary>
    private List<string> headers = new List<string>
    {
        "Scene Name","Group Name",
        "Enabled","Library Content","X","Y","Intensity","Vibrancy","On/Off",
        "Oblania Dimmer %","Oblania Fade (s)",
        "Contact Closure Output State","Analog Output Voltage %","Analog Output Fade (s)",
        "DMX R", "DMX G", "DMX B", "DMX W", "DMX A", "DMX I", "DMX CCT", "DMX DUV", "DMX Fade Ch", "DMX X", "DMX Y", "DMX Vibrancy", "DMX Fade (s)"
    };

    private List<ReportTable> rows = new List<ReportTable>();
    #endregion Private Fields

    #region Public Constructors

    public SceneReport(IEnumerable<Scene> scenes)
    {
        ReportTable y;

        // Scenes are ordered by SceneType; a scene with no states gives no row at all.
        foreach (var x in scenes.OrderBy(s => s.SceneType))
        {
            if (x.SceneStates.Count() == 0)
                continue;

            y = new ReportTable();

            y.AddColumn(new List<string>() { x.Name });

            var groupNames = new List<string>();
            var enables = new List<string>();
            var contentTitles = new List<string>();
            var xVals = new List<string>();
            var yVals = new List<string>();
            var intensities = new List<string>();
            var vibrancies = new List<string>();
            var onOffs = new List<string>();
            var outDimmers = new List<string>();
            var fadeTimes = new List<string>();
            var acos = new List<string>();
            var aoPcts = new List<string>();
            var aoFadeTimes = new List<string>();

            var dmxReds = new List<string>();
            var dmxGreens = new List<string>();
            var dmxBlues = new List<string>();
            var dmxWhites = new List<string>();
            var dmxAmbers = new List<string>();
            var dmxIntensities = new List<string>();
            var dmxCCT = new List<string>();
            var dmxDUV = new List<string>();
            var dmxFade = new List<string>();
            var dmxX = new List<string>();
            var dmxY = new List<string>();
            var dmxVibrancy = new List<string>();
            var dmxFadeSeconds = new List<string>();

            // Pairs are visited in reverse of the order the mapping enumerates them, which sets
            // the order of groups within the row.
            foreach (var z in DeviceMessageBuilder.MapSceneStatesByGroup(x).AsEnumerable().Reverse())
            {
                var target = z.Key;
                var ss = z.Value;

                // Groups with no state are skipped in every list, so all 26 lists stay the same
                // length and line up by group.
                if (ss == null)
                    continue;

                groupNames.Add(target.Name);
                enables.Add(ss.IsEnabled.ToString());

                // With content assigned, title, colour point, intensity, vibrancy and on/off come
                // from the content; otherwise the title is empty and the values come from the
                // scene state itself.
                if (ss.Content != null)
                {
                    contentTitles.Add(ss.Content.Title);
                    xVals.Add(ss.Content.XValue.ToString());
                    yVals.Add(ss.Content.YValue.ToString());
                    intensities.Add(ss.Content.Intensity.ToString());
                    // Vibrancy is shown as 100 minus WhiteSpectrum: a WhiteSpectrum of 30 is shown
                    // as 70.
                    vibrancies.Add((100 - ss.Content.WhiteSpectrum).ToString());
                    onOffs.Add(ss.Content.IsOn ? "On" : "Off");
                }
                else
                {
                    contentTitles.Add("");
                    xVals.Add(ss.ChromaticityX.ToString());
                    yVals.Add(ss.ChromaticityY.ToString());
                    intensities.Add(ss.Intensity.ToString());
                    vibrancies.Add((100 - ss.WhiteSpectrum).ToString());
                    onOffs.Add(ss.IsOn ? "On" : "Off");
                }

                // Dimmer, analog output and DMX values are read from the scene state for every
                // group, whether or not content is assigned.
                outDimmers.Add(ss.DimmerOutputValue.ToString());
                fadeTimes.Add(ss.FadeRate.ToString());
                acos.Add(ss.AnalogOutputValue.ContactClosureState.ToString());
                aoPcts.Add(ss.AnalogOutputValue.OutputVoltagePercent.ToString());
                aoFadeTimes.Add(ss.AnalogOutputValue.FadeTimeSeconds.ToString());

                dmxReds.Add(ss.DMXValues.Red.ToString());
                dmxGreens.Add(ss.DMXValues.Green.ToString());
                dmxBlues.Add(ss.DMXValues.Blue.ToString());
                dmxWhites.Add(ss.DMXValues.White.ToString());
                dmxAmbers.Add(ss.DMXValues.Amber.ToString());
                dmxIntensities.Add(ss.DMXValues.Intensity.ToString());
                dmxCCT.Add(ss.DMXValues.CCT.ToString());
                dmxDUV.Add(ss.DMXValues.DUV.ToString());
                dmxFade.Add(ss.DMXValues.FadeTime.ToString());
                dmxX.Add(ss.DMXValues.X.ToString());
                dmxY.Add(ss.DMXValues.Y.ToString());
                dmxVibrancy.Add(ss.DMXValues.Vibrancy.ToString());
                dmxFadeSeconds.Add(ss.DMXValues.FadeRateSeconds.ToString());
            }

            // Group Names
            y.AddColumn(groupNames);

            // Enabled
            y.AddColumn(enables);

            // Content
            y.AddColumn(contentTitles);
            y.AddColumn(xVals);
            y.AddColumn(yVals);
            y.AddColumn(intensities);
            y.AddColumn(vibrancies);
            y.AddColumn(onOffs);

            // Dimmer
            y.AddColumn(outDimmers);
            y.AddColumn(fadeTimes);

            // Contact Closure and Analog Output
            y.AddColumn(acos);
            y.AddColumn(aoPcts);
            y.AddColumn(aoFadeTimes);

            // DMX
            y.AddColumn(dmxReds);
            y.AddColumn(dmxGreens);
            y.AddColumn(dmxBlues);
            y.AddColumn(dmxWhites);
            y.AddColumn(dmxAmbers);
            y.AddColumn(dmxIntensities);
            y.AddColumn(dmxCCT);
            y.AddColumn(dmxDUV);
            y.AddColumn(dmxFade);
            y.AddColumn(dmxX);
            y.AddColumn(dmxY);
            y.AddColumn(dmxVibrancy);
            y.AddColumn(dmxFadeSeconds);

            // Each scene's table holds the name column followed by the 26 lists, matching the 27
            // headers.
            rows.Add(y);
        }
    }

    #endregion Public Constructors

    #region Public Properties

    public ReportTable Parent
    {
        get
        {
            var table = new ReportTable();
            table.AddColumn(new List<string>() { "Scenes" });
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
    /// Returns the live rows list built in the constructor.
    /// </summary>
    public List<ReportTable> Children { get { return rows; } }

    #endregion Public Properties
}
