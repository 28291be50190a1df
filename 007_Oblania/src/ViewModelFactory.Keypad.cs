using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.KeypadControl;
using Oblania.MockUp.Modules.LampControl;

/// <summary>
/// The keypad screen's makers (its options dialog, buttons, their scene builders and the linked keypad rows).
/// </summary>
public partial class ViewModelFactory : IDialogService2
{
    /// <summary>
    /// Builds a keypad node for the linked-keypad tree; like every factory method here, the view
    /// model is constructed synchronously and then handed to ExecuteAsync, so callers only receive
    /// it after the shared preparation step has completed.
    /// </summary>
    public async Task<LinkedKeypadTreeItem> CreateLinkedKeypadTreeItemAsync(Keypad keypad, Keypad parentKeypad)
    {
        return await ExecuteAsync<LinkedKeypadTreeItem>(new LinkedKeypadTreeItem(messenger, keypad, parentKeypad));
    }

    /// <summary>
    /// Group and masterGroup default to null, so the editor can be opened for a plain entity id.
    /// The caller passes at most the containers that apply to the entity being edited.
    /// </summary>
    public async Task<SceneEditorViewModel2> CreateColorDirectorAsync(IMessenger messenger, IDialogService2 parent, ControlContext selection, uint entityId, Location location, ColorDirectorViewModel colorDirector, Group group = null, MasterGroup masterGroup = null)
    {
        // The parent dialog service comes from the caller rather than this factory. Dialogs opened
        // by the editor are then routed through the caller's service.
        var sceneEditorViewModel = new SceneEditorViewModel2(messenger, parent, selection, entityId, location, colorDirector, group, masterGroup);
        await sceneEditorViewModel.Load();
        return sceneEditorViewModel;
    }

    public async Task<VirtualKeypadOptionsViewModel> CreateVirtualKeypadOptionsAsync(Keypad keypad, bool enableButtons = true)
    {
        return (await ExecuteAsync(new VirtualKeypadOptionsViewModel(keypad, enableButtons, messenger)));
    }

    public async Task<KeypadButtonViewModel> CreateKeypadButtonAsync(KeypadButton button, ControlContext colors, KeypadButtonContext context)
    {
        // The factory passes itself to the button view model, so the button can request further
        // view models or dialogs through this same instance.
        return await ExecuteAsync(new KeypadButtonViewModel(messenger, button, colors, this, context));
    }
}
