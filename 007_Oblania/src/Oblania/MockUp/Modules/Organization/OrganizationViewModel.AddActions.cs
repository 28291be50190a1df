/*
 * Adds a virtual keypad to the virtual device list when the location supports it, and fills the
 * new-group suggestion list when exactly one group is selected. Suggestions are the template's
 * groups that extend the selected group, followed by a custom group entry. Any other selection
 * disables adding and shows a hover message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;

namespace Oblania.MockUp.Modules.Organization
{
    public partial class OrganizationViewModel : PublishLocationViewModel, IViewModel
    {
        public async Task OnAddVirtualDevice()
        {
            // The flag is cleared before the capability check, so it stays false even when no
            // keypad is added.
            CanAddVirtualDevice = false; ;

            if (_location.IsMultipanCapable)
            {
                Keypad virtualDeviceKeypad = new Keypad();
                virtualDeviceKeypad.IsVirtual = true;
                virtualDeviceKeypad.Name = "Virtual Keypad";

                KeypadTreeItem newDevice = await _dialogService.BuildKeypadItemAsync(virtualDeviceKeypad, _appContext, VirtualDeviceListVM.RootNode, false, 30);
                newDevice.IsEditable = false;

                VirtualDeviceListVM.AddNode(newDevice);
                RaisePropertyChanged(() => VirtualDeviceListVM);
            }            
        }

		public async void AddNewGroup(IEnumerable<FilterableTreeItem> selectedItems)
		{
			if (selectedItems != null && selectedItems.Count() == 1 && selectedItems.First() is GroupTreeItem)
			{
				GroupTreeItem currentItem = selectedItems.First() as GroupTreeItem;

				NewGroupSuggestionsListVM.CollapseAll();
				AddGroupButtonName = "Add Group to " + currentItem.Group.Name;
				if (_location.Template != null)
				{
					Location currTemplate = _location.Template as Location;
					// Keeps groups whose ancestor descriptors share any descriptor with the
					// selected group and that add at least one descriptor of their own. For
					// selected descriptors {a}, a group with ancestors {a} and descriptors {a,b}
					// qualifies, but one with only {a} does not. Because OrderBy is stable, the
					// result sorts by descriptor count, with ties in name order.
					var existingSubgroups = currTemplate.Groups.Where(group => group.AncestorDescriptors.Any(descriptor => currentItem.Group.Descriptors.Contains(descriptor))).Where(group => group.Descriptors.Except(currentItem.Group.Descriptors).Any()).OrderBy(group => group.Name).OrderBy(group => group.Descriptors.Count());
					foreach (Group currGroup in existingSubgroups)
					{
						GroupTreeItem newGroupItem = await _dialogService.CreateGroupTreeItemAsync(currGroup, _appContext, NewGroupSuggestionsListVM.RootNode, false, false);
						newGroupItem.IsEditable = false;
						NewGroupSuggestionsListVM.AddNode(newGroupItem);
					}
				}
				GroupTreeItem newItem = await _dialogService.CreateGroupTreeItemAsync(new Group("Custom Group", new string[] { "custom" }), _appContext, NewGroupSuggestionsListVM.RootNode, false, false);
				newItem.IsEditable = false;
				NewGroupSuggestionsListVM.AddNode(newItem);

				// Recomputes whether adding is allowed from the suggestion list's current
				// selection and the left-hand selection.
				UpdateAddGroupState(NewGroupSuggestionsListVM.GetSelectedItems(), selectedItems);
			}
			else
			{
				AddGroupButtonName = "Add Group to ";
				CanAddNewGroup = false;

				CannotAddNewGroupHoverMessage = "Please select one group on the left where you want to add the new group.";
				NewGroupSuggestionsListVM.CollapseAll();
			}
		}
	}
}
