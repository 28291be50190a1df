/*
 * Empty MvvmLight view model that ViewModelLocator registers and serves.
 */
using GalaSoft.MvvmLight;

public class MainViewModel : ViewModelBase
{
    public MainViewModel()
    {
    }
}
