/*
 * Four report builders, each implementing IGroupHolder, turn devices, groups or scenes into
 * CsvTable blocks. Primary is a one-row title table, Secondary lists the header texts one per row,
 * and Members holds one table per exported item whose rows follow the header order. All member
 * tables are built in the constructor. Primary and Secondary build a fresh table on every read.
 * Header texts and fixed labels come from ResourceStrings by numeric id, and some positions are
 * computed by looking a header text up in the header list.
 */
using System.Collections.Generic;
using System.Linq;

using Oblania.Controller.Helpers;

/// <summary>
/// Reports one table per child key. It covers either the single-channel devices or the
/// multi-channel devices, depending on the constructor flag.
/// </summary>
internal class FixtureChannelReport : IGroupHolder
{
    /// <summary>
    /// Chosen once in the constructor. It picks the title and decides which device kinds
    /// BuildDeviceTables accepts.
    /// </summary>
    private bool _multiChannel;
    private string _title = "";

    /// <summary>
    /// The nine entries pair by position with the nine rows BuildKeyTable writes, because Secondary
    /// emits one header per row in this order.
    /// </summary>
    private List<string> _headers = new List<string>
    {
        ResourceStrings.Get(28297),
        ResourceStrings.Get(28180),
        ResourceStrings.Get(28367),
        ResourceStrings.Get(28353),
        ResourceStrings.Get(28235),
        ResourceStrings.Get(28254),
        ResourceStrings.Get(28252),
        ResourceStrings.Get(28250),
        ResourceStrings.Get(28240),
    };

    /// <summary>
    /// Filled only by the constructor. Members hands out this same list instance.
    /// </summary>
    private List<CsvTable> _members = new List<CsvTable>();

    /// <summary>
    /// The flag is stored before the loop because BuildDeviceTables reads _multiChannel for every
    /// device.
    /// </summary>
    public FixtureChannelReport(IList<ChildDevice> devices, bool multiChannel)
    {
        _multiChannel = multiChannel;

        if (multiChannel)
            _title = ResourceStrings.Get(28137);
        else
            _title = ResourceStrings.Get(28158);

        // Devices are sorted by Name, so the members come out in name order whatever order the
        // caller passed.
        foreach (ChildDevice device in devices.OrderBy(d => d.Name).ToList())
            _members.AddRange(BuildDeviceTables(device));
    }

    /// <summary>
    /// A new single-row table holding the title chosen in the constructor.
    /// </summary>
    public CsvTable Primary
    {
        get
        {
            var table = new CsvTable();

            table.AddRow(new List<string> { _title });

            return table;
        }
    }

    /// <summary>
    /// A new table with one row per header text, in list order.
    /// </summary>
    public CsvTable Secondary
    {
        get
        {
            var table = new CsvTable();

            foreach (var headerText in _headers)
                table.AddRow(new List<string> { headerText });

            return table;
        }
    }

    /// <summary>
    /// Returns the field itself, so changes a caller makes to the list show up in this report.
    /// </summary>
    public List<CsvTable> Members { get { return _members; } }

    /// <summary>
    /// Returns zero or more tables for one device. Any kind and flag pair not matched below, such
    /// as a Multi device when _multiChannel is false, yields an empty list.
    /// </summary>
    private List<CsvTable> BuildDeviceTables(ChildDevice device)
    {
        var tables = new List<CsvTable>();

        // Single and Composite devices count only in single-channel mode, and they contribute just
        // their first child key.
        if ((device.Kind == DeviceKind.Single || device.Kind == DeviceKind.Composite) && !_multiChannel)
        {
            // FirstOrDefault gives null for a device with no keys, and in that case no table is
            // added.
            ChildKey key = device.ChildKeys.FirstOrDefault();

            if (key != null)
                tables.Add(BuildKeyTable(key, device.Name));
        }
        else if (device.Kind == DeviceKind.Multi && _multiChannel)
        {
            // Keys are sorted by Index, so a device's tables run in index order. The Owner check
            // is made per key, so a device with no Owner contributes nothing.
            foreach (ChildKey key in device.ChildKeys.OrderBy(k => k.Index).ToList())
            {
                if (key != null && device.Owner != null)
                    tables.Add(BuildKeyTable(key, device.Name));
            }
        }

        return tables;
    }

    /// <summary>
    /// Writes nine rows, one per entry of FixtureChannelReport._headers, so the order of the AddRow
    /// calls must match that list.
    /// </summary>
    private CsvTable BuildKeyTable(ChildKey key, string deviceName)
    {
        var table = new CsvTable();

        table.AddRow(new List<string> { deviceName });
        // The index is printed one-based: Index 0 becomes "1".
        table.AddRow(new List<string> { (key.Index + 1).ToString() });
        table.AddRow(new List<string> { key.Fixture.Model });

        // The host chain is read only when the key's state is linked. Otherwise the controller row
        // is an empty string.
        string controllerName = key.State.IsLinked ? key.Host.Port.Controller.Name : "";
        table.AddRow(new List<string> { controllerName });

        // With no address, a fixed resource text fills the row instead, so the row count stays at
        // nine.
        if (key.Address != null)
            table.AddRow(new List<string> { key.Address.ToString() });
        else
            table.AddRow(new List<string> { ResourceStrings.Get(28071) });

        table.AddRow(new List<string> { key.X.ToString() });
        table.AddRow(new List<string> { key.Y.ToString() });
        table.AddRow(new List<string> { key.Level.ToString() });
        table.AddRow(new List<string> { key.Saturation.ToString() });

        return table;
    }
}

/// <summary>
/// Reports one table per device group. Per-channel sub-tables are merged into the group's table
/// starting at the position of one header.
/// </summary>
internal class FixtureModeReport : IGroupHolder
{
    /// <summary>
    /// Has 18 entries. Several methods below compute row positions and blank-row counts from
    /// IndexOf into this list, so reordering or inserting entries shifts those results.
    /// </summary>
    private List<string> _headers = new List<string>
    {
        ResourceStrings.Get(28297),
        ResourceStrings.Get(28367),
        ResourceStrings.Get(28353),
        ResourceStrings.Get(28152),
        ResourceStrings.Get(28104),
        ResourceStrings.Get(28126),
        ResourceStrings.Get(28113),
        ResourceStrings.Get(28088),
        ResourceStrings.Get(27940),
        ResourceStrings.Get(27964),
        ResourceStrings.Get(27953),
        ResourceStrings.Get(28235),
        ResourceStrings.Get(28254),
        ResourceStrings.Get(28252),
        ResourceStrings.Get(28250),
        ResourceStrings.Get(28240),
        ResourceStrings.Get(27914),
        ResourceStrings.Get(27907),
    };

    private List<CsvTable> _members = new List<CsvTable>();

    /// <summary>
    /// Each group table gets three fixed rows (name, model, controller) at header positions 0 to 2,
    /// and the channel tables are merged in after them. _headers is already populated here because
    /// field initializers run before the constructor body.
    /// </summary>
    public FixtureModeReport(IList<DeviceGroup> groups)
    {
        foreach (DeviceGroup group in groups)
        {
            var table = new CsvTable();

            table.AddRow(new List<string> { group.Name });
            table.AddRow(new List<string> { group.Model });

            string controllerName = group.State.IsLinked ? group.Host.Port.Controller.Name : "";
            table.AddRow(new List<string> { controllerName });

            // The channel tables are merged into this group's table, which is then added to the
            // members.
            AddChannelTables(group.Channels, ref table);

            _members.Add(table);
        }
    }

    public CsvTable Primary
    {
        get
        {
            var table = new CsvTable();

            table.AddRow(new List<string> { ResourceStrings.Get(27934) });

            return table;
        }
    }

    public CsvTable Secondary
    {
        get
        {
            var table = new CsvTable();

            foreach (var headerText in _headers)
                table.AddRow(new List<string> { headerText });

            return table;
        }
    }

    public List<CsvTable> Members { get { return _members; } }

    /// <summary>
    /// The channel tables are built in channel order and merged together at the position of header
    /// 28152, which is index 3 in _headers.
    /// </summary>
    private void AddChannelTables(IEnumerable<Channel> channels, ref CsvTable table)
    {
        int column = _headers.IndexOf(ResourceStrings.Get(28152));
        var channelTables = new List<CsvTable>();

        foreach (Channel channel in channels)
        {
            var channelTable = new CsvTable();

            // Checks run in order, so a channel matching several kinds takes the first. A channel
            // matching none keeps an empty table.
            if (ProfileCompiler.IsSupportedProfile(channel.Kind, channel.Profile))
                channelTable = BuildProfileTable(channel);
            else if (ProfileCompiler.IsRgbProfile(channel.Kind, channel.Profile))
                channelTable = BuildLinkedTable(channel);
            else if (channel.IsSwitched)
                channelTable = BuildSwitchTable(channel);

            // Every channel adds an entry, even an empty one, so the list passed to MergeTables
            // has exactly one table per channel.
            channelTables.Add(channelTable);
        }

        // The merge position is 3, the index just after the three fixed rows the constructor
        // wrote.
        table.MergeTables(channelTables, column);
    }

    /// <summary>
    /// Rows start at header index 3: addresses, type, a blank, the profile description, then one
    /// row listing every item name.
    /// </summary>
    private CsvTable BuildProfileTable(Channel channel)
    {
        var table = new CsvTable();

        table.AddRow(new List<string> { FormatAddresses(channel) });
        table.AddRow(new List<string> { FormatType(channel) });
        table.AddBlankRows(1);
        table.AddRow(new List<string> { EnumHelper.GetDescription(channel.Profile) });

        var itemNames = new List<string>();

        foreach (ControlItem item in channel.Items)
            itemNames.Add(item.Name);

        table.AddRow(itemNames);
        // Pads the table to the end of the header list. 18 minus IndexOf(27940), which is 8, gives
        // 10 blank rows. With the 5 rows above that makes 15, and starting at index 3 they reach
        // the last header at 17.
        table.AddBlankRows(_headers.Count - _headers.IndexOf(ResourceStrings.Get(27940)));

        return table;
    }

    /// <summary>
    /// Five leading rows (addresses, type, blank, profile, blank) precede the link tables, which
    /// AddLinkTables merges in at relative position 5.
    /// </summary>
    private CsvTable BuildLinkedTable(Channel channel)
    {
        var table = new CsvTable();

        table.AddRow(new List<string> { FormatAddresses(channel) });
        table.AddRow(new List<string> { FormatType(channel) });
        table.AddBlankRows(1);
        table.AddRow(new List<string> { EnumHelper.GetDescription(channel.Profile) });
        table.AddBlankRows(1);

        // Passed by reference, but the method only merges into the table and does not replace it.
        AddLinkTables(channel, ref table);

        return table;
    }

    /// <summary>
    /// Writes addresses and type, adds the channel name with AddValue, then pads with blanks.
    /// </summary>
    private CsvTable BuildSwitchTable(Channel channel)
    {
        var table = new CsvTable();

        table.AddRow(new List<string> { FormatAddresses(channel) });
        table.AddRow(new List<string> { FormatType(channel) });
        table.AddValue(channel.Name);
        // IndexOf(28113) is 6, so 18 - 6 = 12 blank rows are added.
        table.AddBlankRows(_headers.Count - _headers.IndexOf(ResourceStrings.Get(28113)));

        return table;
    }

    /// <summary>
    /// Builds one table per link and merges them into the channel table at an offset relative to
    /// the channel table's own start.
    /// </summary>
    private void AddLinkTables(Channel channel, ref CsvTable table)
    {
        // The offset is 8 - 3 = 5. Both indexes are taken in _headers, and the channel table
        // itself begins at index 3.
        int column = _headers.IndexOf(ResourceStrings.Get(27940)) - _headers.IndexOf(ResourceStrings.Get(28152));
        var linkTables = new List<CsvTable>();

        foreach (ChannelLink link in channel.Links)
        {
            var linkTable = new CsvTable();

            // A link with a null Target still adds an empty table, so the list keeps one entry per
            // link in link order.
            if (link.Target != null)
            {
                linkTable.AddValue(link.Value.ToString());
                linkTable.AddRow(new List<string> { link.Target.Name });
                linkTable.AppendTable(CsvTable.FromSymbols(link.Target));
            }

            // Each filled entry holds the link value, the target's name, and then the rows built
            // by CsvTable.FromSymbols for the target.
            linkTables.Add(linkTable);
        }

        table.MergeTables(linkTables, column);
    }

    /// <summary>
    /// Joins the category and kind descriptions with a separator text from ResourceStrings.
    /// </summary>
    private string FormatType(Channel channel)
    {
        string category = EnumHelper.GetDescription(channel.Category);
        string kind = EnumHelper.GetDescription(channel.Kind);

        return category + ResourceStrings.Get(25953) + kind;
    }

    /// <summary>
    /// Concatenates the channel's addresses, adding a separator after each one that differs from
    /// LastAddress. For addresses 10, 11, 12 with LastAddress 12, this gives 10, sep, 11, sep, 12
    /// with no trailing separator.
    /// </summary>
    private string FormatAddresses(Channel channel)
    {
        string text = "";

        foreach (int address in channel.GetAddresses())
        {
            text += address;

            if (address != channel.LastAddress)
                text += ResourceStrings.Get(24785);
        }

        return text;
    }
}

/// <summary>
/// Reports one table per device group. It has three fixed rows, then three rows for operands and
/// three rows for aliases, nine in all to match the nine headers.
/// </summary>
internal class FixtureTypeReport : IGroupHolder
{
    private List<string> _headers = new List<string>
    {
        ResourceStrings.Get(28297),
        ResourceStrings.Get(28367),
        ResourceStrings.Get(28353),
        ResourceStrings.Get(28015),
        ResourceStrings.Get(28031),
        ResourceStrings.Get(27981),
        ResourceStrings.Get(27995),
        ResourceStrings.Get(27819),
        ResourceStrings.Get(27832),
    };

    private List<CsvTable> _members = new List<CsvTable>();

    /// <summary>
    /// The operand and alias lists are filled in parallel, so column k of the name, type and offset
    /// rows describes the same operand or alias.
    /// </summary>
    public FixtureTypeReport(IList<DeviceGroup> groups)
    {
        foreach (DeviceGroup group in groups)
        {
            var table = new CsvTable();

            table.AddRow(new List<string> { group.Name });
            table.AddRow(new List<string> { group.Model });

            string controllerName = group.State.IsLinked ? group.Host.Port.Controller.Name : "";
            table.AddRow(new List<string> { controllerName });

            var operandNames = new List<string>();
            var operandTypes = new List<string>();
            var operandOffsets = new List<string>();

            // Operands without a Target are skipped entirely, so they leave no empty column.
            foreach (ControlOperand operand in group.Operands.Where(o => o.Target != null))
            {
                operandNames.Add(operand.Target.Name);
                // The operand's FixtureType is cast to DmxFixtureTypes before lookup, while the
                // alias value below is passed as it is.
                operandTypes.Add(AddressMath.FixtureTypeName((DmxFixtureTypes)operand.FixtureType));
                operandOffsets.Add(operand.Offset.ToString());
            }

            table.AddRow(operandNames);
            table.AddRow(operandTypes);
            table.AddRow(operandOffsets);

            var aliasNames = new List<string>();
            var aliasTypes = new List<string>();
            var aliasOffsets = new List<string>();

            // All aliases are included, with no filter. A group with no aliases writes three empty
            // rows.
            foreach (ControlAlias alias in group.Aliases)
            {
                aliasNames.Add(alias.Name);
                aliasTypes.Add(AddressMath.FixtureTypeName(alias.FixtureType));
                aliasOffsets.Add(alias.Offset.ToString());
            }

            table.AddRow(aliasNames);
            table.AddRow(aliasTypes);
            table.AddRow(aliasOffsets);

            _members.Add(table);
        }
    }

    public CsvTable Primary
    {
        get
        {
            var table = new CsvTable();

            table.AddRow(new List<string> { ResourceStrings.Get(27781) });

            return table;
        }
    }

    public CsvTable Secondary
    {
        get
        {
            var table = new CsvTable();

            foreach (var headerText in _headers)
                table.AddRow(new List<string> { headerText });

            return table;
        }
    }

    public List<CsvTable> Members { get { return _members; } }
}

/// <summary>
/// Reports one table per scene that has blocks. It has a name row followed by 26 rows, each holding
/// one value per resolved group, matching the 27 headers.
/// </summary>
internal class SceneReport : IGroupHolder
{
    private List<string> _headers = new List<string>
    {
        ResourceStrings.Get(27964),
        ResourceStrings.Get(27798),
        ResourceStrings.Get(27883),
        ResourceStrings.Get(27875),
        ResourceStrings.Get(28254),
        ResourceStrings.Get(28252),
        ResourceStrings.Get(28250),
        ResourceStrings.Get(28240),
        ResourceStrings.Get(27914),
        ResourceStrings.Get(27891),
        ResourceStrings.Get(27844),
        ResourceStrings.Get(27861),
        ResourceStrings.Get(27704),
        ResourceStrings.Get(27648),
        ResourceStrings.Get(27753),
        ResourceStrings.Get(27747),
        ResourceStrings.Get(27773),
        ResourceStrings.Get(27767),
        ResourceStrings.Get(27761),
        ResourceStrings.Get(27723),
        ResourceStrings.Get(27717),
        ResourceStrings.Get(27741),
        ResourceStrings.Get(27733),
        ResourceStrings.Get(27561),
        ResourceStrings.Get(27555),
        ResourceStrings.Get(27581),
        ResourceStrings.Get(27568),
    };

    private List<CsvTable> _members = new List<CsvTable>();

    /// <summary>
    /// Scenes are processed in Position order.
    /// </summary>
    public SceneReport(IEnumerable<Dependency> scenes)
    {
        foreach (Dependency scene in scenes.OrderBy(s => s.Position))
        {
            // Scenes with no blocks are skipped, so they produce no member table at all.
            if (scene.Blocks.Count() == 0)
                continue;

            var table = new CsvTable();

            table.AddRow(new List<string> { scene.Name });

            var groupNames = new List<string>();
            var indexes = new List<string>();
            var presetNames = new List<string>();
            var xValues = new List<string>();
            var yValues = new List<string>();
            var levels = new List<string>();
            var saturations = new List<string>();
            var vibrancies = new List<string>();
            var durations = new List<string>();
            var fades = new List<string>();
            var transitionModes = new List<string>();
            var transitionDurations = new List<string>();
            var transitionDelays = new List<string>();
            var rates = new List<string>();
            var depths = new List<string>();
            var phases = new List<string>();
            var offsets = new List<string>();
            var widths = new List<string>();
            var effectLevels = new List<string>();
            var steps = new List<string>();
            var smoothings = new List<string>();
            var holds = new List<string>();
            var jitters = new List<string>();
            var counts = new List<string>();
            var repeats = new List<string>();
            var shapes = new List<string>();

            // The states from SceneBuilder.ResolveSourceStates are walked in reverse order. Each
            // state pairs a group with the block that applies to it.
            foreach (KeyValuePair<ItemGroup, Block> state in Enumerable.Reverse(SceneBuilder.ResolveSourceStates(scene)))
            {
                ItemGroup group = state.Key;
                Block block = state.Value;

                // Groups whose block is null are skipped, so every one of the 26 lists gets
                // exactly one entry per remaining group and the columns stay aligned.
                if (block == null)
                    continue;

                groupNames.Add(group.Name);
                indexes.Add(block.Index.ToString());

                // When a preset is attached, its colour, level, saturation and vibrancy replace
                // the block's own values.
                if (block.Preset != null)
                {
                    presetNames.Add(block.Preset.Name);
                    xValues.Add(block.Preset.CieX.ToString());
                    yValues.Add(block.Preset.CieY.ToString());
                    levels.Add(block.Preset.Level.ToString());
                    // Saturation is reported as 100 minus desaturation, so a preset desaturation
                    // of 30 prints as 70.
                    saturations.Add((100 - block.Preset.Desaturation).ToString());
                    vibrancies.Add(block.Preset.IsVibrant ? ResourceStrings.Get(26425) : ResourceStrings.Get(28042));
                }
                else
                {
                    presetNames.Add("");
                    xValues.Add(block.X.ToString());
                    yValues.Add(block.Y.ToString());
                    levels.Add(block.Level.ToString());
                    // Here the subtraction is done in double, so a block desaturation of 29.5
                    // prints as 70.5.
                    saturations.Add((100d - block.Desaturation).ToString());
                    vibrancies.Add(block.IsVibrant ? ResourceStrings.Get(26425) : ResourceStrings.Get(28042));
                }

                durations.Add(block.Duration.ToString());
                fades.Add(block.Fade.ToString());
                transitionModes.Add(block.Transition.Mode.ToString());
                transitionDurations.Add(block.Transition.Duration.ToString());
                transitionDelays.Add(block.Transition.Delay.ToString());
                rates.Add(block.Effect.Rate.ToString());
                depths.Add(block.Effect.Depth.ToString());
                phases.Add(block.Effect.Phase.ToString());
                offsets.Add(block.Effect.Offset.ToString());
                widths.Add(block.Effect.Width.ToString());
                effectLevels.Add(block.Effect.Level.ToString());
                steps.Add(block.Effect.Steps.ToString());
                smoothings.Add(block.Effect.Smoothing.ToString());
                holds.Add(block.Effect.Hold.ToString());
                jitters.Add(block.Effect.Jitter.ToString());
                counts.Add(block.Effect.Count.ToString());
                repeats.Add(block.Effect.Repeat.ToString());
                shapes.Add(block.Effect.Shape.ToString());
            }

            // The rows are written in the same order as the 26 headers after the first, so this
            // order must stay in step with _headers.
            table.AddRow(groupNames);
            table.AddRow(indexes);
            table.AddRow(presetNames);
            table.AddRow(xValues);
            table.AddRow(yValues);
            table.AddRow(levels);
            table.AddRow(saturations);
            table.AddRow(vibrancies);
            table.AddRow(durations);
            table.AddRow(fades);
            table.AddRow(transitionModes);
            table.AddRow(transitionDurations);
            table.AddRow(transitionDelays);
            table.AddRow(rates);
            table.AddRow(depths);
            table.AddRow(phases);
            table.AddRow(offsets);
            table.AddRow(widths);
            table.AddRow(effectLevels);
            table.AddRow(steps);
            table.AddRow(smoothings);
            table.AddRow(holds);
            table.AddRow(jitters);
            table.AddRow(counts);
            table.AddRow(repeats);
            table.AddRow(shapes);

            _members.Add(table);
        }
    }

    /// <summary>
    /// A new single-row table holding the report title.
    /// </summary>
    public CsvTable Primary
    {
        get
        {
            var table = new CsvTable();

            table.AddRow(new List<string> { ResourceStrings.Get(27523) });

            return table;
        }
    }

    /// <summary>
    /// A new table with one row per header text.
    /// </summary>
    public CsvTable Secondary
    {
        get
        {
            var table = new CsvTable();

            foreach (var headerText in _headers)
                table.AddRow(new List<string> { headerText });

            return table;
        }
    }

    public List<CsvTable> Members { get { return _members; } }
}
