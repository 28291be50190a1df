using System.Threading.Tasks;
using Oblania.MockUp.Common;

/// <summary>The keypad screen's erase confirmation: the factory's main window operation error.</summary>
public partial interface IDialogService2
{
    Task<OperationErrorViewModelMainWindow> CreateOperationErrorWindowAsync(string title, string contextLine1, string contextLine2, string cancelContent = "CANCEL", string againContent = "TRY AGAIN");
}
