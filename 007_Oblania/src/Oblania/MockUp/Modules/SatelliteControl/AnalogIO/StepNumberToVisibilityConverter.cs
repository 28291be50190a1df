/*
 * Maps a bound step number to Visibility, one way only: Visible when it equals the converter
 * parameter parsed as a short, and Hidden when it differs or the parameter is missing or not a
 * number.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
	public class StepNumberToVisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var parameterValue = 0;
			try
			{
				parameterValue = short.Parse((string)parameter);
			}
			catch (Exception)
			{
				return Visibility.Hidden;
			}

			if ((int)value == parameterValue)
				return Visibility.Visible;
			else
			{
				return Visibility.Hidden;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
