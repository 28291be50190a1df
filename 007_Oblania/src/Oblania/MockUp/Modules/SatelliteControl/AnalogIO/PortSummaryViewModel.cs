/*
 * Provides a header and a summary text for data binding. Each setter stores the new value and then
 * raises a change notification through MVVM Light.
 */
using GalaSoft.MvvmLight;
using System.Threading.Tasks;

namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
    public class PortSummaryViewModel : ViewModelBase, IViewModel
    {
        #region Properties

        string _primaryHeader;
        public string PrimaryHeader
        {
            get
            {
                return _primaryHeader;
            }
            set
            {
                _primaryHeader = value;
                // The lambda lets MVVM Light read the property name from the expression, so
                // renaming the property keeps the notification matched to it.
                RaisePropertyChanged(() => PrimaryHeader);
            }
        }

        string _summaryText;
        public string SummaryText
        {
            get
            {
                return _summaryText;
            }
            set
            {
                _summaryText = value;
                RaisePropertyChanged(() => SummaryText);
            }
        }
        #endregion
        public async Task RunAsync()
        {
        }
    }
}
