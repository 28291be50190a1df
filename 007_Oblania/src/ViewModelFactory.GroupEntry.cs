using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.LampControl;

/// <summary>The group entry's maker (the installation home's group list).</summary>
public partial class ViewModelFactory
{
    public async Task<GroupEntryViewModel> CreateGroupEntryAsync(Group group, bool isSelected)
    {
        return await ExecuteAsync(new GroupEntryViewModel(group, isSelected));
    }
}
