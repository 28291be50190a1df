/*
 * Opens an installation detail by building a LightingViewModel for the location, awaiting its
 * initialization, and wrapping it in an ItemHolder. OpenAsync reuses LoadDetailAsync and returns
 * the holder's Item as the ControlContext.
 */
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.InstallationDetail;

public partial class InstallationDetailProvider : ConnectionOpenerBase
{
    public async Task<ItemHolder> LoadDetailAsync(Location location, InstallationDetailModuleViewModel viewModel, AppContext options)
    {
        var lighting = new LightingViewModel(location, options, repository, viewModel, messenger, persistenceService);
        // Awaited before the holder is built, so the returned item has already finished
        // InitializeAsync.
        await lighting.InitializeAsync();

        var holder = new ItemHolder();
        holder.Item = lighting;
        return holder;
    }

    public override async Task<ControlContext> OpenAsync(Location location, InstallationDetailModuleViewModel viewModel, AppContext options)
    {
        var holder = await LoadDetailAsync(location, viewModel, options);
        return holder.Item;
    }
}
