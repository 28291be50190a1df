/*
 * Builds one table per item group, with each row holding one header's values. Single facts such as
 * name, intensity or fade time take one cell, while subgroups, child devices, channels, aliases,
 * alarms and contexts take one cell per entry. Because CsvTable.AddRow pads every row to the
 * longest, a group's single-value rows end up as wide as its longest list.
 */
using System.Collections.Generic;
using System.Linq;

internal class TableReport : IGroupHolder
{

	/// <summary>
	/// Thirteen headers in the exact order of the rows the constructor adds per group: name,
	/// subgroups, child devices, child indexes, channels, aliases, alarms, cache contexts, preset,
	/// intensity, color, fade and hold time.
	/// </summary>
	private List<string> headers = new List<string>{ResourceStrings.GetString(28297), ResourceStrings.GetString(28172), ResourceStrings.GetString(28161), ResourceStrings.GetString(28180), ResourceStrings.GetString(28270), ResourceStrings.GetString(28287), ResourceStrings.GetString(28407), ResourceStrings.GetString(28275), ResourceStrings.GetString(28235), ResourceStrings.GetString(28254), ResourceStrings.GetString(28252), ResourceStrings.GetString(28250), ResourceStrings.GetString(28240)};

	private List<CsvTable> rows = new List<CsvTable>();

	public CsvTable Primary
	{
		get
		{
			CsvTable table = new CsvTable();
			table.AddRow(new List<string> {ResourceStrings.GetString(28088)});

			return table;
		}
	}

	public CsvTable Secondary
	{
		get
		{
			CsvTable table = new CsvTable();
			foreach (string header in headers)
			{
				table.AddRow(new List<string> {header});

			}

			return table;
		}
	}

	public List<CsvTable> Members
	{
		get
		{
			return rows;
		}
	}

	public TableReport(IEnumerable<ItemGroup> groups)
	{
		// Rows must be added in header order. Example: with three subgroups, a one-cell name row
		// is stored first. The three-cell subgroup row then raises the width to 3 and pads the
		// name row with two fillers. Every later shorter row, including an empty channel list, is
		// padded to 3 as well.
		foreach (ItemGroup group in groups.ToList<ItemGroup>())
		{
			CsvTable table = new CsvTable();
			table.AddRow(new List<string> {((ControlItem)group).Name});

			this.AddGroupNames(group.SubGroups, ref table);
			this.AddChildKeys(group.ChildKeys, ref table);
			this.AddChannelNames(group.Channels, ref table);
			this.AddAliasNames(group.Aliases, ref table);
			this.AddAlarmNames(group.Alarms, ref table);
			table.AddRow(group.Contexts.Select(context => context.Name).ToList<string>());
			if (group.Preset != null)
			{
				table.AddRow(new List<string> {group.Preset.ToString()});

			}
			else
			{
				// A missing preset shows the same fallback resource string that CsvTable uses for
				// a missing unit.
				table.AddRow(new List<string> {ResourceStrings.GetString(28071)});

			}

			table.AddRow(new List<string> {group.Intensity.ToString()});

			table.AddRow(new List<string> {group.Color.ToString()});

			table.AddRow(new List<string> {group.FadeTime.ToString()});

			table.AddRow(new List<string> {group.HoldTime.ToString()});

			rows.Add(table);
		}
	}

	private void AddGroupNames(IEnumerable<ItemGroup> subGroups, ref CsvTable table)
	{
		table.AddRow(subGroups.Select(subGroup => ((ControlItem)subGroup).Name).ToList<string>());
	}

	/// <summary>
	/// Each entry is the channel name, a separator string and its owner device's name; aliases and
	/// alarms below follow the same pattern.
	/// </summary>
	private void AddChannelNames(IEnumerable<Channel> channels, ref CsvTable table)
	{
		table.AddRow(channels.Select(channel => ((ControlItem)channel).Name + ResourceStrings.GetString(28209) + ((Device)channel.Owner).Name).ToList<string>());
	}

	private void AddAliasNames(IEnumerable<ControlAlias> aliases, ref CsvTable table)
	{
		table.AddRow(aliases.Select(alias => ((ControlItem)alias).Name + ResourceStrings.GetString(28209) + ((Device)alias.Owner).Name).ToList<string>());
	}

	private void AddAlarmNames(IEnumerable<AlarmEntry> alarms, ref CsvTable table)
	{
		table.AddRow(alarms.Select(alarm => ((ControlItem)alarm).Name + ResourceStrings.GetString(28209) + alarm.Source.Name).ToList<string>());
	}

	/// <summary>
	/// Writes two parallel rows, device names and one-based indexes, from keys made duplicate-free
	/// by ChildKey's default equality. Hubs and gateways show only their own name, while other
	/// devices add the separator and their parent device's name. Example: Index 0 prints as 1.
	/// </summary>
	private void AddChildKeys(IEnumerable<ChildKey> keys, ref CsvTable table)
	{
		List<string> list = new List<string>();
		List<string> list2 = new List<string>();
		foreach (ChildKey key in keys.Distinct<ChildKey>().ToList<ChildKey>())
		{
			string text2 = "";
			ChildDevice child = key.Child;
			if (child.Kind == DeviceKind.Hub || child.Kind == DeviceKind.Gateway)
			{
				text2 = ((Device)child).Name;
			}
			else
			{
				text2 = ((Device)child).Name + ResourceStrings.GetString(28209) + ((Device)child.ParentDevice).Name;
			}

			list.Add(text2);

			list2.Add((key.Index + 1).ToString());
		}

		table.AddRow(list);

		table.AddRow(list2);
	}
}
