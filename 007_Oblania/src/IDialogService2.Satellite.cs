using System.Threading.Tasks;
using Oblania.MockUp.Common;

/// <summary>The satellite screens' dialogs, each made by the factory.</summary>
public static class SatelliteDialogNames
{
    /// <summary>
    /// The telnet setup's yes/no question: the factory's operation dialog, the caller's first text ("Proceed") on its
    /// first button, which answers Acknowledged.
    /// </summary>
    public static Task<OperationErrorViewModel> PromptToUserWithYesNoDialogue(this IDialogService2 factory, string title, string line1, string line2, string yes, string no)
        => factory.CreateOperationErrorAsync(title, line1, line2, yes, no);
}
