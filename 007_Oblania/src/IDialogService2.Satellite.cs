using System.Threading.Tasks;
using Oblania.MockUp.Common;

/// <summary>The satellite screens' names for the factory's dialogs.</summary>
public static class SatelliteDialogNames
{
    /// <summary>The telnet setup's two-button question: the factory's operation dialog, its first button the caller's first text.</summary>
    public static Task<OperationErrorViewModel> PromptToUserWithYesNoDialogue(this IDialogService2 factory, string title, string line1, string line2, string first, string second)
        => factory.CreateOperationErrorAsync(title, line1, line2, first, second);
}
