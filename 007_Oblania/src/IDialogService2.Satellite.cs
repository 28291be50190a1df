using System.Threading.Tasks;
using Oblania.MockUp.Common;

/// <summary>The satellite screens' names for the factory's dialogs.</summary>
public static class SatelliteDialogNames
{
    /// <summary>
    /// The telnet setup's yes/no question: the factory's operation dialog, the caller's first text ("Proceed") on its
    /// first button, which answers Acknowledged, as the program's other callers of that dialog put their action.
    /// </summary>
    public static Task<OperationErrorViewModel> PromptToUserWithYesNoDialogue(this IDialogService2 factory, string title, string line1, string line2, string yes, string no)
        => factory.CreateOperationErrorAsync(title, line1, line2, yes, no);
}
