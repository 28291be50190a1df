/*
 * Creates InstallationTreeItem instances behind the IDataService interface, so callers get a tree
 * item for a location's metadata with its selection and sync callbacks already wired.
 */
using System;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;

public class InstallationTreeItemFactory : IDataService
{
    public InstallationTreeItem CreateInstallationTreeItem(LocationMetaData locationMetaData, Action<InstallationTreeItem> locationSelected,
                                                         ApplicationService applicationService, Action<InstallationTreeItem> syncRequested,
                                                         IMessenger messenger)
    {
        // The second constructor argument is null. The callbacks are set by the initializer, which
        // runs after the constructor, so they are not yet set while the constructor runs.
        var item = new InstallationTreeItem(locationMetaData, null, applicationService, messenger)
        {
            LocationSelected = locationSelected,
            SyncRequested = syncRequested
        };
        return item;
    }
}

/// <summary>
/// Builds the installation list's tree items (registered by the Bootstrapper as
/// InstallationTreeItemFactory).
/// </summary>
public interface IDataService
{
    InstallationTreeItem CreateInstallationTreeItem(LocationMetaData locationMetaData, Action<InstallationTreeItem> locationSelected,
                                                    ApplicationService applicationService, Action<InstallationTreeItem> syncRequested,
                                                    IMessenger messenger);
}
