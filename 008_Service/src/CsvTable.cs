/*
 * Holds a grid as a list of string lists and writes it transposed: each stored row becomes an
 * output column, and each cell index becomes an output line. Every AddRow raises maxLength to the
 * longest row and pads all stored rows to it with a filler string, which keeps the grid
 * rectangular. FromSymbols and CreateEmpty build an eight-row layout: one names row plus seven
 * value rows.
 */
using System.Collections.Generic;
using System.Linq;

public class CsvTable
{
	private const string Quote = "\"";

	private const string QuoteComma = "\",";

	private const string Space = " ";

	private const string NewLine = "\n";

	private const int ValueColumnCount = 7;

	private List<List<string>> rows = new List<List<string>>();

	/// <summary>
	/// Length of the longest stored row, which is also the number of lines ToString emits.
	/// </summary>
	private int maxLength;

	public CsvTable()
	{
		maxLength = 0;
	}

	public void AddValue(string value)
	{
		List<string> list = new List<string>();
		list.Add(value);

		AddRow(list);
	}

	/// <summary>
	/// The list is stored by reference, not copied. Padding therefore also lengthens the caller's
	/// list and any other table that shares it, as AppendTable rows do.
	/// </summary>
	public void AddRow(List<string> row)
	{
		rows.Add(row);

		if (row.Count > maxLength)
		{
			maxLength = row.Count;
		}

		PadRows();
	}

	public void AddBlankRows(int count)
	{
		for (int i = 0; i < count; i++)
		{
			List<string> list = new List<string>();
			list.Add(ResourceStrings.GetString(25953));
			AddRow(list);
		}
	}

	public void AppendTable(CsvTable other)
	{
		for (int i = 0; i < other.GetRowCount(); i++)
		{
			AddRow(other.GetRow(i));
		}
	}

	/// <summary>
	/// Each table's rows go to indexes starting at offset. An index past the end appends the row,
	/// and an existing index gets the cells added to that row. Example: with 2 rows, offset 1 and a
	/// 3-row table, row 1 is extended and two rows are appended. Every table uses the same offset,
	/// so later tables extend the rows that earlier ones made.
	/// </summary>
	public void MergeTables(List<CsvTable> tables, int offset)
	{
		foreach (CsvTable table in tables)
		{
			int num = table.GetRowCount() + offset;
			for (int j = offset; j < num; j++)
			{
				if (rows.Count <= j)
				{
					AddRow(table.GetRow(j - offset));
				}
				else
				{
					ExtendRow(table.GetRow(j - offset), j);
				}
			}
		}
	}

	/// <summary>
	/// Line i holds cell i of every stored row, each cell wrapped in two resource strings, with a
	/// line-end string after the last cell. Rows shorter than i get the filler, and with maxLength
	/// 0 the result is an empty string.
	/// </summary>
	public override string ToString()
	{
		string text = "";
		int num = GetMaxLength();
		for (int i = 0; i < num; i++)
		{
			string text2 = "";
			foreach (List<string> list in rows)
			{
				string text3 = "";
				if (i < list.Count)
				{
					text3 = list[i];
				}
				else
				{
					text3 = ResourceStrings.GetString(25953);
				}

				text2 = text2 + ResourceStrings.GetString(28081) + text3 + ResourceStrings.GetString(28047);
			}

			text2 += ResourceStrings.GetString(28044);
			text += text2;
		}

		return text;
	}

	/// <summary>
	/// Blocks with a null Control are dropped and the rest are sorted by control name. Each
	/// parameter, alias, channel or alarm block adds one name cell plus one cell to each of the
	/// seven value rows, so all eight rows stay the same length. Other kinds add nothing, and a
	/// null dependency yields eight empty rows that render as an empty string.
	/// </summary>
	public static CsvTable FromSymbols(Dependency dependency)
	{
		List<string> list = new List<string>();
		List<List<string>> list2 = new List<List<string>>();
		for (int i = 0; i < 7; i++)
		{
			list2.Add(new List<string>());
		}

		if (dependency != null)
		{
            foreach (Block block in from candidate in dependency.Blocks
                                              where candidate.Control != null
                                              select candidate into sorted
                                              orderby sorted.Control.Name
                                              select sorted)
			{
				if (block.Control.Kind == ControlKind.Parameter)
				{
					list.Add(block.Control.Name);

					if (block.Unit != null)
					{
						list2[0].Add(block.Unit.ToString());

					}
					else
					{
						list2[0].Add(ResourceStrings.GetString(28071));

					}

					list2[1].Add(block.MinValue.ToString());

					list2[2].Add(block.MaxValue.ToString());

					list2[3].Add(block.DefaultValue.ToString());

					list2[4].Add(block.StepSize.ToString());

					if (block.IsWritable)
					{
						list2[5].Add(ResourceStrings.GetString(26425));

					}
					else
					{
						list2[5].Add(ResourceStrings.GetString(28042));

					}

					list2[6].Add(block.Revision.ToString());

				}
				else if (block.Control.Kind == ControlKind.Alias)
				{
					ControlAlias alias = block.Control as ControlAlias;
					list.Add(ResourceStrings.GetString(28038) + AddressMath.FormatAddress(alias.Address) + ResourceStrings.GetString(25953) + alias.Name);

					// Only the first six address fields fit the six value rows, and missing fields
					// get the filler. Row 6 carries the register size only for addresses that are
					// not fixed-size.
					int num = AddressMath.GetFieldCount(alias.Address);
					for (int j = 0; j < 6; j++)
					{
						if (j < num)
						{
							string str = AddressMath.GetFieldName(alias.Address, j);
							int num2 = block.Registers[j];
							list2[j].Add(str + ResourceStrings.GetString(28033) + num2.ToString());

						}
						else
						{
							list2[j].Add(ResourceStrings.GetString(25953));

						}
					}
					if (!AddressMath.IsFixedSize(alias.Address))
					{
						int size = block.Registers.Size;
						list2[6].Add(ResourceStrings.GetString(28061) + size.ToString());

					}
					else
					{
						list2[6].Add(ResourceStrings.GetString(25953));
					}

				}
				else if (block.Control.Kind == ControlKind.Channel)
				{
					Channel channel = block.Control as Channel;
					list.Add(channel.Name);

					string str2 = ResourceStrings.GetString(25953);
					string str3 = ResourceStrings.GetString(25953);
					// Numeric channels show their value and timestamp. Other channels show one of
					// two strings, chosen by whether access is Read.
					if (channel.IsNumeric)
					{
						str2 = block.State.Value + ResourceStrings.GetString(28139);

						str3 = block.State.Timestamp.ToString();
					}
					else if (block.State.Access == AccessKind.Read)
					{
						str2 = ResourceStrings.GetString(26425);

					}
					else
					{
						str2 = ResourceStrings.GetString(28042);

					}

					list2[0].Add(str2);

					for (int k = 1; k < 7; k++)
					{
						if (k == 6)
						{
							list2[k].Add(str3);

						}
						else
						{
							list2[k].Add(ResourceStrings.GetString(25953));

						}
					}
				}
				else if (block.Control.Kind == ControlKind.Alarm)
				{
					AlarmEntry alarm = block.Control as AlarmEntry;
					list.Add(alarm.Name);

					string str4 = ResourceStrings.GetString(25953);
					string str5 = ResourceStrings.GetString(25953);
					str4 = block.CurrentValue + ResourceStrings.GetString(28139);

					str5 = block.Revision.ToString();
					list2[0].Add(str4);

					for (int l = 1; l < 7; l++)
					{
						if (l == 6)
						{
							list2[l].Add(str5);

						}
						else
						{
							list2[l].Add(ResourceStrings.GetString(25953));

						}
					}
				}
			}
		}

		CsvTable table = new CsvTable();
		table.AddRow(list);

		for (int m = 0; m < 7; m++)
		{
			table.AddRow(list2[m]);

		}

		return table;
	}

	/// <summary>
	/// Adding the first filler row pads the empty names row to one cell. All eight rows then hold
	/// one filler, so ToString yields a single line.
	/// </summary>
	public static CsvTable CreateEmpty()
	{
		List<string> list = new List<string>();
		List<List<string>> list2 = new List<List<string>>();
		for (int i = 0; i < 7; i++)
		{
			list2.Add(new List<string> { ResourceStrings.GetString(25953) });
		}

		CsvTable table = new CsvTable();
		table.AddRow(list);

		for (int j = 0; j < 7; j++)
		{
			table.AddRow(list2[j]);

		}

		return table;
	}

	private int GetRowCount()
	{
		return rows.Count;
	}

	private int GetMaxLength()
	{
		return maxLength;
	}

	private void PadRows()
	{
		foreach (List<string> list in rows)
		{
			int i = list.Count;
			while (i < maxLength)
			{
				list.Add(ResourceStrings.GetString(25953));

				i++;
			}
		}
	}

	/// <summary>
	/// Raises maxLength but does not pad the other rows. They are padded at the next AddRow, and
	/// ToString fills short rows on its own.
	/// </summary>
	private void ExtendRow(List<string> row, int index)
	{
		rows[index].AddRange(row);

		if (rows[index].Count > maxLength)
		{
			maxLength = rows[index].Count;
		}
	}

	/// <summary>
	/// Returns null past the end; the callers here pass only indexes below the row count.
	/// </summary>
	private List<string> GetRow(int index)
	{
		if (rows.Count <= index)
		{
			return null;
		}

		return rows[index];
	}
}
