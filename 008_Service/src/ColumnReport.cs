/*
 * Turns a list of chunks, each read as a Device, into report tables: Primary holds one title cell,
 * Secondary one row per header, and Members one four-row table per chunk whose rows follow the
 * header order.
 */
using System.Collections.Generic;

internal class ColumnReport : IGroupHolder
{
	private List<string> headers = new List<string>{ResourceStrings.GetString(28297), ResourceStrings.GetString(28367), ResourceStrings.GetString(28353), ResourceStrings.GetString(28381)};

	private List<CsvTable> rows = new List<CsvTable>();

	public CsvTable Primary
	{
		get
		{
			CsvTable table = new CsvTable();
			table.AddRow(new List<string> {ResourceStrings.GetString(28374)});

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

	public ColumnReport(IList<ChunkDescriptor> chunks)
	{
		foreach (ChunkDescriptor chunk in chunks)
		{
			CsvTable table = new CsvTable();
			table.AddRow(new List<string> {((Device)chunk).Name});

			table.AddRow(new List<string> {((Device)chunk).Identifier});

			// The connection's area name is read only when settings are enabled and the device is
			// attached. Otherwise the cell is the empty literal, not the resource filler that
			// other cells use.
			string text = (!((Device)chunk).Settings.IsEnabled || ((Device)chunk).IsDetached) ? "" : ((Device)chunk).Connection.Location.Area.Name;
			table.AddRow(new List<string> {text});

			table.AddRow(new List<string> {System.Convert.ToString(chunk.Size)});

			rows.Add(table);
		}
	}
}
