/*
 * Holds a value and sets Calculated once Value is assigned.
 */
namespace Oblania.UI.Utilities
{
	public class ColorValue<T>
	{
		private T _value;

		public bool Calculated;

		public T Value
		{
			get
			{
				return _value;
			}

			set
			{
				_value = value;
				Calculated = true;
			}
		}
	}
}
