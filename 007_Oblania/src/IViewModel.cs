using System.Reflection;
using System.Threading.Tasks;

/// <summary>
/// A screen's view model that ViewModelFactory builds and loads before handing it out.
/// </summary>
public interface IViewModel
{
}

public static class ViewModelLoading
{
    /// <summary>
    /// Loading a view model runs its own InitializeAsync(), where it has one.
    /// </summary>
    public static Task Load(this IViewModel viewModel)
    {
        MethodInfo initialize = viewModel.GetType().GetMethod("InitializeAsync", BindingFlags.Public | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
        if (initialize != null && typeof(Task).IsAssignableFrom(initialize.ReturnType))
        {
            return (Task)initialize.Invoke(viewModel, null);
        }
        return Task.FromResult(0);
    }
}
