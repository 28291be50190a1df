/*
 * Exposes a ReportTable's place in a tree: parent, root and child list.
 */
using System.Collections.Generic;

internal interface ITreeNodeLinks
{
    ReportTable Parent { get; }

    ReportTable Root { get; }

    List<ReportTable> Children { get; }
}
