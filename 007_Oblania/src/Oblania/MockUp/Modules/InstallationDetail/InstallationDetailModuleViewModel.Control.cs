using Oblania.MockUp.Modules.LampControl;

namespace Oblania.MockUp.Modules.InstallationDetail
{
    /// <summary>
    /// GoToLampControl: the control screen (ControlViewModel), made once through the factory over the installation's
    /// connection and the control screens' lighting state, its current tab activated, shown as the content. When
    /// another screen takes the content, the control screen lets its modules go (Unsubscribe); the detail screen's
    /// Cleanup cleans it up with the other screens it holds.
    /// </summary>
    public partial class InstallationDetailModuleViewModel
    {
        private ControlViewModel controlViewModel;

        async partial void ShowLampControl()
        {
            IsShowingSettings = false;
            if (controlViewModel == null)
            {
                controlViewModel = await navigationService.CreateControlViewModelAsync(location, hubConnection, sidebarService, this);
                PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(ContentViewModel) && ContentViewModel != controlViewModel && controlViewModel.IsActive)
                        controlViewModel.Unsubscribe();
                };
            }
            await controlViewModel.RefreshCurrentModeAsync();
            ContentViewModel = controlViewModel;
            IsReplacingRemote = false;
        }
    }
}
