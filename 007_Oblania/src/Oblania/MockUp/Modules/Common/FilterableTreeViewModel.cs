/*
 * View model for a filterable tree with a single hidden root item whose children are the top-level
 * nodes. It provides title, display and search properties for binding. Setting a non-null search
 * text re-filters every top-level node. The root's child and selection events are turned into
 * property-change notifications and this model's own SelectionChanged event. InitializeAsync
 * should be called after the tree is filled: it applies the current filter, refreshes the
 * autocomplete list and only then starts listening for child changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;

namespace Oblania.MockUp.Modules.Common
{
    public class FilterableTreeViewModel : ViewModelBase, IViewModel
    {
        /// <summary>
        /// Raised when the root reports a selection change, and also when a selected node is
        /// removed through RemoveNode.
        /// </summary>
        public event Action SelectionChanged;

        public virtual bool MinimalDisplay
        {
            get { return m_MinimalDisplay; }
            set
            {
                m_MinimalDisplay = value;
                RaisePropertyChanged(() => MinimalDisplay);
            }
        }
        bool m_MinimalDisplay;

        public bool ShowTitle { get { return m_ShowTitle; } set { m_ShowTitle = value; RaisePropertyChanged(() => ShowTitle); } }
        bool m_ShowTitle;


        /// <summary>
        /// Derived from TitleImage, so the TitleImage setter raises this notification too; null,
        /// empty or whitespace-only text counts as no image.
        /// </summary>
        public bool HasTitleImage { get { return !string.IsNullOrWhiteSpace(m_TitleImage); } }
        public string TitleImage { get { return m_TitleImage; } set { m_TitleImage = value; RaisePropertyChanged(() => TitleImage); RaisePropertyChanged(() => HasTitleImage); } }
        string m_TitleImage;

        public bool HasTitleText { get { return !string.IsNullOrWhiteSpace(m_TitleText); } }
        public string TitleText { get { return m_TitleText; } set { m_TitleText = value; RaisePropertyChanged(() => TitleText); RaisePropertyChanged(() => HasTitleText); } }
        string m_TitleText;

        /// <summary>
        /// No change notification is raised, so bindings only see the value present when they first
        /// read it.
        /// </summary>
        public bool UsesMultiSelect { get { return m_UsesMultiSelect; } set { m_UsesMultiSelect = value; } }
        bool m_UsesMultiSelect;

        public virtual bool UsesScrollBar { get { return m_UsesScrollBar; } set { m_UsesScrollBar = value; } }
        bool m_UsesScrollBar;




        /// <summary>
        /// A null value is stored and notified but skips filtering, so the last filter stays in
        /// effect.
        /// </summary>
        public string SearchText { get { return m_SearchText; } set { m_SearchText = value; RaisePropertyChanged(() => SearchText); if (value != null) { ApplySearchFilter(); } } }
        string m_SearchText;

        /// <summary>
        /// Builds a new list from the root's search terms on every read, so raising its change
        /// notification is enough to refresh bound autocomplete sources.
        /// </summary>
        public List<string> AutoCompleteSearchList { get { return m_RootNode.SearchTerms.ToList(); } }

        public FilterableTreeItem RootNode
        {
            get
            {
                return m_RootNode;
            }

            set
            {
                m_RootNode = value;
            }
        }

        FilterableTreeItem m_RootNode = new FilterableTreeItem(null, false);
        List<string> m_SearchList = new List<string>();
        public FilterableTreeViewModel()
        {
            // Hooked in the constructor, unlike ChildrenChanged, so selection events flow before
            // InitializeAsync runs.
            m_RootNode.SelectionChanged += RaiseSelectionChanged;

            m_UsesMultiSelect = true;
            // Assigned to the field directly, so no notification or filtering happens during
            // construction.
            m_SearchText = "";
        }

        /// <summary>
        /// Contains no awaits, so it runs to completion synchronously.
        /// </summary>
        public async Task InitializeAsync()
        {
            this.ApplySearchFilter();
            this.RaiseAutoCompleteChanged();

            m_RootNode.ChildrenChanged += OnChildrenChanged;
        }

        public virtual void CollapseAll()
        {
            RootNode.ClearChildren();
        }

        public virtual void RemoveNode(FilterableTreeItem i)
        {
            // IsSelected is read before removal, and SelectionChanged is raised only if the
            // removed node was selected.
            bool savedValue = i.IsSelected;
            RootNode.RemoveChild(i);
            if (savedValue)
            {
                RaiseSelectionChanged();
            }
        }

        public virtual void AddNode(FilterableTreeItem i)
        {
            RootNode.AddChild(i);
        }

        public void SortChildren(Func<FilterableTreeItem, IComparable> f)
        {
            // ToList captures the order before CollapseAll clears the children; without it the
            // lazy query would enumerate an emptied collection. Keys 1, 3, 2 come back as 3, 2, 1.
            List<FilterableTreeItem> tmpList = RootNode.Children.OrderByDescending(f).ToList();
            CollapseAll();
            foreach (FilterableTreeItem child in tmpList)
            {
                AddNode(child);
            }
        }

        public int Count()
        {
            return RootNode.SubItemsCount;
        }

        public virtual IEnumerable<FilterableTreeItem> GetSelectedItems()
        {
            // The set merges nodes reached both directly and through GetSelectedDescendants, so
            // each selected item appears once.
            HashSet<FilterableTreeItem> retVal = new HashSet<FilterableTreeItem>();
            foreach (FilterableTreeItem device in m_RootNode.Children)
            {
                if (device.IsSelected)
                {
                    retVal.Add(device);
                }

                retVal.UnionWith(device.GetSelectedDescendants());
            }

            return retVal as ICollection<FilterableTreeItem>;
        }

        public virtual void ClearSelections()
        {
            // Covers every level below the root, not only the top-level children that
            // GetSelectedItems walks directly.
            foreach (FilterableTreeItem i in m_RootNode.AllDescendants)
            {
                if (i.IsSelected)
                {
                    i.IsSelected = false;
                }
            }
        }

        public void RaiseAutoCompleteChanged()
        {
            RaisePropertyChanged(() => AutoCompleteSearchList);
        }

        void OnChildrenChanged()
        {
            RaisePropertyChanged(() => AutoCompleteSearchList);
        }

        void ApplySearchFilter()
        {
            foreach (FilterableTreeItem dn in m_RootNode.Children)
            {
                dn.ApplyFilter(m_SearchText);
            }
        }

        void RaiseSelectionChanged()
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            Action tmpAction = SelectionChanged;
            if (tmpAction != null)
            {
                tmpAction();
            }
        }
    }
}
