using GalaSoft.MvvmLight;

/// <summary>
/// View model with no state, for views that need a data context.
/// </summary>
public class EmptyViewModel : ViewModelBase
{
	public EmptyViewModel()
	{
	}
}
