/*
 * Wraps a TimeTriggerEntry as an editable tree node whose displayed and searched name is the
 * entry's own Name, so renaming the node renames the entry.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;
using Oblania.Data.Services.Helpers;

namespace Oblania.MockUp.Modules.Common
{
    public class TimeTriggerEntryTreeItem : FilterableTreeItem
    {
        private TimeTriggerEntry entry;
        public TimeTriggerEntry TimeTriggerEntry { get { return entry; } }

        public override string DisplayName
        {
            get { return entry.Name; }
            set
            {
                // Null, empty or unchanged names are ignored. Otherwise the typed name goes
                // through CreateAllowedNameFromTemplate against the names of the location's other
                // entries, so the stored name can differ from what was typed.
                if (value != null && value != "" && value != (entry.Name))
                {
                    entry.Name = StringHelpers.CreateAllowedNameFromTemplate(value, entry.Location.TimeTriggerEntries.Where(tte => !(tte.Equals(entry))).Select(tte => tte.Name), true);
                    RaisePropertyChanged(() => DisplayName);
                }
            }
        }

        public override IEnumerable<string> OwnSearchTerms { get { return new HashSet<string> { entry.Name }; } }

        public TimeTriggerEntryTreeItem(TimeTriggerEntry timeTriggerEntry, FilterableTreeItem parent) : base(parent, false)
        {
            entry = timeTriggerEntry;
            IsEditable = true;
            SubHeader = "Show";
        }
    }
}
