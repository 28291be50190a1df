/*
 * Shows one lamp group as a node in a filterable tree. The node's children are sub-group nodes and
 * device nodes, all built through the IDialogService2 factory methods. ReloadChildrenAsync
 * rebuilds sub-groups first and devices second; each step removes only its own kind of child
 * before adding new ones. Renaming through DisplayName rewrites the group's name and descriptors
 * and then broadcasts a GroupChangedMessage. RefreshAsync subscribes every node to that message,
 * so each node showing the same group refreshes its label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Services.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data;
using LampKind = Oblania.Data.Entities.LampType;

namespace Oblania.MockUp.Modules.Common
{
    public class GroupTreeItem : FilterableTreeItem
    {
        private readonly IMessenger _messenger;
        private readonly IDialogService2 _modulesView;
        /// <summary>
        /// Passed unchanged to every factory call that builds a child node.
        /// </summary>
        private readonly AppContext _owner;
        private readonly Group RootGroup;
        /// <summary>
        /// Set from the constructor's limitedToGroup argument. When true, RefreshAsync loads
        /// children and SubItemsCount counts the loaded children instead of counting the group's
        /// data.
        /// </summary>
        private readonly bool usesRecursiveSubs;
        private readonly bool _showSubItemsCount;

        public static string HeaderName { get { return "Lamp Groups"; } }

        public Group Group { get { return RootGroup; } }

        private bool _showCheckBox;
        public virtual bool ShowCheckBox 
        { 
            get 
            { 
                return _showCheckBox; 
            }

            set
            {
                _showCheckBox = value;
                // IsSelected is raised as well, so bindings on it are read again whenever
                // ShowCheckBox changes.
                RaisePropertyChanged(() => ShowCheckBox);
                RaisePropertyChanged(() => IsSelected);
            }
        }

        public override bool UsesArrow
        {
            get { return true; }
        }

        public override string DisplayName
        {
			get 
			{
	            return RootGroup.Name;
            }

			set 
			{
                // The check is case-sensitive, so a rename that only changes letter case still
                // goes through.
                if (value != null && value != "" && value != RootGroup.Name)
                {
                    // Holds the old name in lower case so the descriptor check below can recognise
                    // a descriptor named after the group.
                    string save = RootGroup.Name.ToLower();
                    // The new name is made unique among the other groups in the same location. The
                    // group itself is excluded, so its old name does not block the new one.
                    RootGroup.Name = StringHelpers.CreateAllowedNameFromTemplate (value, RootGroup.Location.Groups.Where(g => g != RootGroup).Select (g => g.Name), true);
                    // The descriptors are rewritten only when the group has "custom" and nothing
                    // else besides the old lower-case name. For example, {"custom","kitchen"}
                    // renamed from "Kitchen" to "Pantry" loses both entries, unless scenes use
                    // them, and gains "Pantry".
                    if (RootGroup.Descriptors.Contains ("custom") && !RootGroup.Descriptors.Any(x => x != "custom" && x != save))
                    {
                        if (!RootGroup.Location.IsDescriptorUsedForScenes ("custom"))
                            RootGroup.RemoveDescriptor ("custom");

                        if (!RootGroup.Location.IsDescriptorUsedForScenes (save))
                            RootGroup.RemoveDescriptor (save);

                        RootGroup.AddDescriptor (RootGroup.Name);
                    }

                    // This node also receives its own message, through the handler registered in
                    // RefreshAsync.
                    _messenger.Send (new MessageDefinitions.GroupChangedMessage () { Tag = this, Group = RootGroup }); 
                }
			}
    	}

        public override bool ShowSubItemsCount
        {
            get { return _showSubItemsCount; }
        }

        public override int SubItemsCount
        {
            get 
            {
                // Once children have been loaded, the count is simply the number of loaded
                // children.
                if (usesRecursiveSubs)
                    return Children.Count();

                // Otherwise the count comes from the group's data and is 0 when the group has no
                // location. For example, 2 non-Emitter groupings, 3 lamps without a satellite and
                // 4 lamps on 2 satellites give 2 + 3 + 2 = 7.
                int count = 0;
                if (RootGroup.Location != null)
                {
                    count += RootGroup.Groupings.Where (x => x.MemberType != "Emitter").Count ();

                    count += RootGroup.Emitters.Where (x => x.Lamp != null && x.Lamp.Satellite == null).Count ();
                    // Lamps on the same satellite add one to the count together, not one each.
                    count += RootGroup.Emitters.Where (x => x.Lamp != null && x.Lamp.Satellite != null).Select (x => x.Lamp.Satellite).Distinct().Count ();
                }

                return count;
            }
        }

        public void RaiseSubItemsCountChanged()
        {
            RaisePropertyChanged(() => SubItemsCount);
        }

        /// <summary>
        /// Recurses through group children only, so device children never block deletion. The
        /// result is true only when this group and every nested group node report CanBeDeleted.
        /// </summary>
        public bool CanBeDeletedWithChildren()
        {
            if (Group.CanBeDeleted())
            {
                var subGroups = Children.Where(x => x is GroupTreeItem)
                                        .Select(x => x as GroupTreeItem);

                return subGroups.All(x => x.CanBeDeletedWithChildren());
            }

            return false;
        }

        public override IEnumerable<string> OwnSearchTerms
        {
            // The group name is the only term this node adds for search filtering.
            get { return new HashSet<String>() { RootGroup.Name }; }
        }

        #region Constructors

        public GroupTreeItem(
            IMessenger    messenger, 
            IDialogService2 modulesView, 
            Group         group, 
            AppContext    owner, 
            FilterableTreeItem parent, 
            bool          limitedToGroup = true, 
            bool          showCount = true) 
        : base(parent, false)
        {
            _modulesView = modulesView;
            _messenger = messenger;
            RootGroup = group;
            _owner = owner;
            SubHeader = "Group";
            IsEditable = true;
            usesRecursiveSubs = limitedToGroup;
            _showCheckBox = false;
            _showSubItemsCount = showCount;
        }

        public async override Task RefreshAsync()
        {
            // Only nodes built with limitedToGroup true load their children here.
            if (usesRecursiveSubs)
                await ReloadChildrenAsync();

            _messenger.Register<MessageDefinitions.GroupChangedMessage>(this, _ => 
            {
                    // Compares groups with Equals, so every node showing the same group updates
                    // its label, not only the node that was renamed.
                    if (_ != null && _.Group != null && _.Group.Equals (RootGroup))
                        RaisePropertyChanged(() => DisplayName);
            });   
        }

        #endregion

        #region Virtual Mixins

        public virtual async Task LoadDevicesAsync()
        {
            // Only DeviceTreeItem children are removed, so sub-group nodes stay in place.
            ClearDeviceChildren();

            foreach (var keypad in RootGroup.Keypads)
            {
                AddChild(await _modulesView.BuildKeypadItemAsync(keypad, _owner, this, true, 30));
            }

            // Collects the distinct satellites so each one gets a single node after the lamp loop.
            var satellites = new HashSet<Satellite>();
            // RGBW and RGBWW lamps and lamps without a satellite each get their own node (as
            // SubItemsCount counts them). Every other lamp is shown through its satellite, one node
            // per satellite however many of its lamps are in the group.
            foreach (var emitter in RootGroup.Emitters.Select(x => x.Lamp))
            {
                if (emitter.LampType == LampKind.RGBW || emitter.LampType == LampKind.RGBWW || emitter.Satellite == null)
                {
                    var groupingTreeItem = await _modulesView.CreateLampItemAsync
                        (emitter, _owner, this, 30);
                    AddChild(groupingTreeItem);
                }
                else
                {
                    if (!satellites.Contains(emitter.Satellite))
                        satellites.Add(emitter.Satellite);
                }
            }

            foreach (var satellite in satellites)
            {
                // The group is passed along, so the factory knows which group the satellite node
                // is built for.
                var treeItem = await _modulesView.CreateSatelliteItemAsync(satellite, _owner, this, RootGroup);
                AddChild(treeItem);
            }

            foreach (var analogOutput in RootGroup.AnalogOutputs)
            {
                var groupingTreeItem = await _modulesView.BuildAnalogIoItemAsync
                    (analogOutput, _owner, this, true, 30);
                AddChild(groupingTreeItem);
            }

            foreach (var dmxOutput in RootGroup.DMXOutputs)
            {
                var groupingTreeItem = await _modulesView.BuildDmxOutFixtureItemAsync
                    (dmxOutput, _owner, this, true, 30); 
                AddChild(groupingTreeItem);    
            }

            foreach (var dimmer in RootGroup.Dimmers)
            {
                var groupingTreeItem = await _modulesView.BuildDimmerItemAsync
                    (dimmer, _owner, this, true, 30);
                AddChild(groupingTreeItem);    
            }
        }

        public virtual async Task LoadSubGroupsAsync ()
        {
            // Records the Ids of expanded group nodes at any depth before the rebuild discards
            // them.
            var expanded = (from i in GetDescendants()
                where i.IsExpanded && i is GroupTreeItem
                select (i as GroupTreeItem).RootGroup.Id).ToList();

            ClearGroupChildren();

            var orgGroups = RootGroup.OrgSubGroups;

            foreach (var orgSubGroup in orgGroups)
            {
                var orgSubGroupTreeItem = await _modulesView.CreateGroupTreeItemAsync(
                    orgSubGroup, _owner, this, true, true);

                AddChild(orgSubGroupTreeItem);
            }

            // Restores expansion by matching group Id, because the rebuilt nodes are new objects.
            foreach (var orgTreeNode in GetDescendants().OfType<GroupTreeItem>())
            {
                if (expanded.Contains(orgTreeNode.Group.Id))
                    orgTreeNode.IsExpanded = true;
            }
        }

        public virtual void ClearDeviceChildren()
        {
            // ToList takes a snapshot, so Children can be modified inside the loop.
            foreach (var child in Children.Where(x => x is DeviceTreeItem).ToList())
            {
                // Detaching the handlers stops removed children from forwarding selection,
                // children and status events to this node.
                child.SelectionChanged -= RaiseSelectionChanged;
                child.ChildrenChanged -= RaiseChildrenChanged;
                child.StatusChanged -= RaiseStatusChanged;
                Children.Remove(child);
            }

            // The count and its visibility are raised again because both can depend on Children.
            RaisePropertyChanged(() => SubItemsCount);
            RaisePropertyChanged(() => ShowSubItemsCount);
            RaiseChildrenChanged();
        }

        public virtual void ClearGroupChildren()
        {
            foreach (var child in Children.Where(x => x is GroupTreeItem).ToList())
            {
                child.SelectionChanged -= RaiseSelectionChanged;
                child.ChildrenChanged -= RaiseChildrenChanged;
                child.StatusChanged -= RaiseStatusChanged;
                // Each removed group node is also emptied, so the whole subtree below it is
                // released.
                child.ClearChildren();
                Children.Remove(child);
            }

            RaisePropertyChanged(() => SubItemsCount);
            RaisePropertyChanged(() => ShowSubItemsCount);
            RaiseChildrenChanged();
        }

        public virtual async Task ReloadChildrenAsync()
        {
            // Sub-groups are loaded before devices. Each load clears only its own kind of child,
            // so neither step removes the other's nodes.
            await LoadSubGroupsAsync();
            await LoadDevicesAsync();
        }

        #endregion
    }
}

/// <summary>The factory methods a group's tree item builds its children with (ViewModelFactory).</summary>
public partial interface IDialogService2
{
    /// <summary>
    /// LoadSubGroupsAsync calls this with showChildren and isSelectable both true.
    /// </summary>
    Task<Oblania.MockUp.Modules.Common.GroupTreeItem> CreateGroupTreeItemAsync(Group group, AppContext appContext, Oblania.MockUp.Modules.Common.FilterableTreeItem parent, bool showChildren = true, bool isSelectable = true);

    /// <summary>
    /// LoadDevicesAsync uses this for RGBW and RGBWW lamps and for lamps without a satellite,
    /// passing 30 explicitly.
    /// </summary>
    Task<DeviceTreeItemWrapper> CreateLampItemAsync(Lamp lamp, AppContext appContext, Oblania.MockUp.Modules.Common.FilterableTreeItem parent, ushort value = 30);

    /// <summary>
    /// Called once per distinct satellite among the group's lamps.
    /// </summary>
    Task<G2LinearTreeItem> CreateSatelliteItemAsync(Satellite satellite, AppContext appContext, Oblania.MockUp.Modules.Common.FilterableTreeItem parent, Group group = null);

    /// <summary>
    /// The Build methods below are each called with aSwitchToSettings true and aTimeout 30,
    /// matching their defaults.
    /// </summary>
    Task<KeypadTreeItem> BuildKeypadItemAsync(Keypad adevice, AppContext aLocation, Oblania.MockUp.Modules.Common.FilterableTreeItem aParent, bool aSwitchToSettings = true, ushort aTimeout = 30);

    Task<AnalogOutputTreeItem> BuildAnalogIoItemAsync(AnalogIoConfiguration adevice, AppContext aLocation, Oblania.MockUp.Modules.Common.FilterableTreeItem aParent, bool aSwitchToSettings = true, ushort aTimeout = 30);

    Task<DmxOutFixtureTreeItem> BuildDmxOutFixtureItemAsync(DmxOutFixture adevice, AppContext aLocation, Oblania.MockUp.Modules.Common.FilterableTreeItem aParent, bool aSwitchToSettings = true, ushort aTimeout = 30);

    Task<DimmerTreeItem> BuildDimmerItemAsync(Dimmer adevice, AppContext aLocation, Oblania.MockUp.Modules.Common.FilterableTreeItem aParent, bool aSwitchToSettings = true, ushort aTimeout = 30);
}
