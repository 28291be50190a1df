/*
 * A view-model tree node that supports lazy loading of children, selection and rename editing, and
 * text filtering over its subtree. A node created with lazy loading holds one shared placeholder
 * child until it is first expanded, when the placeholder is swapped for generated children.
 * AddChild wires each child's SelectionChanged, ChildrenChanged and StatusChanged to the parent's
 * raisers, so those events bubble up to the root, and RemoveChild and ClearChildren unwire them.
 * ApplyFilter walks down from a node and uses the case-insensitive search terms of each node and
 * its loaded subtree to decide which nodes are shown and expanded.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

using GalaSoft.MvvmLight;

#endregion

namespace Oblania.MockUp.Modules.Common
{
	public class FilterableTreeItem : ViewModelBase, ITreeItem
	{
		#region Events

		public virtual event Action SelectionChanged;
		public virtual event Action ChildrenChanged;
		public virtual event Action StatusChanged;

		#endregion

		#region Fields

		private bool _isExpanded;

		private readonly ObservableCollection<FilterableTreeItem> _children;

		private bool _usesArrow = true;

		private bool _isSelected;

		private bool _isCopySelected;

		private bool _isMoveSelected;

		private bool _isEditable;

		private bool _isEditing;

		private string _editedName = null;

		private bool _isEnabled = true;
		private bool _isVisible = true;

		private readonly FilterableTreeItem _parent;

		/// <summary>
		/// Shared placeholder that lazy nodes hold so an expander can show before real children
		/// exist; HasOnlyPlaceholderChild and ChildSearchTerms recognise it by reference.
		/// </summary>
		private static readonly FilterableTreeItem DummyNode = new FilterableTreeItem();

		private string _remarks;

		private string _subHeader = "";

		private string _displayName = "";

		#endregion 


		/// <summary>
		/// The parent is fixed for the node's lifetime, and null means a root; the constructor does
		/// not add the node to the parent's Children, so the caller must still call AddChild.
		/// </summary>
		public FilterableTreeItem(FilterableTreeItem parent, bool lazyLoadChildren)
		{
			_parent = parent;
			_children = new ObservableCollection<FilterableTreeItem>();
			if (lazyLoadChildren)
			{
				_children.Add(DummyNode);
			}
		}

		/// <summary>
		/// Used only to build DummyNode.
		/// </summary>
		private FilterableTreeItem()
		{
		}


		/// <summary>
		/// Does nothing here and completes at once; derived items can override it.
		/// </summary>
		public async virtual Task RefreshAsync()
		{
		}


		#region Members

		public virtual string DisplayName
		{
			get => _displayName;
			set
			{
				if (value != _displayName)
				{
					_displayName = value;
					RaisePropertyChanged(() => DisplayName);
				}
			}
		}

		public virtual bool UsesArrow
		{
			get => _usesArrow;
		}

		public virtual string SubHeader
		{
			get => _subHeader;
			set
			{
				if (value != _subHeader)
				{
					_subHeader = value;
					RaisePropertyChanged(() => SubHeader);
				}
			}
		}

		public string Remarks
		{
			get => _remarks;
			set
			{
				if (value != _remarks)
				{
					_remarks = value;
					RaisePropertyChanged(() => Remarks);
				}
			}
		}

		public ObservableCollection<FilterableTreeItem> Children
		{
			get { return _children; }
		}

		/// <summary>
		/// True only while the placeholder is the sole child, which means a lazy node that has not
		/// been expanded yet.
		/// </summary>
		public bool HasOnlyPlaceholderChild
		{
			get { return Children.Count == 1 && Children[0] == DummyNode; }
		}

		/// <summary>
		/// Gets a value that indicates whether the child count of this node should be shown.
		/// </summary>
		public virtual bool ShowSubItemsCount
		{
			get { return Children != null && Children.Count() > 0; }
		}

		/// <summary>
		/// Gets the number of child nodes owned by this node.
		/// </summary>
		public virtual Int32 SubItemsCount
		{
			// The placeholder is counted too, so an unexpanded lazy node reports 1 and
			// ShowSubItemsCount is true for it.
			get
			{
				if (Children == null)
				{ return 0; }
				else
				{ return Children.Count(); }
			}
		}

		/// <summary>
		/// Gets/sets whether this node is in the expanded state.
		/// </summary>
		public bool IsExpanded
		{
			get { return _isExpanded; }
			// There is no equality check, so every assignment raises the change and walks the
			// children again.
			set
			{
				_isExpanded = value;
				RaisePropertyChanged(() => IsExpanded);

				// On the first expansion of a lazy node, the placeholder is replaced by generated
				// children added through AddChild, and the count is refreshed.
				if (_isExpanded && HasOnlyPlaceholderChild)
				{
					Children.Remove(DummyNode);

					AddExampleChildren();

					RaisePropertyChanged(() => SubItemsCount);
				}

				// Expanding reveals every direct child and undoes hiding left by an earlier
				// filter; collapsing recurses, so the whole subtree ends up collapsed.
				if (_isExpanded)
				{
					foreach (FilterableTreeItem node in Children)
					{
						node.IsVisible = true;
					}
				}
				else
				{
					foreach (FilterableTreeItem node in Children)
					{
						node.IsExpanded = false;
					}
				}
			}
		}

		/// <summary>
		/// Always reports false and ignores assignments unless a derived item overrides it.
		/// </summary>
		public virtual bool MinTrimIsVisible
		{
			set
			{
			}
			get
			{
				return false;
			}
		}

		public virtual bool MaxTrimIsVisible
		{
			set
			{
			}
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Creates 100 children that are each lazy themselves, so the tree can be opened one level
		/// at a time without end.
		/// </summary>
		protected virtual void AddExampleChildren()
		{
			for (int i = 0; i < 100; i++)
			{
				AddChild(new FilterableTreeItem(this, true) { DisplayName = "example subnode " + i });
			}
		}

		/// <summary>
		/// Gets/sets the selection state of this item.
		/// </summary>
		public virtual bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				if (value != _isSelected)
				{
					_isSelected = value;
					RaisePropertyChanged(() => IsSelected);

					// Deselecting an editable node ends any edit, and through IsEditing that
					// commits the edited name.
					if (_isEditable && !_isSelected)
						IsEditing = false;

					// Parents subscribed in AddChild forward this event, so a selection change
					// anywhere reaches the root.
					RaiseSelectionChanged();
				}
			}
		}

		/// <summary>
		/// Gets/sets the state of this TreeViewItem when it is a copied node.
		/// </summary>
		public virtual bool IsCopySelected
		{
			get { return _isCopySelected; }
			set
			{
				if (value != _isCopySelected)
				{
					_isCopySelected = value;
					RaisePropertyChanged(() => IsCopySelected);

					if (_isEditable && !_isCopySelected)
						IsEditing = false;

					RaiseSelectionChanged();
				}
			}
		}

		/// <summary>
		/// Gets/sets the state of this TreeViewItem when it is a moved node.
		/// </summary>
		public virtual bool IsMoveSelected
		{
			get { return _isMoveSelected; }
			set
			{
				if (value != _isMoveSelected)
				{
					_isMoveSelected = value;
					RaisePropertyChanged(() => IsMoveSelected);

					if (_isEditable && !_isMoveSelected)
						IsEditing = false;

					RaiseSelectionChanged();
				}
			}
		}

		/// <summary>
		/// Gets/sets the editable state of this node.
		/// </summary>
		public virtual bool IsEditable
		{
			get { return _isEditable; }
			set
			{
				if (value != _isEditable)
				{
					_isEditable = value;
					RaisePropertyChanged(() => IsEditable);
				}
			}
		}

		/// <summary>
		/// Gets/sets the edited state of this node.
		/// </summary>
		public virtual bool IsEditing
		{
			get { return _isEditing; }
			set
			{
				if (value != _isEditing)
				{
					// Leaving edit mode commits the edit: EditedName, which falls back to
					// DisplayName if nothing was typed, becomes DisplayName, and the buffer is
					// then set to that committed name.
					if (_isEditing && !value)
					{
						DisplayName = EditedName;
						EditedName = DisplayName;
					}

					_isEditing = value;
					RaisePropertyChanged(() => IsEditing);
				}

				// This runs even when the value is unchanged, so any assignment made while editing
				// keeps the node selected.
				if (_isEditing)
				{
					IsSelected = true;
				}
			}
		}

		/// <summary>
		/// Gets the edited name of this node, if not null, otherwise display name.
		/// </summary>
		public string EditedName
		{
			// Falls back to DisplayName while no edited name is set, so a node named "A" reports
			// "A" before any edit.
			get { return _editedName ?? DisplayName; }
			set
			{
				if (value != _editedName)
				{
					_editedName = value;
					RaisePropertyChanged(() => EditedName);
				}
			}
		}


		/// <summary>
		/// Gets/sets the enabled state of this node.
		/// </summary>		 
		public bool IsEnabled
		{
			get { return _isEnabled; }
			set
			{
				if (value != _isEnabled)
				{
					_isEnabled = value;
					RaisePropertyChanged(() => IsEnabled);
				}
			}
		}


		/// <summary>
		/// Gets/sets the visibility state of this node.
		/// </summary>
		public bool IsVisible
		{
			get { return _isVisible; }
			set
			{
				if (value != _isVisible)
				{
					_isVisible = value;
					RaisePropertyChanged(() => IsVisible);
				}
			}
		}

		/// <summary>
		/// Gets the parent node of this node. If null then it is a root node.
		/// </summary>
		public FilterableTreeItem Parent
		{
			get { return _parent; }
		}

		/// <summary>
		/// Gets all ancestor nodes of this node.
		/// </summary>
		public IEnumerable<FilterableTreeItem> AllAncestors
		{
			get
			{
				// Ancestors are collected nearest first and Union drops duplicates; for a node
				// whose parent P sits under root R, the result is [P, R].
				var pars = new List<FilterableTreeItem>();
				if (_parent != null)
				{
					pars.Add(_parent);

					var ppars = _parent.AllAncestors;

					if (ppars != null)
					{
						pars = pars.Union(ppars).ToList();
					}

				}
				return pars;
			}
		}

		public IEnumerable<FilterableTreeItem> AllDescendants
		{
			get
			{
				// The sequence is built lazily with Concat, so every enumeration walks the subtree
				// again; Distinct removes any node reached twice.
				var dscs = Children.AsEnumerable();

				if (dscs.Count() == 0)
				{ return dscs; }

				foreach (var nd in Children)
				{
					dscs = dscs.Concat(nd.AllDescendants);
				}


				return dscs.Distinct();
			}
		}


		public Int32 Depth
		{
			get
			{
				// A root has depth 1 and its child has depth 2.
				return AllAncestors.Count() + 1;
			}
		}

		public override string ToString()
		{
			return "{Node " + DisplayName + "}";
		}

		protected void RaiseSelectionChanged()
		{
			if (SelectionChanged != null)
			{
				SelectionChanged();
			}
		}

		protected void RaiseChildrenChanged()
		{
			if (ChildrenChanged != null)
			{
				ChildrenChanged();
			}
		}

		protected void RaiseStatusChanged()
		{
			if (StatusChanged != null)
			{
				StatusChanged();
			}
		}

		public virtual IEnumerable<string> OwnSearchTerms
		{
			get
			{
				// The HashSet collapses an equal display name and sub-header into one term; null
				// values stay in and are skipped when matching.
				return new HashSet<string>() { _displayName, _subHeader };
			}
		}


		public IEnumerable<string> ChildSearchTerms
		{
			get
			{
				// Placeholder children are skipped, so an unexpanded lazy node adds no terms;
				// recursion through SearchTerms covers the whole loaded subtree.
				var children = Children.Where(dsc => dsc != DummyNode).SelectMany(dsc => dsc.SearchTerms);

				return children;
			}
		}


		public IEnumerable<string> SearchTerms
		{
			get
			{
				return OwnSearchTerms.Union(ChildSearchTerms);
			}
		}


		protected bool HasOwnMatch(string filterText)
		{
			// Case-insensitive substring test done by upper-casing both sides, with null terms
			// ignored; an empty filterText matches any non-null term, including the default ""
			// display name.
			return OwnSearchTerms.Where(sc => sc != null && sc.ToUpper().Contains(filterText.ToUpper())).Any();
		}

		protected bool HasDescendantMatch(string filterText)
		{
			return ChildSearchTerms.Where(sch => sch != null && sch.ToUpper().Contains(filterText.ToUpper())).Any();
		}

		/// <summary>
		/// With filter "ab", a node "xab" is shown collapsed; a node "root" whose child is "abc" is
		/// expanded, and the recursion shows "abc" and hides a sibling "zz"; a node with no match
		/// anywhere below is hidden and collapsed.
		/// </summary>
		public void ApplyFilter(string filterText)
		{
			if (HasOwnMatch(filterText))
			{
				IsExpanded = false;
				IsVisible = true;
			}
			else if (HasDescendantMatch(filterText))
			{
				IsExpanded = true;
				IsVisible = true;

				foreach (FilterableTreeItem dsc in Children)
				{
					dsc.ApplyFilter(filterText);
				}
			}
			else
			{ 
				IsExpanded = false;
				IsVisible = false;
			}
		}

		public IEnumerable<FilterableTreeItem> GetSelectedDescendants()
		{
			var all = new HashSet<FilterableTreeItem>();

			foreach (var chl in Children)
			{
				if (chl.IsSelected)
				{
					all.Add(chl);
				}
				// Recursion continues below unselected children, so selected nodes deep in the
				// subtree are still found; this node itself is never included.
				all.UnionWith(chl.GetSelectedDescendants());
			}
			return all;
		}


		public IEnumerable<FilterableTreeItem> GetSelfAndDescendants()
		{
			var all = new HashSet<FilterableTreeItem>();

			all.Add(this);

			all.UnionWith(GetDescendants());

			return all;
		}

		/// <summary>
		/// Holds the whole subtree below this node but not the node itself; the HashSet drops
		/// duplicates.
		/// </summary>
		public IEnumerable<FilterableTreeItem> GetDescendants()
		{
			var all = new HashSet<FilterableTreeItem>();

			foreach (var chl in Children)
			{
				all.Add(chl);
				all.UnionWith(chl.GetDescendants());
			}
			return all;
		}






		public virtual void AddChild(FilterableTreeItem newNode)
		{
			// Subscribing the parent's raisers makes this child's events bubble up; RemoveChild
			// and ClearChildren undo the subscription.
			newNode.SelectionChanged += RaiseSelectionChanged;
			newNode.ChildrenChanged += RaiseChildrenChanged;
			newNode.StatusChanged += RaiseStatusChanged;
			Children.Add(newNode);

			bool expanded = IsExpanded;
			// ApplyFilter("") collapses this node whenever it has any non-null term, because every
			// string contains "", so the earlier expansion state is saved and restored; in effect
			// the node becomes visible and its children are collapsed.
			ApplyFilter("");
			IsExpanded = expanded;



			RaisePropertyChanged(() => ShowSubItemsCount);

			RaisePropertyChanged(() => SubItemsCount);

			RaiseChildrenChanged();
		}

		public virtual void RemoveChild(FilterableTreeItem node)
		{
			node.SelectionChanged -= RaiseSelectionChanged;
			node.ChildrenChanged -= RaiseChildrenChanged;
			node.StatusChanged -= RaiseStatusChanged;
			Children.Remove(node);
			RaisePropertyChanged(() => SubItemsCount);
			RaisePropertyChanged(() => ShowSubItemsCount);

			RaiseChildrenChanged();
		}

		public virtual void ClearChildren()
		{
			// Iterates over a copy because Children is changed inside the loop; only GroupTreeItem
			// children are cleared recursively, and other children keep their own children.
			foreach (var child in Children.ToList())
			{
				child.SelectionChanged -= RaiseSelectionChanged;
				child.ChildrenChanged -= RaiseChildrenChanged;
				child.StatusChanged -= RaiseStatusChanged;
				if (child is GroupTreeItem)
				{ child.ClearChildren(); }
				Children.Remove(child);

			}
			RaisePropertyChanged(() => SubItemsCount);
			RaisePropertyChanged(() => ShowSubItemsCount);

			RaiseChildrenChanged();
		}

		public virtual void ExpandAncestors()
		{
			// Expands every ancestor up to the root, so this node becomes reachable in an expanded
			// view.
			if (Parent != null)
			{
				Parent.IsExpanded = true;
				Parent.ExpandAncestors();
			}
		}


		#endregion
	}
}
