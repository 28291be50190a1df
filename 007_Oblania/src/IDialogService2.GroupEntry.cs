using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.LampControl;

/// <summary>The installation home's group list: one entry per group.</summary>
public partial interface IDialogService2
{
    Task<GroupEntryViewModel> CreateGroupEntryAsync(Group group, bool isSelected);
}
