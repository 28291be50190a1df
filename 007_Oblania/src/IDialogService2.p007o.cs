using System.Threading.Tasks;
using Oblania.MockUp.Modules.Common;

/// <summary>The factory methods the organization, diagnostics and hub provisioning screens call (p007o's part).</summary>
public partial interface IDialogService2
{
    Task<FilterableTreeViewModel> CreateFilterableTreeViewAsync();
}
