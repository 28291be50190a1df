/*
 * Hosts one FrameworkElement as the only visual and logical child of a WPF adorner and places it
 * relative to the adorned element. Measuring passes the constraint straight to the hosted element.
 * Arranging takes x and y from the hosted element's own HorizontalAlignment and VerticalAlignment,
 * combined with the Inside/Outside placements and the offsets. Explicit XIgnoringAlignmentSetting
 * or YIgnoringAlignmentSetting values override that position. Width and height come from the
 * desired size, or from the adorned element's actual size under Stretch. ObservableValue<T> is a
 * small holder that raises a flag whenever its value is assigned.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
namespace Oblania.UI.Utilities {
	/// <summary>
	/// Changed becomes true on every assignment to Value, even when the same value is assigned
	/// again. Nothing in this class clears it, so whoever consumes the change must reset it.
	/// </summary>
	public class ObservableValue<T> {
		private T _value;

		public bool Changed;

		public T Value {
			get { return _value; }
			set {
				_value = value;
				Changed = true;
			}
		}
	}
	public class FrameworkElementAdorner : System.Windows.Documents.Adorner {
		// The adorner UI, a single element
		private FrameworkElement _adorner;

		// The placement of the adorner element in relation to its adorned element
		private AdornerPlacement _horzAdornerPlacement;
		private AdornerPlacement _vertAdornerPlacement;

		// The horizontal and vertical offset of the adorned element
		private double _offsetX;
		private double _offsetY;

		/// <summary>
		/// NaN means "not set": ArrangeOverride then derives the coordinate from alignment. Any
		/// other value is used as the coordinate verbatim, and it also makes
		/// AdornerWidth/AdornerHeight use the desired size even under Stretch.
		/// </summary>
		private double _XIgnoringAlignmentSetting = double.NaN;
		private double _YIgnoringAlignmentSetting = double.NaN;

		/// <summary>
		/// This constructor leaves both placements at their enum default and both offsets at 0. It
		/// does not subscribe to SizeChanged, so the adorner is not remeasured when the adorned
		/// element resizes.
		/// </summary>
		public FrameworkElementAdorner(FrameworkElement element, FrameworkElement adornedElement) : base(adornedElement) {
			_adorner = element;

			this.AddLogicalChild(element);
			this.AddVisualChild(element);
		}

		public FrameworkElementAdorner(FrameworkElement element, FrameworkElement adornedElement, AdornerPlacement horzAdornerPlacement, AdornerPlacement vertAdornerPlacement, double offsetX, double offsetY) : base(adornedElement) {
			_adorner = element;

			_horzAdornerPlacement = horzAdornerPlacement;
			_vertAdornerPlacement = vertAdornerPlacement;
			_offsetX = offsetX;
			_offsetY = offsetY;

			// A resize of the adorned element invalidates measure, which leads to a new arrange.
			// Right, Bottom, Center and Stretch then read the new ActualWidth/ActualHeight.
			adornedElement.SizeChanged += AdornedElementSizeChanged;

			this.AddLogicalChild(element);
			this.AddVisualChild(element);
		}

		private void AdornedElementSizeChanged(object sender, SizeChangedEventArgs e) {
			this.InvalidateMeasure();
		}


		public double XIgnoringAlignmentSetting {
			get { return _XIgnoringAlignmentSetting; }
			set { _XIgnoringAlignmentSetting = value; }
		}

		public double YIgnoringAlignmentSetting {
			get { return _YIgnoringAlignmentSetting; }
			set { _YIgnoringAlignmentSetting = value; }
		}

		/// <summary>
		/// Every positioning method below reads _adorner.DesiredSize, so this measure must have run
		/// before ArrangeOverride gives meaningful results.
		/// </summary>
		protected override Size MeasureOverride(Size constraint) {
			_adorner.Measure(constraint);
			return _adorner.DesiredSize;
		}

		/// <summary>
		/// Returns the left edge relative to the adorned element. Example: adorned width 100,
		/// desired width 20, offset 5 gives Left+Outside -15, Left+Inside 5, Center 45,
		/// Right+Inside 85 and Right+Outside 105; Stretch ignores the offset.
		/// </summary>
		private double AdornerX() {
			switch (_adorner.HorizontalAlignment) {
				case HorizontalAlignment.Left:
					// Place to right if inside, left if outside
					if (_horzAdornerPlacement == AdornerPlacement.Outside) {
						return -_adorner.DesiredSize.Width + _offsetX;
					} else {
						return _offsetX;
					}

				case HorizontalAlignment.Right:
					// Place to left if inside, right if outside
					if (_horzAdornerPlacement == AdornerPlacement.Outside) {
						return AdornedFrameworkElement.ActualWidth + _offsetX;
					} else {
						return AdornedFrameworkElement.ActualWidth - _adorner.DesiredSize.Width + _offsetX;
					}

				case HorizontalAlignment.Center:
					// Center
					return ((AdornedFrameworkElement.ActualWidth / 2) - (_adorner.DesiredSize.Width / 2)) + _offsetX;

				case HorizontalAlignment.Stretch:
					// Use whole area
					return 0;

				default:
					return 0;
			}
		}

		/// <summary>
		/// Mirrors AdornerX on the vertical axis. Example: adorned height 50, desired height 10,
		/// offset 0 gives Top+Outside -10, Bottom+Inside 40 and Bottom+Outside 50.
		/// </summary>
		private double AdornerY() {
			switch (_adorner.VerticalAlignment) {
				case VerticalAlignment.Top:
					// Place to bottom if outside, top if inside
					if (_vertAdornerPlacement == AdornerPlacement.Outside) {
						return -_adorner.DesiredSize.Height + _offsetY;
					} else {
						return 0 + _offsetY;
					}

				case VerticalAlignment.Bottom:
					// Place to top if outside, bottom if inside
					if (_vertAdornerPlacement == AdornerPlacement.Outside) {
						return AdornedFrameworkElement.ActualHeight + _offsetY;
					} else {
						return AdornedFrameworkElement.ActualHeight - _adorner.DesiredSize.Height + _offsetY;
					}

				case VerticalAlignment.Center:
					// Center
					return ((AdornedFrameworkElement.ActualHeight / 2) - (_adorner.DesiredSize.Height / 2)) + _offsetY;

				case VerticalAlignment.Stretch:
					// Use whole area
					return 0;

				default:
					return 0;
			}
		}

		/// <summary>
		/// An explicit X turns Stretch off: the desired width is used, not the adorned width.
		/// </summary>
		private double AdornerWidth() {
			if (!(double.IsNaN(XIgnoringAlignmentSetting))) {
				return _adorner.DesiredSize.Width;
			}

			switch (_adorner.HorizontalAlignment) {
				case HorizontalAlignment.Left:
					// Use desired width
					return _adorner.DesiredSize.Width;

				case HorizontalAlignment.Right:
					// Use desired width
					return _adorner.DesiredSize.Width;

				case HorizontalAlignment.Center:
					// Use desired width
					return _adorner.DesiredSize.Width;

				case HorizontalAlignment.Stretch:
					// Use width of adorned element
					return AdornedFrameworkElement.ActualWidth;

				default:
					return 0;
			}
		}

		private double AdornerHeight() {
			if (!(double.IsNaN(YIgnoringAlignmentSetting))) {
				return _adorner.DesiredSize.Height;
			}

			switch (_adorner.VerticalAlignment) {
				case VerticalAlignment.Top:
					// Use desired height
					return _adorner.DesiredSize.Height;

				case VerticalAlignment.Bottom:
					// Use desired height
					return _adorner.DesiredSize.Height;

				case VerticalAlignment.Center:
					// Use desired height
					return _adorner.DesiredSize.Height;

				case VerticalAlignment.Stretch:
					// Use height of adorned element
					return AdornedFrameworkElement.ActualHeight;

				default:
					return 0;
			}
		}

		/// <summary>
		/// x or y may be negative or larger than the adorned size, which puts the child outside the
		/// adorned bounds. The adorner still reports finalSize as its own size.
		/// </summary>
		protected override Size ArrangeOverride(Size finalSize) {
			double x = XIgnoringAlignmentSetting;
			if ((double.IsNaN(x))) {
				x = AdornerX();
			}
			double y = YIgnoringAlignmentSetting;
			if ((double.IsNaN(y))) {
				y = AdornerY();
			}

			double width = AdornerWidth();
			double height = AdornerHeight();

			_adorner.Arrange(new Rect(x, y, width, height));

			return finalSize;
		}

		/// <summary>
		/// Must agree with GetVisualChild and LogicalChildren, which both expose exactly the one
		/// hosted element; GetVisualChild ignores the index.
		/// </summary>
		protected override int VisualChildrenCount {
			get { return 1; }
		}

		protected override Visual GetVisualChild(int index) {
			// We have only one visual child
			return _adorner;
		}

		protected override IEnumerator LogicalChildren {
			get {
				ArrayList children = new ArrayList();
				children.Add(_adorner);
				return children.GetEnumerator();
			}
		}


		/// <summary>
		/// Undoes the AddLogicalChild/AddVisualChild calls made by the constructors.
		/// </summary>
		public void RemoveVisuals() {
			this.RemoveLogicalChild(_adorner);
			this.RemoveVisualChild(_adorner);
		}


		/// <summary>
		/// Both constructors take the adorned element as a FrameworkElement, so this cast matches
		/// what was passed to the base constructor.
		/// </summary>
		public FrameworkElement AdornedFrameworkElement {
			get { return (FrameworkElement)AdornedElement; }
		}



	}
}
