/// <summary>
/// Creates and loads the screens' view models (implemented by ViewModelFactory, registered as
/// IDialogService2 by the Bootstrapper). Partial: each group of screens declares the factory
/// methods its callers use beside them.
/// </summary>
public partial interface IDialogService2
{
}
