using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;

namespace Oblania.MockUp.ViewModel
{
    /// <summary>
    ///   Contains a static instance of each ViewModel in order to provide item sources to the XAML..
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// The provider is kept static so every locator instance hands ServiceLocator the same
        /// delegate.
        /// </summary>
        private static ServiceLocatorProvider _currentServiceLocator;

        static public void Cleanup()
        {
        }
        public ViewModelLocator()
        {
            // Only the first construction builds the provider; later XAML instances reuse it.
            if (_currentServiceLocator == null)
            {
                _currentServiceLocator = () => SimpleIoc.Default;
            }

            ServiceLocator.SetLocatorProvider(_currentServiceLocator);
            // Registration runs once per locator construction.
            SimpleIoc.Default.Register<MainViewModel>();
        }

        /// <summary>
        /// Retrieves the current instance of the MainViewModel.
        /// </summary>
        public MainViewModel MainViewModel
        {
            get
            {
                // Resolved through ServiceLocator.Current, so this returns whatever the last
                // SetLocatorProvider call points at.
                return ServiceLocator.Current.GetInstance<MainViewModel>();
            }
        }
    }
}
