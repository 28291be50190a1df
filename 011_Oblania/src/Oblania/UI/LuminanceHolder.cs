/*
 * Keeps a UV point, CCT, Y, Duv, an sRGB Color and a 1931 colour string in linked ReactiveCache
 * fields and recomputes them lazily. Each setter first invalidates every cache through ChangeAll,
 * then stores its own value. UV is the hub: Consolidate rebuilds it from whichever inputs are
 * still valid, and Spread derives CCT, Y and Duv from it. Color is computed from UV, and Color1931
 * from Color.
 */
using System.Windows;
using System.Windows.Media;
using Oblania.Utils.ColorUtility;

namespace Oblania.UI
{
	public class LuminanceHolder
	{
		public readonly ReactiveCache<Point> _UV_ = new ReactiveCache<Point>();
		public readonly ReactiveCache<int> _CCT_ = new ReactiveCache<int>();
		public readonly ReactiveCache<double> _Y_ = new ReactiveCache<double>();
		public readonly ReactiveCache<double> _Duv_ = new ReactiveCache<double>();
		public readonly ReactiveCache<Color> _Color_ = new ReactiveCache<Color>();
		public readonly ReactiveCache<string> _Color1931_ = new ReactiveCache<string>();

		public Point UV
		{
			get
			{
				if (!_UV_.IsValid)
					Consolidate();

				return _UV_.Value;
			}
			set
			{
				ChangeAll();

				_UV_.Value = value;
			}
		}

		public int CCT
		{
			get
			{
				if (!_CCT_.IsValid)
					Spread();

				return _CCT_.Value;
			}
			set
			{
				ChangeAll();

				// Flagging Y and Duv valid lets Consolidate pair this CCT with their cached values
				// instead of falling through to the colour branches.
				_Y_.IsValid = true;
				_Duv_.IsValid = true;
				_CCT_.Value = value;
			}
		}

		public double Y
		{
			get
			{
				if (!_Y_.IsValid)
					Spread();

				return _Y_.Value;
			}
			set
			{
				ChangeAll();

				// The cached CCT stays valid so Consolidate can combine it with the new Y.
				_CCT_.IsValid = true;
				_Y_.Value = value;
			}
		}

		public double Duv
		{
			get
			{
				if (!_Duv_.IsValid)
					Spread();

				return _Duv_.Value;
			}
			set
			{
				ChangeAll();

				_CCT_.IsValid = true;
				_Duv_.Value = value;
			}
		}

		public Color Color
		{
			get
			{
				if (!_Color_.IsValid)
					_Color_.Value=LuminanceConverter.ToSRgb(UV);

				return _Color_.Value;
			}
			set
			{
				ChangeAll();

				_Color_.Value = value;
			}
		}

		public string Color1931
		{
			get
			{
				if (!_Color1931_.IsValid)
					_Color1931_.Value=LuminanceConverter.ToRGB1931(Color);

				return _Color1931_.Value;
			}
			set
			{
				ChangeAll();

				_Color1931_.Value = value;
			}
		}

		void ChangeAll()
		{
			_CCT_.IsValid = false;
			_Y_.IsValid = false;
			_Duv_.IsValid = false;
			_UV_.IsValid = false;
			_Color_.IsValid = false;
			_Color1931_.IsValid = false;
		}

		void Consolidate()
		{
			int cct = 0;

			// Branches are tried in this order, and the first one with valid inputs sets UV. If
			// none match, UV keeps its old value.
			if (_CCT_.IsValid && _Y_.IsValid)
			{
				_UV_.Value =LuminanceConverter.ToPoint(_CCT_.Value, _Y_.Value, false, ref cct);

				return;
			}

			if (_CCT_.IsValid && _Duv_.IsValid)
			{
				_UV_.Value =LuminanceConverter.ToPoint(_CCT_.Value, _Duv_.Value, true, ref cct);

				return;
			}

			if (_Color_.IsValid)
			{
				_UV_.Value =LuminanceConverter.ToPoint(_Color_.Value);

				return;
			}

			if (_Color1931_.IsValid)
			{
				Color color = _Color_.Value;

				LuminanceConverter.FromRGB1931(_Color1931_.Value, ref color);

				_Color_.Value = color;
				_UV_.Value =LuminanceConverter.ToPoint(_Color_.Value);
			}
		}

		void Spread()
		{
			double temp = 0;
			double duv = 0;

			// ToCCT returns the CCT and hands Y and Duv back through the ref arguments.
			_CCT_.Value =LuminanceConverter.ToCCT(UV, ref temp, ref duv, true);
			_Y_.Value = temp;
			_Duv_.Value = duv;
		}
	}
}
