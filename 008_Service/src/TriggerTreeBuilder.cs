/*
 * Builds CSV-style tables for export. TriggerTreeBuilder makes one table per alias that has
 * channels, and ProcedureTreeBuilder makes one per cache context. Each exposes a one-cell title
 * through Primary, a header built from its colLabel list through Secondary, and the per-item
 * tables through Members. Each item table first gets its own leading cells; then the per-channel
 * or per-entry tables built by lis are merged in at the column position of one header label. Cell
 * counts line up with the headers: six plus six for triggers, and five plus up to five for
 * procedures.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

class TriggerTreeBuilder : IGroupHolder
{
    /// <summary>
    /// Twelve header labels, matching the six cells the constructor adds per alias plus the six
    /// that push_device_info adds per channel.
    /// </summary>
    private List<string> colLabel = new List<string>() {
        ResourceStrings.GetString(27548), ResourceStrings.GetString(27537), ResourceStrings.GetString(27621), ResourceStrings.GetString(27616),
        ResourceStrings.GetString(27643), ResourceStrings.GetString(27592), ResourceStrings.GetString(27615), ResourceStrings.GetString(27609),
        ResourceStrings.GetString(27604), ResourceStrings.GetString(27427), ResourceStrings.GetString(27448), ResourceStrings.GetString(27964)
    };

    private List<CsvTable> Items = new List<CsvTable>();

    public TriggerTreeBuilder(IEnumerable<Alias> vs)
    {
        foreach (var item in vs)
        {
            // Aliases with no channels produce no table at all.
            if (item.Channels.Count() == 0)
            {
                continue;
            }

            var app = new CsvTable();
            {
                var lst = new List<string>() { item.Name };
                app.AddRow(lst);
            }
            {
                var lst = new List<string>() { push_play_type(item) };
                app.AddRow(lst);
            }
            {
                var lst = new List<string>() { Alias.DescribeTriggerType(item.TriggerType) };
                app.AddRow(lst);
            }
            {
                var lst = new List<string>() { push_play_count(item) };
                app.AddRow(lst);
            }
            {
                var lst = new List<string>() { push_begin_play_time(item) };
                app.AddRow(lst);
            }
            {
                var lst = new List<string>() { push_dev_sync(item) };
                app.AddRow(lst);
            }

            // Channel tables are merged only after the six alias-level cells are in place.
            lis(item.Channels, ref app);

            Items.Add(app);
        }
    }

    /// <summary>
    /// 表单标题头
    /// </summary>
    public CsvTable Primary
    {
        get
        {
            // A new one-cell table is built on every read.
            var page = new CsvTable();
            page.AddRow(new List<string>() { ResourceStrings.GetString(27407) });
            return page;
        }
    }

    /// <summary>
    /// 二级表头信息
    /// </summary>
    public CsvTable Secondary
    {
        get
        {
            var row = new CsvTable();

            // Each label becomes one cell, in list order.
            foreach (var item in colLabel)
            {
                row.AddRow(new List<string>() { item });
            }
            return row;
        }
    }

    public List<CsvTable> Members
    {
        get
        {
            // Returns the internal list itself, so callers share it and can modify it.
            return Items;
        }
    }

    /// <summary>
    /// 填充app项目中的列数据
    /// </summary>
    /// <param name="device"></param>
    void lis(IEnumerable<ChannelEntry> device, ref CsvTable app)
    {
        var rows = new List<CsvTable>();

        foreach (var drop in device)
        {
            // Channels without a target are skipped, since push_device_info reads Target.Name.
            if (drop.Target != null)
            {
                rows.Add(push_device_info(drop));
            }
        }

        // The column index is the position of label 27615 in colLabel; when the labels are
        // distinct this is 6, the first column after the six alias cells.
        app.MergeTables(rows, colLabel.IndexOf(ResourceStrings.GetString(27615)));
    }

    /// <summary>
    /// 设备关键信息填充整理
    /// </summary>
    /// <param name="dev"></param>
    CsvTable push_device_info(ChannelEntry dev)
    {
        var dev_2 = new CsvTable();

        // Each of the three handled kinds writes five cells and fills unused columns with resource
        // string 27393; any other kind writes only the target name.
        if (dev.Kind == ConditionKind.Time)
        {
            dev_2.AddRow(new List<string>() { ResourceStrings.GetString(27393) });
            // push_time_text expects minutes first, then hours.
            dev_2.AddRow(new List<string>() { push_time_text(dev.TimeText) });
            dev_2.AddRow(new List<string>() { ResourceStrings.GetString(27393) });
            dev_2.AddRow(new List<string>() { ResourceStrings.GetString(27393) });
            dev_2.AddRow(new List<string>() { ResourceStrings.GetString(27393) });
        }
        else if (dev.Kind == ConditionKind.Solar)
        {
            dev_2.AddRow(new List<string>() { dev.SolarEvent.ToString() });
            // OffsetText is parsed as two space-separated integers by push_unicastDevLocationName.
            dev_2.AddRow(new List<string>() { push_unicastDevLocationName(dev.OffsetText) });
            dev_2.AddRow(new List<string>() { ResourceStrings.GetString(27393) });
            dev_2.AddRow(new List<string>() { ResourceStrings.GetString(27393) });
            dev_2.AddRow(new List<string>() { ResourceStrings.GetString(27393) });
        }
        else if (dev.Kind == ConditionKind.Interval)
        {
            dev_2.AddRow(new List<string>() { ResourceStrings.GetString(27393) });
            dev_2.AddRow(new List<string>() { ResourceStrings.GetString(27393) });
            dev_2.AddRow(new List<string>() { dev.Repeat.ToString() });
            dev_2.AddRow(new List<string>() { push_time(dev.StartHour, dev.StartMinute) });
            // The end time always uses minute 0.
            dev_2.AddRow(new List<string>() { push_time(dev.EndHour, 0) });
        }

        {
            // Always the last cell, so each channel table has six cells for the handled kinds.
            var lst = new List<string>() { dev.Target.Name };
            dev_2.AddRow(lst);
        }

        return dev_2;
    }

    string push_play_type(Alias app)
    {
        string str = Alias.DescribeMode(app.Mode);
        if (app.Mode == ActionMode.Target)
        {
            // Only Target mode appends resource string 25953 and the target's name to the mode
            // description.
            str += ResourceStrings.GetString(25953) + app.Target.Name;
        }

        return str;
    }

    string push_play_count(Alias app)
    {
        // Weekdays is a comma-separated list of day indexes; each must parse as an integer from 0
        // to 6 to index the seven names below.
        if (app.Weekdays != null)
        {
            var list = new List<string>() {
                ResourceStrings.GetString(27422), ResourceStrings.GetString(27419), ResourceStrings.GetString(24936),
                ResourceStrings.GetString(27417), ResourceStrings.GetString(27415), ResourceStrings.GetString(27412),
                ResourceStrings.GetString(24934) };

            var str = new List<string>(app.Weekdays.Split(','));
            // Sorting is by string, which matches numeric order for single digits. For example,
            // 3,1 sorts to 1 and 3 and yields list[1] followed by list[3], with no separator.
            str.Sort();

            var description = "";
            for (int i = 0; i < str.Count; i++)
            {
                int x = int.Parse(str[i]);
                description += list[x];
            }

            return description;
        }
        else
        {
            // A null Weekdays yields resource string 25953.
            return ResourceStrings.GetString(25953);
        }
    }

    string push_begin_play_time(Alias hp)
    {
        // Timing shows the start time, label 27410 and the offset; Timetable shows the stored
        // schedule text; other trigger types fall back to 25953.
        if (hp.TriggerType == Oblania.Controller.Controller.TimeTriggerEntryType.Timing)
        {
            DateTime item = hp.StartTime;
            return item.ToString() + ResourceStrings.GetString(27410) + hp.Offset.ToString();
        }
        else if (hp.TriggerType == Oblania.Controller.Controller.TimeTriggerEntryType.Timetable)
        {
            return hp.Schedule;
        }
        return ResourceStrings.GetString(25953);
    }

    string push_dev_sync(Alias hp)
    {
        var description = ResourceStrings.GetString(25953);

        if (hp.Scene != null)
        {
            description = hp.Scene.Name;
        }

        return description;
    }

    string push_time_text(string text)
    {
        // The text holds two space-separated integers, minutes first. For example, 30 8 gives
        // today at 8 hours 30 minutes, formatted with the format string from resource 27501.
        var x_y = text.Split(' ');

        int minutes = int.Parse(x_y[0]);
        int hours = int.Parse(x_y[1]);

        // Adding the span to DateTime.Today lets a time of day be formatted with a date-time
        // format string.
        var time = DateTime.Today + new TimeSpan(hours, minutes, 0);
        return time.ToString(ResourceStrings.GetString(27501));
    }

    string push_time(int hours, int minutes)
    {
        // Same formatting as push_time_text, but from separate hour and minute values.
        var span = new TimeSpan(hours, minutes, 0);
        return (DateTime.Today + span).ToString(ResourceStrings.GetString(27501));
    }

    string push_unicastDevLocationName(string i)
    {
        var house = i;
        // For example, input -15 30 selects prefix 25809 because one part is negative, then
        // appends 30, separator 27493, and 15 formatted with 27491.
        var x_y = house.Split(' ');

        int vert_x = int.Parse(x_y[0]);
        int horiz_y = int.Parse(x_y[1]);

        string description;

        // A negative value in either part picks prefix 25809; otherwise prefix 25647 is used.
        if (vert_x < 0 || horiz_y < 0)
        {
            description = ResourceStrings.GetString(25809);
        }
        else
        {
            description = ResourceStrings.GetString(25647);
        }

        // Absolute values are shown, with the second number first, so the sign survives only in
        // the chosen prefix.
        description += Math.Abs(horiz_y).ToString() + ResourceStrings.GetString(27493) + Math.Abs(vert_x).ToString(ResourceStrings.GetString(27491));

        return description;
    }
}

/// <summary>
/// Builds one table per cache context: three device cells, the group kind, the ancestor chain, then
/// a merged table of its delay and command entries.
/// </summary>
class ProcedureTreeBuilder : IGroupHolder
{
    /// <summary>
    /// Ten labels: five per-context cells from the constructor plus up to five per entry from lis.
    /// </summary>
    private List<string> colLabel = new List<string>() {
        ResourceStrings.GetString(28297), ResourceStrings.GetString(28367), ResourceStrings.GetString(28353), ResourceStrings.GetString(27488),
        ResourceStrings.GetString(27507), ResourceStrings.GetString(27465), ResourceStrings.GetString(27458), ResourceStrings.GetString(27479),
        ResourceStrings.GetString(27964), ResourceStrings.GetString(28088)
    };

    private List<CsvTable> Items = new List<CsvTable>();

    public ProcedureTreeBuilder(IList<CacheContext> contexts)
    {
        foreach (var context in contexts)
        {
            Device device = context;
            var proc = new CsvTable();

            proc.AddRow(new List<string>() { device.Name });
            proc.AddRow(new List<string>() { device.Code });

            // The area name appears only when the device's settings allow it and the device is not
            // detached; otherwise the cell is empty.
            var areaName = device.Settings.ShowsArea && !device.IsDetached ? device.Placement.Zone.Area.Name : "";
            proc.AddRow(new List<string>() { areaName });

            // These two cells are added with AddValue rather than AddRow.
            proc.AddValue(push_group_kind(context));
            proc.AddValue(push_ancestors(context));

            lis(context.Entries, ref proc);

            Items.Add(proc);
        }
    }

    /// <summary>
    /// 表单标题头
    /// </summary>
    public CsvTable Primary
    {
        get
        {
            var page = new CsvTable();
            page.AddRow(new List<string>() { ResourceStrings.GetString(28275) });
            return page;
        }
    }

    /// <summary>
    /// 二级表头信息
    /// </summary>
    public CsvTable Secondary
    {
        get
        {
            var row = new CsvTable();

            foreach (var item in colLabel)
            {
                row.AddRow(new List<string>() { item });
            }
            return row;
        }
    }

    public List<CsvTable> Members
    {
        get
        {
            return Items;
        }
    }

    void lis(IEnumerable<CacheEntry> entries, ref CsvTable proc)
    {
        // Only delay and command entries reach the output; rows for other categories are built and
        // then dropped.
        var shownCategories = new HashSet<Category>() { Category.Delay, Category.Command };
        var rows = new List<CsvTable>();

        // Entries are sorted by Index, and the displayed number is Index plus one, so index 0
        // shows as 1.
        foreach (var entry in entries.OrderBy(step => step.Index).ToList())
        {
            var row = new CsvTable();

            var index = (entry.Index + 1).ToString();
            var kind = push_entry_kind(entry);
            var target = push_entry_target(entry);
            var name = entry.Name;

            row.AddRow(new List<string>() { index });
            row.AddRow(new List<string>() { name });
            row.AddRow(new List<string>() { kind });
            row.AddRow(new List<string>() { target });

            if (entry.Selection != null)
            {
                // With a selection, a fifth row holds the names of all its controls; without one,
                // the entry has four cells.
                row.AddRow(entry.Selection.Controls.Select(control => control.Name).ToList());
            }

            if (shownCategories.Contains(entry.Category))
            {
                rows.Add(row);
            }
        }

        // Merged at the position of label 27465, which is 5 when the labels are distinct, right
        // after the five per-context cells.
        proc.MergeTables(rows, colLabel.IndexOf(ResourceStrings.GetString(27465)));
    }

    string push_entry_kind(CacheEntry entry)
    {
        // Delay maps to 27310; a command maps by its query source, group to 27304 and device to
        // 27298; anything else, including a command without a query, yields an empty string.
        if (entry.Category == Category.Delay)
        {
            return ResourceStrings.GetString(27310);
        }
        if (entry.Category == Category.Command && entry.Query != null)
        {
            if (entry.Query.Source == CandidateQuery.SourceKind.Group)
            {
                return ResourceStrings.GetString(27304);
            }
            if (entry.Query.Source == CandidateQuery.SourceKind.Device)
            {
                return ResourceStrings.GetString(27298);
            }
            return "";
        }
        return "";
    }

    string push_entry_target(CacheEntry entry)
    {
        // Only commands whose query has a target show a name; all other entries show 25953.
        if (entry.Query != null && entry.Category == Category.Command && entry.Query.Target != null)
        {
            return entry.Query.Target.Name;
        }
        return ResourceStrings.GetString(25953);
    }

    string push_group_kind(CacheContext context)
    {
        var description = "";
        // Group kinds not listed here leave the description empty.
        switch (context.Kind)
        {
            case CacheContext.GroupKind.Loop:
                description = ResourceStrings.GetString(27319);
                break;
            case CacheContext.GroupKind.Parallel:
                description = ResourceStrings.GetString(27278);
                break;
            case CacheContext.GroupKind.Sequential:
                description = ResourceStrings.GetString(27269);
                break;
            case CacheContext.GroupKind.Random:
                description = ResourceStrings.GetString(27264);
                break;
        }
        return description;
    }

    string push_ancestors(CacheContext context)
    {
        // Starts with 25953 and adds each ancestor's code followed by 25953, while a null ancestor
        // adds only the separator. Two ancestors with codes A and B give S A S B S, where S is
        // that string.
        var description = ResourceStrings.GetString(25953);

        foreach (Device parent in context.GetAncestors())
        {
            if (parent != null)
            {
                description += parent.Code;
            }
            description += ResourceStrings.GetString(25953);
        }

        return description;
    }
}
