/*
 * Attached properties that let XAML observe whether a mouse button is held on an element. Setting
 * ClickFilter to true hooks four mouse events, and setting it to false unhooks them. A press sets
 * the read-only MouseDown and MouseLeftButtonDown flags to true. A release or leaving the element
 * clears both flags. The flags are written on the event's Source rather than on the element that
 * carries ClickFilter, so a routed event raised by a descendant marks that descendant.
 */
using System.Windows.Input;

using System.Windows;

namespace Oblania.UI.Utilities {

	public static class MouseDownHelper {

		public static void SetClickFilter(UIElement element, bool value) {
			element.SetValue(ClickFilterProperty, value);
		}
		public static bool GetClickFilter(UIElement element) {
			return (bool)element.GetValue(ClickFilterProperty);
		}
		public static readonly DependencyProperty ClickFilterProperty = DependencyProperty.RegisterAttached("ClickFilter", typeof(bool), typeof(MouseDownHelper), new FrameworkPropertyMetadata(false, ClickFilterPropertyChangedCallback));


		/// <summary>
		/// WPF calls this only when the value actually changes, so assigning true twice does not
		/// subscribe the handlers twice.
		/// </summary>
		private static void ClickFilterPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
			var uiEl = sender as UIElement;

			if (uiEl != null && args.NewValue != null) {
				if ((bool)args.NewValue) {
					RegisterUIElement(uiEl);
				} else {
					UnregisterUIElement(uiEl);
				}
			}
		}

		private static void RegisterUIElement(UIElement uiEl) {
			uiEl.MouseDown += OnMouseDown;
			uiEl.MouseLeftButtonDown += OnMouseLeftButtonDown;
			uiEl.MouseLeave += OnMouseLeave;
			uiEl.MouseUp += OnMouseUp;
		}
		private static void UnregisterUIElement(UIElement uiEl) {
			uiEl.MouseDown -= OnMouseDown;
			uiEl.MouseLeftButtonDown -= OnMouseLeftButtonDown;
			uiEl.MouseLeave -= OnMouseLeave;
			uiEl.MouseUp -= OnMouseUp;
		}

		/// <summary>
		/// e.Source is the element that raised the routed event, which may be a child of the
		/// registered element. Triggers must read the flag on that element.
		/// </summary>
		private static void OnMouseDown(object sender, MouseButtonEventArgs e) {
			var el = e.Source as UIElement;

			if (el != null) {
				SetMouseDown(el, true);
			}
		}
		private static void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			var el = e.Source as UIElement;

			if (el != null) {
				SetMouseLeftButtonDown(el, true);
			}
		}

		/// <summary>
		/// Clearing on leave means a press that is dragged out and released elsewhere never leaves
		/// a stale true. Re-entering with the button still held does not set the flags again until
		/// a new press.
		/// </summary>
		private static void OnMouseLeave(object sender, MouseEventArgs e) {
			var el = e.Source as UIElement;

			if (el != null) {
				SetMouseDown(el, false);
				SetMouseLeftButtonDown(el, false);
			}
		}

		private static void OnMouseUp(object sender, MouseButtonEventArgs e) {
			var el = e.Source as UIElement;

			if (el != null) {
				SetMouseDown(el, false);
				SetMouseLeftButtonDown(el, false);
			}
		}

		/// <summary>
		/// Registered read-only, with the key kept internal, so only this assembly can write the
		/// value. The public DependencyProperty below still lets styles and triggers read it.
		/// </summary>
		internal static readonly DependencyPropertyKey MouseDownPropertyKey = DependencyProperty.RegisterAttachedReadOnly("MouseDown", typeof(bool), typeof(MouseDownHelper), new FrameworkPropertyMetadata(false));
		public static readonly DependencyProperty MouseDownProperty = MouseDownPropertyKey.DependencyProperty;

		internal static readonly DependencyPropertyKey MouseLeftButtonDownPropertyKey = DependencyProperty.RegisterAttachedReadOnly("MouseLeftButtonDown", typeof(bool), typeof(MouseDownHelper), new FrameworkPropertyMetadata(false));
		public static readonly DependencyProperty MouseLeftButtonDownProperty = MouseLeftButtonDownPropertyKey.DependencyProperty;

		internal static void SetMouseDown(UIElement element, bool value) {
			element.SetValue(MouseDownPropertyKey, value);
		}

		public static bool GetMouseDown(UIElement element) {
			return (bool)element.GetValue(MouseDownProperty);
		}

		internal static void SetMouseLeftButtonDown(UIElement element, bool value) {
			element.SetValue(MouseLeftButtonDownPropertyKey, value);
		}

		public static bool GetMouseLeftButtonDown(UIElement element) {
			return (bool)element.GetValue(MouseLeftButtonDownProperty);
		}

	}

}
