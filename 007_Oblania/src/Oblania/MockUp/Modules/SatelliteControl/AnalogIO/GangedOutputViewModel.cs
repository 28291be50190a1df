using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
	public class GangedOutputViewModel: ViewModelBase
	{
		/// <summary>
		/// Indexes into _voltageSliders; they hold only because the constructor adds the off slider
		/// before the on slider.
		/// </summary>
		private const int ccOffVoltagePosition = 0;
		private const int ccOnVoltagePosition = 1;

		private ObservableCollection<VoltageSliderViewModel> _voltageSliders = new ObservableCollection<VoltageSliderViewModel>();

		public GangedOutputViewModel()
		{
			// Create the slider viewmodels for this view.
			VoltageSliderViewModel ccOffVoltage = new VoltageSliderViewModel(0.9, "CC Off Voltage", 0.0, 9.9);
			// The ranges are offset by 0.1 V, so the off level at its 9.9 maximum still leaves
			// room for the on level 0.1 V above it.
			VoltageSliderViewModel ccOnVoltage = new VoltageSliderViewModel(1.1, "CC On Voltage ", 0.1, 10);
			_voltageSliders.Add(ccOffVoltage);
			_voltageSliders.Add(ccOnVoltage);

			// Handlers are attached after both sliders exist, so the starting values of 0.9 and
			// 1.1 raise no change events.
			ccOffVoltage.VoltageChanged += CcOffVoltageChanged;
			ccOnVoltage.VoltageChanged += CcOnVoltageChanged;
		}


		#region Properties

		// This class is the collection of VoltageSlider viewmodels, combined in a way that makes sense for Ganged Output operation.
		public ObservableCollection<VoltageSliderViewModel> VoltageSliders
		{
			get { return _voltageSliders; }
			set
			{
				// Replacing the collection drops the handlers attached in the constructor, and the
				// indexed properties then read whatever the new collection holds at positions 0
				// and 1.
				_voltageSliders = value;
				RaisePropertyChanged(() => VoltageSliders);
			}
		}

		public double CcOffVoltage
		{
			get { return _voltageSliders[ccOffVoltagePosition].Voltage; }
			set
			{
				_voltageSliders[ccOffVoltagePosition].Voltage = value;
				RaisePropertyChanged(() => CcOffVoltage);
			}
		}
		public double CcOnVoltage
		{
			get { return _voltageSliders[ccOnVoltagePosition].Voltage; }
			set
			{
				_voltageSliders[ccOnVoltagePosition].Voltage = value;
				RaisePropertyChanged(() => CcOnVoltage);
			}
		}


		#endregion

		#region Methods


		// These methods are called whenever one of the voltage sliders changes value.  They check to see that the CC On Voltage
		// is always set at +0.1V greater than the CC Off Voltage.
		private void CcOffVoltageChanged()
		{
			VoltageSliderViewModel ccOff = _voltageSliders[ccOffVoltagePosition];
			VoltageSliderViewModel ccOn = _voltageSliders[ccOnVoltagePosition];


			// Pushing the CC off voltage too high.  Moving the CC on voltage up.
			if (ccOff.Voltage >= ccOn.Voltage)
			{
				// For example, off raised to 1.1 while on is 1.1 gives on 1.2. That change fires
				// CcOnVoltageChanged, which finds off below on and stops, so the pair never
				// ping-pongs.
				ccOn.Voltage = ccOff.Voltage + 0.1;
			}
		}

		private void CcOnVoltageChanged()
		{
			VoltageSliderViewModel ccOff = _voltageSliders[ccOffVoltagePosition];
			VoltageSliderViewModel ccOn = _voltageSliders[ccOnVoltagePosition];

			// Pushing the CC on voltage too low.  Moving the CC off voltage down.
			if (ccOff.Voltage >= ccOn.Voltage)
			{
				// The mirror case: on lowered to 0.9 while off is 0.9 gives off 0.8.
				ccOff.Voltage = ccOn.Voltage - 0.1;
			}
		}

		#endregion
	}
}
