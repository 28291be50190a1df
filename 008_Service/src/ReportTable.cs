/*
 * Holds a grid of text as a list of columns and renders it as quoted, comma-separated cells. Every
 * AddColumn records the tallest column in maxRows and pads all columns with single-space blanks to
 * that height, which keeps the rows aligned. MergeTables can lengthen existing columns without
 * padding the others, and ToString covers this by printing blanks for the missing cells. FromScene
 * and EmptyTable both produce scene tables with a name column followed by seven value columns.
 */
using System;
using Oblania.Data;
using Oblania.Data.Entities;
using System.Collections.Generic;
using System.Linq;

public class ReportTable
{
    private const string Quote = "\"";
    private const string QuoteComma = "\",";
    private const string Blank = " ";
    private const string NewLine = "\n";
    /// <summary>
    /// Number of value columns in a scene table after the name column. The last one, index 6, holds
    /// fade information or a blank.
    /// </summary>
    private const int SceneValueColumns = 7;
    private int maxRows;
    private List<List<string>> columns = new List<List<string>>();

    public ReportTable()
    {
        maxRows = 0;
    }

    public void AddCell(string text)
    {
        var column = new List<string> { text };
        this.AddColumn(column);
    }

    /// <summary>
    /// The list is stored by reference and PadColumns may append blanks to it, so the caller's list
    /// can grow. For example, adding ["A"] and then ["B","C"] sets maxRows to 2 and pads the first
    /// column to ["A"," "].
    /// </summary>
    public void AddColumn(List<string> column)
    {
        this.columns.Add(column);
        if (column.Count > this.maxRows)
        {
            this.maxRows = column.Count;
        }

        this.PadColumns();
    }

    public void AddBlankColumns(int count)
    {
        for (int i = 0; i < count; i++)
        {
            var column = new List<string> { Blank };
            this.AddColumn(column);
        }
    }

    /// <summary>
    /// Columns are shared with the other table rather than copied, so padding here also lengthens
    /// that table's column lists.
    /// </summary>
    public void AppendTable(ReportTable other)
    {
        for (int index = 0; index < other.GetColumnCount(); index++)
        {
            this.AddColumn(other.GetColumn(index));
        }
    }

    /// <summary>
    /// For each table, column k goes to index startColumn + k. Its cells are appended below the
    /// existing ones at that index, or it is added as a new column when this table has no column
    /// there yet.
    /// </summary>
    public void MergeTables(List<ReportTable> tables, int startColumn)
    {
        foreach (var table in tables)
        {
            int end = table.GetColumnCount() + startColumn;

            for (int index = startColumn; index < end; index++)
            {
                if (this.columns.Count <= index)
                {
                    this.AddColumn(table.GetColumn(index - startColumn));
                }
                else
                {
                    this.AppendToColumn(table.GetColumn(index - startColumn), index);
                }
            }
        }
    }

    /// <summary>
    /// Each cell is written as a quoted value followed by a comma, including after the last cell,
    /// and each row ends with "\n". The earlier example renders as "A","B", and then " ","C", on
    /// the next line.
    /// </summary>
    public override string ToString()
    {
        string result = "";
        int rowCount = this.GetRowCount();
        for (int row = 0; row < rowCount; row++)
        {
            string line = "";
            foreach (var column in columns)
            {
                string cell;
                // Columns lengthened by AppendToColumn can leave others shorter than maxRows, and
                // those rows print a blank.
                if (row < column.Count)
                {
                    cell = column[row];
                }
                else
                {
                    cell = Blank;
                }
                line += Quote + cell + QuoteComma;
            }
            line += NewLine;
            result += line;
        }

        return result;
    }

    /// <summary>
    /// Builds one row per scene state whose target is an emitter, DMX fixture, analog port or
    /// dimmer, ordered by target name. States with no target, or with another target type, add
    /// nothing. Each handled state adds exactly one entry to the name list and one to each of the
    /// seven value lists, which keeps the rows aligned. A null scene gives eight empty columns, and
    /// the table renders as an empty string.
    /// </summary>
    public static ReportTable FromScene(Scene scene)
    {
        var names = new List<string>();

        List<List<string>> values = new List<List<string>>();
        for (int i = 0; i < SceneValueColumns; i++)
        {
            values.Add(new List<string>());
        }

        if (scene != null)
        {
            var states = scene.SceneStates.Where((dt) => dt.Target != null)
                .OrderBy((dt) => dt.Target.Name);
            foreach (var state in states)
            {
                if (state.Target.GroupType == GroupType.Emitter)
                {
                    names.Add(state.Target.Name);
                    if (state.Content != null)
                    {
                        values[0].Add(state.Content.ToString());
                    }
                    else
                    {
                        values[0].Add("Manual Control");
                    }

                    values[1].Add(state.ChromaticityX.ToString());
                    values[2].Add(state.ChromaticityY.ToString());
                    values[3].Add(state.Intensity.ToString());
                    values[4].Add(state.WhiteSpectrum.ToString());
                    if (state.IsOn)
                    {
                        values[5].Add("On");
                    }
                    else
                    {
                        values[5].Add("Off");
                    }
                    values[6].Add(state.FadeRate.ToString());
                    continue;
                }
                else if (state.Target.GroupType == GroupType.DMXOut)
                {
                    var fixture = (DmxOutFixture) state.Target;
                    names.Add("DMX " + fixture.Profile.GetDMXOutFixtureName() + " " + fixture.Name);
                    var channelCount = fixture.Profile.GetNonFadeChannelCount();
                    // Channels fill value columns 0 to 5. With a channel count of 2, columns 0 and
                    // 1 get "name - value" and columns 2 to 5 get a blank.
                    for (int index = 0; index < 6; index++)
                    {
                        if (index < channelCount)
                        {
                            var channelName = fixture.Profile.GetChannelName(index);
                            var channelValue = state.DMXValues[index];
                            values[index].Add(channelName + " - " + channelValue);
                        }
                        else
                        {
                            values[index].Add(Blank);
                        }
                    }

                    // The fade cell is filled only for profiles that cannot adjust intensity;
                    // other profiles get a blank.
                    if (!fixture.Profile.CanAdjustIntensity())
                    {
                        var fadeSeconds = state.DMXValues.FadeRateSeconds;
                        values[6].Add("Fade (seconds) - " + fadeSeconds);
                    }
                    else
                    {
                        values[6].Add(Blank);
                    }

                    continue;
                }
                else if (state.Target.GroupType == GroupType.Port)
                {
                    var analog = (AnalogIoConfiguration) state.Target;
                    names.Add(analog.Name);
                    string value = Blank;
                    string fade = Blank;
                    // A 0-10V output shows its voltage percentage and fade time. Any other port is
                    // shown as a contact closure, "On" when Open and "Off" otherwise, with no
                    // fade.
                    if (analog.Is010VOutput)
                    {

                        value = state.AnalogOutputValue.OutputVoltagePercent + "%";
                        fade = state.AnalogOutputValue.FadeTimeSeconds.ToString();
                    }
                    else if (state.AnalogOutputValue.ContactClosureState == ContactClosureStates.Open)
                    {
                        value = "On";
                    }
                    else
                    {
                        value = "Off";
                    }

                    values[0].Add(value);
                    // Columns 1 to 5 are blank and column 6 holds the fade, so port rows fill all
                    // seven value columns like the other types.
                    for (int index = 1; index < 7; index++)
                    {
                        if (index == 6)
                        {
                            values[index].Add(fade);
                        }
                        else
                        {
                            values[index].Add(Blank);
                        }
                    }

                    continue;
                }
                else if (state.Target.GroupType == GroupType.Dimmer)
                {
                    var dimmer = (Dimmer) state.Target;
                    names.Add(dimmer.Name);
                    string value = Blank;
                    string fade = Blank;
                    value = state.DimmerOutputValue + "%";
                    fade = state.FadeRate.ToString();
                    values[0].Add(value);
                    for (int index = 1; index < 7; index++)
                    {
                        if (index == 6)
                        {
                            values[index].Add(fade);
                        }
                        else
                        {
                            values[index].Add(Blank);
                        }
                    }

                    continue;
                }
                else
                {
                    continue;
                }
            }
        }

        ReportTable table = new ReportTable();
        table.AddColumn(names);
        for (int index = 0; index < SceneValueColumns; index++)
        {
            table.AddColumn(values[index]);
        }

        return table;
    }

    /// <summary>
    /// Returns a one-row table of eight blank cells, shaped like the output of FromScene. The empty
    /// name column is padded to one blank once the single-blank value columns are added.
    /// </summary>
    public static ReportTable EmptyTable()
    {
        var names = new List<string>();

        var values = new List<List<string>>();
        for (int i = 0; i < 7; i++)
        {
            values.Add(new List<string> {Blank});
        }

        ReportTable table = new ReportTable();
        table.AddColumn(names);
        for (int index = 0; index < 7; index++)
        {
            table.AddColumn(values[index]);
        }

        return table;
    }

    private int GetColumnCount()
    {
        return columns.Count;
    }

    private int GetRowCount()
    {
        return this.maxRows;
    }

    private void PadColumns()
    {
        foreach (var column in columns)
        {
            for (int i = column.Count; i < maxRows; i++)
                column.Add(Blank);
        }
    }

    /// <summary>
    /// Adds cells below an existing column and raises maxRows if needed, but does not pad the other
    /// columns.
    /// </summary>
    private void AppendToColumn(List<string> cells, int index)
    {
        this.columns[index].AddRange(cells);
        if (this.columns[index].Count > this.maxRows)
        {
            this.maxRows = this.columns[index].Count;
        }
    }

    /// <summary>
    /// Returns the stored list itself, or null when the index is past the last column.
    /// </summary>
    private List<string> GetColumn(int index)
    {
        if (this.columns.Count <= index)
        {
            return null;
        }

        return this.columns[index];
    }
}
