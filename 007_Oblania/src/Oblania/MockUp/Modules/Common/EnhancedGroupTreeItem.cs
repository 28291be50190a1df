/*
 * Models a group in a tree with a cascading check box and a pair of trim bounds, MinTrim and
 * MaxTrim, which start at the range 0 to 1. Checking a node pushes the new state down through
 * SetCheckedRecursive and up through each ancestor's UpdateIsChecked, then refreshes the trim
 * visibility of the parent's children. Trim controls show only on a checked node whose parent item
 * is not checked and whose group location has trim in requests, and losing visibility resets the
 * bound. GetCheckedGroups reports the topmost checked groups, and ReloadChildrenAsync rebuilds
 * children from the group's sub-groups through IDialogService2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.UI;
using GalaSoft.MvvmLight.Messaging;

namespace Oblania.MockUp.Modules.Common
{
    public class EnhancedGroupTreeItem : GroupTreeItem
    {
        private bool _enableCheckBox;
        private double _minTrim;
        /// <summary>
        /// Last computed MinTrimIsVisible result, kept to detect the change from visible to hidden.
        /// </summary>
        private bool _inheritedMinIsVisible;
        /// <summary>
        /// Value given through the MinTrimIsVisible setter; it is only one of the conditions the
        /// getter combines.
        /// </summary>
        private bool _showMinTrim;
        private double _maxTrim;
        private bool _inheritedMaxIsVisible;
        private bool _showMaxTrim;
        private bool _isChecked;
        private readonly IDialogService2 _query;
        /// <summary>
        /// Expression-bodied, so it reads Group again on every access rather than holding a copy.
        /// </summary>
        private Group _cachedGroup => Group;

        /// <summary>
        /// Decides in UpdateIsChecked whether checking every child also checks this item.
        /// </summary>
        public bool RequireAllChildren { get; set; }
        /// <summary>
        /// IsChecked is a cascading checkbox (ie "Select All" or "Deselect All")
        /// </summary>
        public bool IsChecked
        {
            // Every read raises a change notification for OwnSearchTerms, whose tag set includes
            // "checked" while the item is checked.
            get { RaisePropertyChanged(() => OwnSearchTerms); return _isChecked; }
            set
            {
                // Only a real change cascades; the status and property notifications at the end
                // run on every set.
                if (value != _isChecked)
                {
                    _isChecked = value;
                    // Checking resets the trims to the full range 0 to 1 without going through the
                    // setters.
                    if (_isChecked)
                    {
                        _minTrim = 0;
                        _maxTrim = 1;
                        RaisePropertyChangedOfMinMaxTrim();
                    }
                    // SetCheckedRecursive writes the field directly, so children do not call back
                    // up into this item.
                    foreach (FilterableTreeItem child in Children)
                    {
                        var ckbxItem = child as EnhancedGroupTreeItem;
                        ckbxItem.SetCheckedRecursive(value);
                    }
                    var parentCheckboxItem = Parent as EnhancedGroupTreeItem;

                    // The parent recomputes its own state and walks up to the root, then
                    // re-notifies its children, because a sibling's trim visibility depends on the
                    // parent's IsChecked.
                    if (parentCheckboxItem != null)
                    {
                        parentCheckboxItem.UpdateIsChecked();
                        parentCheckboxItem.UpdateInheritedIsChecked();
                    }
                }
                RaiseStatusChanged();
                UpdateToggleSpecialIsEnabled();
            }
        }

        public override IEnumerable<string> OwnSearchTerms
        {
            get
            {
                var tags = new HashSet<string>();
                tags.Add(_cachedGroup.Name);
                if (_isChecked)
                {
                    tags.Add("checked");
                }
                return tags;
            }
        }

        public bool EnableCheckBox
        {
            get { return _enableCheckBox; }
            set
            {
                _enableCheckBox = value;
                RaisePropertyChanged(() => EnableCheckBox);
            }
        }

        public double MinTrim
        {
            get
            {
                return _minTrim;
            }
            set
            {
                _minTrim = value;
                // Raising the minimum past the maximum drags the maximum along: with MaxTrim 0.5,
                // setting MinTrim to 0.7 makes both 0.7.
                if (_minTrim > _maxTrim)
                {
                    _maxTrim = _minTrim;
                }
                RaisePropertyChangedOfMinMaxTrim();
            }
        }

        public override bool MinTrimIsVisible
        {
            get
            {
                // False at the root or when the parent is another kind of tree item.
                bool IsCheckedParent = (Parent != null && Parent is EnhancedGroupTreeItem) ? (Parent as EnhancedGroupTreeItem).IsChecked : false;
                bool r = (_showMinTrim && this.IsChecked && !IsCheckedParent && LocationRules.HasTrimInRequests(Group.Location));
                // Resets only on the change from visible to hidden: a node showing MinTrim 0.3
                // whose parent becomes checked reads false here and MinTrim returns to 0.
                if (r != _inheritedMinIsVisible && r == false)
                {
                    this.MinTrim = 0;
                }
                _inheritedMinIsVisible = r;
                return r;
            }
            set
            {
                _showMinTrim = value;
                RaisePropertyChanged(() => MinTrimIsVisible);
            }
        }

        public double MaxTrim
        {
            get
            {
                return _maxTrim;
            }
            set
            {
                _maxTrim = value;
                // Lowering the maximum below the minimum drags the minimum down: with MinTrim 0.4,
                // setting MaxTrim to 0.2 makes both 0.2.
                if (_maxTrim < _minTrim)
                {
                    _minTrim = _maxTrim;
                }

                RaisePropertyChangedOfMinMaxTrim();
            }
        }

        public override bool MaxTrimIsVisible
        {
 	        get
            {
                bool IsCheckedParent = (Parent != null && Parent is EnhancedGroupTreeItem) ? (Parent as EnhancedGroupTreeItem).IsChecked : false;
                // Same conditions as MinTrimIsVisible, using the maximum's own show flag.
                bool r = (_showMaxTrim && this.IsChecked && !IsCheckedParent && LocationRules.HasTrimInRequests(Group.Location));
                // On becoming hidden, the maximum returns to 1, restoring the full range end.
                if (r != _inheritedMaxIsVisible && r == false)
                {
                    this.MaxTrim = 1;
                }
                _inheritedMaxIsVisible = r;
                return r; 
            }
            set
            {
                _showMaxTrim = value;
                RaisePropertyChanged(() => MaxTrimIsVisible);
            }
        }

        /// <summary>
        /// Sets the field directly, so no parent update and no trim reset happen; only the three
        /// change notifications are raised, for this node and each descendant that is an
        /// EnhancedGroupTreeItem.
        /// </summary>
        public void SetCheckedRecursive(bool value)
        {
            _isChecked = value;
            foreach (FilterableTreeItem child in Children)
            {
                var ckbxItem = child as EnhancedGroupTreeItem;
                if(ckbxItem != null) ckbxItem.SetCheckedRecursive(_isChecked);

            }
            UpdateToggleSpecialIsEnabled();
        }

        private void UpdateIsChecked()
        {

            // True when every child is checked, and also when there are no children, since Any on
            // an empty sequence is false.
            bool otherItemsChecked = !Children.Any(child => !((child as EnhancedGroupTreeItem).IsChecked));
            if (RequireAllChildren)
            {
                // Children alone decide: all checked makes this checked, one unchecked clears it.
                _isChecked = otherItemsChecked;
            }
            else
            {
                // Children can only clear this item: checked with all children checked stays
                // checked, unchecked stays unchecked.
                _isChecked = (_isChecked ? otherItemsChecked : false);
            }
 
            // Repeats the same rule on each ancestor up to the root.
            EnhancedGroupTreeItem parent = Parent as EnhancedGroupTreeItem;
            if (parent != null)
            {
                parent.UpdateIsChecked();
            }

            UpdateToggleSpecialIsEnabled();
        }

        private void UpdateInheritedIsChecked()
        {
            foreach (EnhancedGroupTreeItem item in Children.Cast<EnhancedGroupTreeItem>())
            {

                item.UpdateToggleSpecialIsEnabled();
            }
        }
        /// <summary>
        /// These notifications make bindings re-read the visibility getters, which may reset the
        /// trim bounds.
        /// </summary>
        private void UpdateToggleSpecialIsEnabled()
        {
            RaisePropertyChanged(() => IsChecked);
            RaisePropertyChanged(() => MinTrimIsVisible);
            RaisePropertyChanged(() => MaxTrimIsVisible);
        }
        private void RaisePropertyChangedOfMinMaxTrim()
        {
            RaisePropertyChanged(() => MinTrim);
            RaisePropertyChanged(() => MaxTrim);
        }

        /// <summary>
        /// A checked node stands for its whole subtree, so its descendants are not added; e.g. root
        /// unchecked with children B checked and E unchecked, and F checked under E, gives {B, F}.
        /// </summary>
        public IEnumerable<EnhancedGroupTreeItem> GetCheckedItems()
        {
            HashSet<EnhancedGroupTreeItem> onItems = new HashSet<EnhancedGroupTreeItem>();
            if (IsChecked)
            {
                onItems.Add(this);
            }
            else
            {
                foreach (var child in Children)
                {
                    var item = child as EnhancedGroupTreeItem;
                    if (item != null)
                    {
                        onItems.UnionWith(item.GetCheckedItems());
                    }
                }
            }

            return onItems;
        }



        public IEnumerable<Group> GetCheckedGroups()
        {
            // Projects lazily, so the checked set is collected again on each enumeration.
            return GetCheckedItems().Select(item => item.Group);
        }
        public EnhancedGroupTreeItem(GalaSoft.MvvmLight.Messaging.IMessenger messaging, IDialogService2 query, Group modifyingGroup, FilterableTreeItem parent, AppContext context = null, bool showMinMaxTrim = true, bool enableCheckbox = true)
            :base(messaging, query, modifyingGroup, context, parent, true, true)
        {
            _query = query;
            // The trim range starts at 0 to 1; _minTrim keeps its default of 0.
            _maxTrim = 1;
            IsEditable = false;
            ShowCheckBox = true;
            EnableCheckBox = enableCheckbox;

        }

        public override async Task ReloadChildrenAsync()
        {
            // Old children are cleared first, then one child per sub-group is created and awaited
            // in OrgSubGroups order, each with this item as parent and this item's EnableCheckBox
            // as isSelectable.
            ClearChildren();
            foreach (var outer in _cachedGroup.OrgSubGroups)
            {
                EnhancedGroupTreeItem item = await _query.CreateEnhancedGroupTreeItemAsync(outer, this, true, this.EnableCheckBox);
                AddChild(item);
            }
        }
    }
}

public partial interface IDialogService2
{
    /// <summary>
    /// Factory used by ReloadChildrenAsync to build each child item for a sub-group.
    /// </summary>
    System.Threading.Tasks.Task<Oblania.MockUp.Modules.Common.EnhancedGroupTreeItem> CreateEnhancedGroupTreeItemAsync(Oblania.Data.Entities.Group group, Oblania.MockUp.Modules.Common.FilterableTreeItem parent, bool showChildren = true, bool isSelectable = true);
}
