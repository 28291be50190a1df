/*
 * Builds report tables from alarm entries: Primary is a one-cell title, Secondary lists five
 * headers, and Members holds one five-row table per alarm. Each table's name, source name,
 * description, severity and code rows follow the header order.
 */
using System.Collections.Generic;

internal class ParameterReport : IGroupHolder
{
	private List<string> headers = new List<string>(){ResourceStrings.GetString(28297), ResourceStrings.GetString(28292), ResourceStrings.GetString(28308), ResourceStrings.GetString(28394), ResourceStrings.GetString(28385)};

	private List<CsvTable> rows = new List<CsvTable>();

	public CsvTable Primary
	{
		get
		{
			CsvTable table = new CsvTable();
			table.AddRow(new List<string> {ResourceStrings.GetString(28407)});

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

	/// <summary>
	/// Returns the internal list itself, so changes made by callers change this report.
	/// </summary>
	public List<CsvTable> Members
	{
		get
		{
			return rows;
		}
	}

	public ParameterReport(IList<AlarmEntry> alarms)
	{
		foreach (AlarmEntry alarm in alarms)
		{
			CsvTable table = new CsvTable();
			// Each alarm is cast to ControlItem to read its name.
			table.AddRow(new List<string> {((ControlItem)alarm).Name});

			table.AddRow(new List<string> {alarm.Source.Name});

			table.AddRow(new List<string> {alarm.GetDescription()});

			table.AddRow(new List<string> {alarm.Severity.ToString()});

			table.AddRow(new List<string> {alarm.Code.ToString()});

			rows.Add(table);
		}
	}
}
