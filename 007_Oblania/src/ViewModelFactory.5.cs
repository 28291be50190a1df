using System.Threading.Tasks;

using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.LogIn;
using Oblania.MockUp.Modules.InstallationRoot;
using Oblania.MockUp.Modules.LightContentControl;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.Modules.KeypadControl;

public partial class ViewModelFactory : IDialogService2
{
    /// <summary>
    /// Each factory method builds its view model synchronously and then passes it through
    /// ExecuteAsync, so every screen is handed back through the one shared asynchronous path rather
    /// than returned directly.
    /// </summary>
    public async Task<LogInModuleViewModel> CreateLogInModuleAsync()
    {
        return await ExecuteAsync(new LogInModuleViewModel(messenger, this));
    }

    /// <summary>
    /// Private, unlike the other factory methods, so the root view can only be created from within
    /// this class with a persistence service supplied here.
    /// </summary>
    private async Task<InstallationRootModuleViewModel> CreateInstallationRootModuleAsync(IPersistenceService persistenceService)
    {
        return await ExecuteAsync(new InstallationRootModuleViewModel(this, messenger, persistenceService));
    }

    public async Task<ContentDetailViewModel> CreateContentDetailAsync(LightContent lightContent, ControlContext colors, ColorDirectorViewModel.SelectionMode selection)
    {
        return await ExecuteAsync(new ContentDetailViewModel(lightContent, colors, selection, messenger, this));
    }

    public async Task<CategoryViewModel> CreateCategoryAsync(LightContentCategory category)
    {
        return await ExecuteAsync(new CategoryViewModel(category));
    }

    public async Task<GroupEntryViewModel> CreateGroupEntryAsync(Group group, bool isSelected)
    {
        return await ExecuteAsync(new GroupEntryViewModel(group, isSelected));
    }

    public async Task<KeypadButtonViewModel> CreateKeypadButtonAsync(KeypadButton button, ControlContext colors, KeypadButtonContext context)
    {
        // The factory passes itself to the button view model, so the button can request further
        // view models or dialogs through this same instance.
        return await ExecuteAsync(new KeypadButtonViewModel(messenger, button, colors, this, context));
    }

    public async Task<LinkedKeypadTreeItem> CreateLinkedKeypadTreeItemAsync(Keypad keypad, Keypad parentKeypad)
    {
        // The parent keypad is passed alongside the keypad so the tree item knows which keypad it
        // is linked under.
        return await ExecuteAsync(new LinkedKeypadTreeItem(keypad, parentKeypad));
    }

    public async Task<SatelliteViewModel> CreateSatelliteAsync(Satellite satellite)
    {
        return await ExecuteAsync(new SatelliteViewModel(satellite));
    }

    public async Task<KeypadViewModel> CreateKeypadAsync(Keypad keypad)
    {
        return await ExecuteAsync(new KeypadViewModel(keypad));
    }

    public async Task<TimeTriggerEntryViewModel> CreateTimeTriggerEntryAsync(TimeTriggerEntry timeTrigger)
    {
        return await ExecuteAsync(new TimeTriggerEntryViewModel(timeTrigger));
    }

    public async Task<DeviceEntryViewModel> CreateDeviceEntryAsync(Device device)
    {
        return await ExecuteAsync(new DeviceEntryViewModel(device));
    }
}
