/*
 * Gets a tree item for a group from lampViewModelFactory, with the list view model's root node as
 * its parent and deviceControl passed in. The item is then added to that list. The factory is
 * called with two fixed flags, false and true.
 */
using GalaSoft.MvvmLight;
using System;
using Oblania.Data.Entities;
using System.Collections.Concurrent;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using System.Threading.Tasks;
using Oblania.MockUp.Modules.Common;
using Oblania.Utils;
using Oblania.Types;
using NodaTime;
using GalaSoft.MvvmLight.Threading;
using CommonServiceLocator;

namespace Oblania.MockUp.Modules.LampControl
{
    public partial class ControlLampsViewModel : EmptyViewModel, IColorDirectorViewModel
    {
        public async Task GetLampGroupsAsync(Group group)
        {
            var rootNode = listViewModel.RootNode;
            var lampGroupList = await lampViewModelFactory.CreateGroupTreeItemAsync(group, deviceControl, rootNode, false, true);

            listViewModel.AddNode(lampGroupList);
        }
    }
}
