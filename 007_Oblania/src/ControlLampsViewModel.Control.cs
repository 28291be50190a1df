using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.Common;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.Modules.LightContentControl;

/// <summary>The colour director the lamp, keypad, satellite, scene and time trigger screens each make.</summary>
public partial interface IDialogService2
{
    /// <summary>
    /// A colour director over the shared lighting (controlContext) and the installation's connection, in the given
    /// mode; loaded (its content browser and the user's presets).
    /// </summary>
    Task<ColorDirectorViewModel> GetColorDirectorViewModelAsync(Location location, ControlContext controlContext, ColorDirectorViewModel.ColorDirectorModes mode, AppContext appContext, bool thirdPartyOutputsEnabled);
}

/// <summary>The control screens' makers, each a call of the factory's.</summary>
public static class ControlScreenFactoryNames
{
    public static Task<ColorDirectorViewModel> GetColorDirectorModelAsync(this IDialogService2 factory, Location location, ControlContext controlContext, ColorDirectorViewModel.ColorDirectorModes mode, AppContext appContext, bool thirdPartyOutputsEnabled)
        => factory.GetColorDirectorViewModelAsync(location, controlContext, mode, appContext, thirdPartyOutputsEnabled);

    public static Task<ColorDirectorViewModel> CreateColorDirector(this IDialogService2 factory, Location location, ControlContext controlContext, ColorDirectorViewModel.ColorDirectorModes mode, AppContext appContext, bool thirdPartyOutputsEnabled)
        => factory.GetColorDirectorViewModelAsync(location, controlContext, mode, appContext, thirdPartyOutputsEnabled);

    public static Task<ColorDirectorViewModel> QueueLampControlPopupAsync(this IDialogService2 factory, Location location, ControlContext controlContext, ColorDirectorViewModel.ColorDirectorModes mode, AppContext appContext, bool thirdPartyOutputsEnabled)
        => factory.GetColorDirectorViewModelAsync(location, controlContext, mode, appContext, thirdPartyOutputsEnabled);

    /// <summary>The lamp screen's staged and last published content views (the factory's CreateContentViewModel).</summary>
    public static Task<ContentViewModel> GetNewLightContentViewModel(this IDialogService2 factory) => factory.CreateContentViewModel();

    /// <summary>The lamp screen's group list (the factory's CreateFilterableTreeViewAsync).</summary>
    public static Task<FilterableTreeViewModel> GetFilterableTreeViewModelAsync(this IDialogService2 factory) => factory.CreateFilterableTreeViewAsync();
}
