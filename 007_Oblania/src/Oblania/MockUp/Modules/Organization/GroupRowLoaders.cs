/*
 * Two loaders follow the same pattern: a factory builds a tree item from a Group under an existing
 * tree's root node, and the item is added to that tree. The diagnostics loader also subscribes to
 * the new node's events. Both are async void, so callers cannot await them.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.Types;
using GalaSoft.MvvmLight.Threading;
using System.Linq.Expressions;

namespace Oblania.MockUp.Modules.Organization
{
    public partial class DiagnosticsViewModel : ViewModelBase, IViewModel
    {
        public async void LoadRootNode(Group group)
        {
            var rootNode = await treeItemFactory.CreateDiagnosticsTreeItemAsync(group, appContext, deviceListViewModel.RootNode);
            deviceListViewModel.AddNode(rootNode);

            // Handlers are attached only after the node is added, so events raised while it was
            // created are not seen.
            rootNode.PublishRequested += OnFindMeRequested;
            rootNode.AlertRaised += OnAlertRaised;
        }
    }
}

namespace Oblania.MockUp.Modules.KeypadControl
{
    public partial class ControlKeypadsViewModel : EmptyViewModel, KeypadButtonContext, IViewModel
    {
        private async void LoadKeypads(Group group)
        {
            var rootNode = deviceTree.RootNode;
            var keypadNode = await dialogService.CreateKeypadTreeItemAsync(group, appContext, rootNode, false, 30);

            deviceTree.AddNode(keypadNode);
        }
    }
}
