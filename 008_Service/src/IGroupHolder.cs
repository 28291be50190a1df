/*
 * Exposes a primary and a secondary CsvTable plus a list of member tables.
 */
using System.Collections.Generic;

internal interface IGroupHolder
{
    CsvTable Primary { get; }

    CsvTable Secondary { get; }

    List<CsvTable> Members { get; }
}
