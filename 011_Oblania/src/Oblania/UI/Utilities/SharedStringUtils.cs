/*
 * Parses a repeat count from text and clamps it between a lower value and a maximum, optionally
 * stepping it by one first.
 */
using System.Windows;
namespace Oblania.UI.Utilities {
	public static class SharedStringUtils {
		/// <summary>
		/// Example: str "3", currentValue 5, maxValue 10 clamps to 5. Increasing gives 6;
		/// decreasing gives 4, because the step's floor is 0, not currentValue.
		/// </summary>
		public static int GetNextRepeat(string str, int currentValue, int maxValue, bool increase) {
			int value = GetCurrentRepeat(str, currentValue, maxValue);
			if (increase) {
				value = System.Math.Min(value + 1, maxValue);
			} else {
				value = System.Math.Max(value - 1, 0);
			}
			return value;
		}
		public static int GetCurrentRepeat(string str, int currentValue, int maxValue) {
			int value;
			if (!int.TryParse(str, out value)) {
               throw new System.ArgumentException("'str' must be an integer.", "str");
			}
			return GetCurrentRepeat(value, currentValue, maxValue);
		}
		/// <summary>
		/// The maximum is applied last, so when currentValue exceeds maxValue the result is
		/// maxValue.
		/// </summary>
		public static int GetCurrentRepeat(int val, int currentValue, int maxValue) {
			val = System.Math.Max(val, currentValue);
			val = System.Math.Min(val, maxValue);
			return val;
		}
	}
}
