/*
 * Extension limiting a double to min..max; NaN compares below min and becomes min.
 */
using System;

namespace Oblania.UI.Utilities
{
	public static class ClampExtension
	{

		public static Double Clamp(this Double value, Double min, Double max)
		{
			if (value.CompareTo(min) < 0)
				value = min;
			else if (value.CompareTo(max) > 0)
				value = max;

			return value;
		}
	}


}
