/*
 * Holds one slider's voltage, label and min/max range, all fixed by the constructor. Setting
 * Voltage rounds the value, notifies bindings, then synchronously calls every VoltageChanged
 * subscriber, so a subscriber that sets Voltage again re-enters the setter. Subscribers are added
 * and removed with a lock-free compare-and-swap loop.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;

namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
	public class VoltageSliderViewModel: ViewModelBase, IVoltageSlider
	{
		private double _voltage;
		private double _minVoltage;
		private Action _voltageChanged;
		private string _label = "Voltage Value:";
		private double _maxVoltage = 10;


		public VoltageSliderViewModel(double voltage, string label, double min, double max)
		{
			_voltage = voltage;
			_label = label;
			_minVoltage = min;
			_maxVoltage = max;
		}


		public async Task RunAsync()
		{
			return;
		}

		#region Properties

		public double Voltage
		{
			get { return _voltage; }
			set
			{
				// Keeps one decimal place, so 0.96 is stored as 1.0 before anything is notified.
				_voltage = Math.Round(value, 1);
				RaisePropertyChanged(() => Voltage);
				RaiseVoltageChanged();
			}
		}

		public string Label
		{
			get { return _label; }
			set
			{
				_label = value;
				RaisePropertyChanged(() => Label);
			}
		}


		public event Action VoltageChanged
		{
			add
			{
				Action action = this._voltageChanged;
				Action comparand;
				do
				{
					comparand = action;
					// If another thread replaced the delegate after it was read, CompareExchange
					// returns that newer value and the loop retries with it.
					action = System.Threading.Interlocked.CompareExchange(ref this._voltageChanged, comparand + value, comparand);
				}
				while (action != comparand);
			}
			remove
			{
				Action action = this._voltageChanged;
				Action comparand;
				do
				{
					comparand = action;
					action = System.Threading.Interlocked.CompareExchange(ref this._voltageChanged, comparand - value, comparand);
				}
				while (action != comparand);
			}
		}

		public void RaiseVoltageChanged()
		{
			if (_voltageChanged != null) { _voltageChanged(); }
		}

		public double MaxVoltage
		{
			get { return _maxVoltage; }
		}

		public double MinVoltage
		{
			get { return _minVoltage; }
		}

		#endregion
	}
}
