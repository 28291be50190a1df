/*
 * Builds report tables from device items: Primary is a one-cell title, Secondary lists three
 * headers, and Members holds one table per item with name, identifier and location description
 * rows.
 */
using System.Collections.Generic;
using System.Linq;

internal class ReferenceReport : IGroupHolder
{

	private List<string> headers = new List<string>{ResourceStrings.GetString(28297), ResourceStrings.GetString(28367), ResourceStrings.GetString(28222)};

	private List<CsvTable> rows = new List<CsvTable>();

	public CsvTable Primary
	{
		get
		{
			CsvTable table = new CsvTable();
			table.AddRow(new List<string> {ResourceStrings.GetString(28214)});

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

	public ReferenceReport(IEnumerable<DeviceItem> items)
	{
		// Items are cast to Device and ordered by SortIndex ascending. OrderBy is stable, so ties
		// keep their input order.
		foreach (DeviceItem item in items.OrderBy(sortItem => ((Device)sortItem).SortIndex).ToList<DeviceItem>())
		{
			CsvTable table = new CsvTable();
			table.AddRow(new List<string> {((Device)item).Name});

			table.AddRow(new List<string> {((Device)item).Identifier});

			table.AddRow(new List<string> {((Device)item).Location.Description});

			rows.Add(table);
		}
	}
}
