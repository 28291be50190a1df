/*
 * Grouping node with a fixed name set in the constructor; it shows an arrow and its child count,
 * and searches match on that name.
 */
using System.Collections.Generic;

namespace Oblania.MockUp.Modules.Common
{
    public class TypeTreeItem : FilterableTreeItem
    {
        public override bool ShowSubItemsCount { get { return true; } }

        public override bool UsesArrow { get { return true; } }

        public TypeTreeItem(string name, FilterableTreeItem parent) : base(parent, false) { DisplayName = name; }

        public override IEnumerable<string> OwnSearchTerms { get { return new HashSet<string> { DisplayName }; } }
    }
}
