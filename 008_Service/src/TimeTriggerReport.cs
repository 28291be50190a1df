/*
 * Builds a time-trigger report in the same tree shape: a caption, a header row, and one row per
 * schedule entry. Entries with no time triggers are left out. Each row gets six entry-level cells
 * (name, run control, mode, days, date range or weeks, override). A sub-table of one row per
 * trigger that has a scene is then merged at the "Astro" column, filling Astro through Scene Name.
 * The helper methods turn the stored strings and numbers into display text.
 */
using Oblania.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

class TimeTriggerReport : ITreeNodeLinks
{

    /// <summary>
    /// Header labels. Index 6 ("Astro") is where trigger rows are merged, so the six entry-level
    /// cells must come first.
    /// </summary>
    List<String> columnNames;
    List<ReportTable> rows;

    public TimeTriggerReport(IEnumerable<TimeTriggerEntry> entries)
    {
        // Initialize
        columnNames = new List<string>
        {
            "Entry Name",
            "Run Control",
            "Mode",
            "Days",
            "Date Range / Weeks",
            "Override",
            "Astro",
            "Time",
            "Loop Time (mins)",
            "Loop Start",
            "Loop End",
            "Scene Name",
        };

        rows = new List<ReportTable>();

        foreach (TimeTriggerEntry entry in entries)
        {
            // Entries with no time triggers get no row at all, not even their name.
            if (entry.TimeTriggers.Count()!=0)
            {
                // The row
                ReportTable row = new ReportTable();

                // Entry Name
                row.AddColumn(new List<String>{entry.Name});

                // Run Control
                String runControl = GetRunControl(entry);
                row.AddColumn(new List<String>{runControl});

                // Mode
                row.AddColumn(new List<String>{TimeTriggerEntry.TimeTriggerEntryType_ToString(entry.TimeTriggerEntryType)});

                // Days
                String days = GetDays(entry);
                row.AddColumn(new List<String>{days});

                // Date Range / Weeks
                String dateRange = GetDateRange(entry);
                row.AddColumn(new List<String>{dateRange});

                // Override
                String overrideName = GetOverride(entry);
                row.AddColumn(new List<String>{overrideName});

                // Time Triggers
                AddTimeTriggers(entry.TimeTriggers, ref row);

                // Add row to table
                rows.Add(row);
            }
        }
    }

    public ReportTable Parent 
    {
        get
        {
            ReportTable table = new ReportTable();
            table.AddColumn(new List<String> {"Time Triggers",});
            return table;
        }
    }

    public ReportTable Root 
    { 
        get
        {
            ReportTable table = new ReportTable();
            foreach (String s in columnNames)
            {
                table.AddColumn(new List<String> { s });
            }
            return table;
        }
    }

    public List<ReportTable> Children 
    { 
        get 
        {
            return rows;
        }
    }


    // Adds a row for each time trigger that has a scene, starting at the "Astro" column
    private void AddTimeTriggers(IEnumerable<TimeTrigger> triggers, ref ReportTable row)
    {
        List<ReportTable> addlist = new List<ReportTable>();

        foreach (TimeTrigger tt in triggers)
        {
            if (tt.Scene != null)
            {
                // Triggers without a scene are skipped. BuildTriggerRow reads Scene.Name
                // unconditionally.
                addlist.Add(BuildTriggerRow(tt));
            }
        }
        // The trigger rows are merged at the index of "Astro", which is 6 with the current list.
        row.MergeTables(addlist,columnNames.IndexOf("Astro"));
    }

    // Generate 6 cells: Astro, Time, Loop Time, Loop Start, Loop End, Scene Name
    private ReportTable BuildTriggerRow(TimeTrigger trigger)
    {
        ReportTable ret = new ReportTable();
        // Each of the three branches adds five cells, and the scene name makes the sixth. A type
        // that matches no branch gets only the scene-name cell.
        if (trigger.TimeTriggerType == TimeTriggerType.Manual)
        {
            ret.AddColumn(new List<String> { "NA" });
            ret.AddColumn(new List<String> { FormatManualTime(trigger.ManualTime) });
            ret.AddColumn(new List<String> { "NA" });
            ret.AddColumn(new List<String> { "NA" });
            ret.AddColumn(new List<String> { "NA" });
        }
        else if (trigger.TimeTriggerType == TimeTriggerType.Astronomical)
        {
            // Astronomical triggers show the setting's name and a signed offset in place of a
            // clock time.
            ret.AddColumn(new List<String> { trigger.AstronomicalSetting.ToString() });
            ret.AddColumn(new List<String> { FormatAstroOffset(trigger.AstronomicalOffset) });
            ret.AddColumn(new List<String> { "NA" });
            ret.AddColumn(new List<String> { "NA" });
            ret.AddColumn(new List<String> { "NA" });
        }
        else if (trigger.TimeTriggerType == TimeTriggerType.Loops)
        {
            ret.AddColumn(new List<String> { "NA" });
            ret.AddColumn(new List<String> { "NA" });
            // The loop start adds LoopOffset as minutes to the LoopStart hours, so LoopStart 6
            // with LoopOffset 30 shows "6:30 AM". The loop end uses whole hours only.
            ret.AddColumn(new List<String> { trigger.LoopTime.ToString() });
            ret.AddColumn(new List<String> { FormatLoopTime(trigger.LoopStart, trigger.LoopOffset) });
            ret.AddColumn(new List<String> { FormatLoopTime(trigger.LoopEnd, 0) });
        }
        ret.AddColumn(new List<String> { trigger.Scene.Name });
        return ret;
    }


    // Generates from TimeTriggerEntry: Run Control
    private String GetRunControl(TimeTriggerEntry entry)
    {
        // The mode's text, followed by a space and the entry's scene name when the mode is
        // SHOW_WITH_GRP.
        String o = TimeTriggerEntry.TimeTriggerEnableMode_ToString(entry.TimeTriggerEnableMode);
        if (entry.TimeTriggerEnableMode == TimeTriggerEnableMode.SHOW_WITH_GRP)
        {
            o += " " + entry.Scene.Name;
        }
        return o;
    }

    // Generates from TimeTriggerEntry: Days
    private String GetDays(TimeTriggerEntry entry)
    {
        if (entry.RunTime != null)
        {
            // Indexed by day number, from 0 = Su to 6 = S.
            List<String> days = new List<String> { "Su", "M", "T", "W", "Th", "F", "S" };
            // RunTime holds comma-separated day numbers. "3,0,5" sorts to "0","3","5" and prints
            // "SuWF". A string sort gives numeric order here because each value is a single digit.
            // A non-number makes int.Parse throw, and a number outside 0–6 makes the list index
            // throw.
            List<String> numbers = new List<String>(entry.RunTime.Split(','));

            numbers.Sort();
            String output = "";
            
            for (int i = 0; i < numbers.Count; i++)
            {
                int num = int.Parse(numbers[i]);
                output += days[num];
            }
            return output;
        }
        return " ";
    }

    // Generates from TimeTriggerEntry: Date Range / Weeks
    private String GetDateRange(TimeTriggerEntry entry)
    {
        // Date ranges print both dates with DateTime's default format for the current culture.
        // Monthly entries show their stored Monthly text, and other types show a single space.
        if (entry.TimeTriggerEntryType == Oblania.Controller.Controller.TimeTriggerEntryType.DateRange)
        {
            DateTime start = entry.StartDate;
            return start.ToString() + " to " + entry.EndDate.ToString();
        }
        else if (entry.TimeTriggerEntryType == Oblania.Controller.Controller.TimeTriggerEntryType.Monthly)
        {
            return entry.Monthly;
        }
        return " ";
    }

    // Generates from TimeTriggerEntry: Override
    private String GetOverride(TimeTriggerEntry entry)
    {
        // A single space when the entry has no override.
        String ret = " ";
        if (entry.TriggerOverride != null)
        {
            ret=entry.TriggerOverride.Name;
        }
        return ret;
    }

    private String FormatManualTime(String time)
    {
        // Expects two integers separated by a space; too few parts or a non-number makes it throw.
        // The TimeSpan is added to today's midnight and formatted "h:mm tt", so only a time of day
        // is shown.
        string[] timeSplit = time.Split(' ');
        int hr = Int32.Parse(timeSplit[0]);
        int min = Int32.Parse(timeSplit[1]);
        String ok = (DateTime.Today + new TimeSpan(min, hr, 0)).ToString("h:mm tt");
        return ok;
    }

    // Given hours and minutes, prints a clock time
    private String FormatLoopTime(int hours, int minutes)
    {
        // Hours 13 and minutes 5 give "1:05 PM". A span of 24 hours or more rolls into the next
        // day, but only the time of day is printed.
        return (DateTime.Today + new TimeSpan(hours, minutes, 0)).ToString("h:mm tt");
    }

    private String FormatAstroOffset(String offset)
    {
        String output;
        // Expects two integers separated by a space. The sign is "-" if either value is negative,
        // otherwise "+". The absolute values follow, joined by a colon, with the first parsed
        // value padded to two digits after the colon.
        string[] timeSplit = offset.Split(' ');
        int hr = Int32.Parse(timeSplit[0]);
        int min = Int32.Parse(timeSplit[1]);
        if (hr < 0 || min < 0)
        {
            output = "-";
        }
        else
        {
            output = "+";
        }
        output = output + Math.Abs(min) + ":" + Math.Abs(hr).ToString("D2");

        return output;
    }
}
