using Oblania.MockUp.Modules.LampControl;

namespace Oblania.MockUp.Modules.TimeTriggers
{
    /// <summary>The control screen the show import/export page was opened from.</summary>
    public partial class TimeTriggerImportExportViewModel
    {
        private readonly ControlViewModel _controlViewModel;
    }
}

/// <summary>The show export's error dialog (the factory's operation error: cancel, then try again).</summary>
public static class TimeTriggerImportExportFactoryNames
{
    public static System.Threading.Tasks.Task<Oblania.MockUp.Common.OperationErrorViewModel> CreateOverlayOperationErrorAsync(this IDialogService2 factory, string title, string line1, string line2, string cancelContent, string againContent)
        => factory.CreateOperationErrorAsync(title, line1, line2, cancelContent, againContent);
}
