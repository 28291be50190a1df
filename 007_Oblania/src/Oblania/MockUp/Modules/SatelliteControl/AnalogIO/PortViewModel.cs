/*
 * Holds the bindable state of one analog I/O port: name, index, enabled flag, voltage
 * configuration, location, selection and image path. Every setter stores the value and raises
 * PropertyChanged through MVVM Light without comparing it to the old value, so assigning an equal
 * value still notifies listeners. Selection drives the image: assigning IsSelected switches
 * PortImageSource between the plugged and unplugged resource URIs.
 */
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;
using AnalogVoltage = Oblania.Data.Entities.eAioHardwareConfiguration;

namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
    public class PortViewModel : ViewModelBase
    {

        #region Properties


        string _portName;
        public string PortName
        {
            get
            {
                return _portName;
            }
            set
            {
                _portName = value;
                RaisePropertyChanged(() => PortName);
            }
        }
        int _portIndex;
        public int PortIndex
        {
            get
            {
                return _portIndex;
            }
            set
            {
                _portIndex = value;
                RaisePropertyChanged(() => PortIndex);
            }
        }

        bool _isEnabled;
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }

            set
            {
                _isEnabled = value;
                RaisePropertyChanged(() => IsEnabled);
            }
        }
        /// <summary>
        /// Stays null until IsSelected is first assigned, because the constructor sets nothing, so
        /// a binding to it shows no image before then.
        /// </summary>
        string _portImageSource;
        /// <summary>
        /// Pack URIs resolve against the Oblania.MockUp assembly's resources, so both images must
        /// be built into that assembly as resources.
        /// </summary>
        private string _unpluggedImageSource = "pack://application:,,,/Oblania.MockUp;component/Resources/port-unplugged.png";
        private string _pluggedImageSource = "pack://application:,,,/Oblania.MockUp;component/Resources/port-plugged.png";

        public string PortImageSource
        {
            get
            {
                return _portImageSource;
            }
            set
            {
                _portImageSource = value;
                RaisePropertyChanged(() => PortImageSource);
            }
        }

        /// <summary>
        /// Typed through the AnalogVoltage alias, so it holds an eAioHardwareConfiguration value
        /// and keeps that type's default until it is set.
        /// </summary>
        AnalogVoltage _voltage;

        public AnalogVoltage Voltage
        {
            get
            {
                return _voltage;
            }
            set
            {
                _voltage = value;
                RaisePropertyChanged(() => this.Voltage);
            }
        }

        Location _location;
        public Location Location
        {
            get
            {
                return _location;
            }
            set
            {
                _location = value;
                RaisePropertyChanged(() => Location);
            }
        }

        bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                // True picks the plugged image and false the unplugged one; for example,
                // deselecting a port sets PortImageSource to the unplugged URI.
                if (_isSelected)
                {
                    PortImageSource = this._pluggedImageSource;
                }
                else
                {
                    PortImageSource = this._unpluggedImageSource;    
                }
               
                // Raised after PortImageSource has been assigned, so listeners get the image
                // change notification before the selection change notification.
                RaisePropertyChanged(() => IsSelected);
            }
        }
        #endregion

        #region Constructors
        public PortViewModel()
        {
        }
        #endregion
    }
}
