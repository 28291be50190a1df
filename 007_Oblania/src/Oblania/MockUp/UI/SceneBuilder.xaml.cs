/*
 * Code-behind for a user control whose handlers bring up a scene-builder window that shares this
 * control's DataContext, plus two value converters for bindings. Both handlers first look through
 * the application's open windows for ones of type SceneBuilderWindowView. Each one found is given
 * the current DataContext, restored from minimized or maximized, and activated. Only when none
 * exists is a new window created at 970 by 650.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Oblania.Data.Entities;
using Oblania.MockUp.CustomControls;
using Oblania.MockUp.Modules.SceneBuilderControl;

namespace Oblania.MockUp.UI
{

    public partial class SceneBuilder : System.Windows.Controls.UserControl
    {
        public SceneBuilder()
        {
            InitializeComponent();
        }

        private void NewWindow(object sender, RoutedEventArgs e)
        {
            // The loop does not stop at the first match, so every open scene-builder window is
            // updated and activated.
            bool found = false;
            foreach (Window w in Application.Current.Windows)
            {
                if (w.GetType() == typeof(SceneBuilderWindowView))
                {
                    w.DataContext = DataContext;
                    (w as SceneBuilderWindowView).WindowState = WindowState.Normal;
                    w.Activate();
                    found = true;
                }
            }
            if (!found)
            {
                SceneBuilderWindowView sb = new SceneBuilderWindowView();
                // The new window gets the same DataContext reference, so it binds to the same view
                // model as this control.
                sb.DataContext = DataContext;
                // The initial size equals the minimum, so the window can grow but cannot shrink
                // below 970 by 650.
                sb.MinHeight = 650;
                sb.MinWidth = 970;
                sb.Height = 650;
                sb.Width = 970;
                sb.Show();
            }
        }

        private void CreateSceneClick(object sender, RoutedEventArgs e)
        {
            // Null from the toggle counts as unchecked, and unchecking does nothing, so the window
            // is brought up only when the button becomes checked.
            bool createVisible = CreateSceneButton.IsChecked.GetValueOrDefault();
            if (createVisible == true)
            {
                bool found = false;
                foreach (Window w in Application.Current.Windows)
                {
                    if (w.GetType() == typeof(SceneBuilderWindowView))
                    {
                        w.DataContext = DataContext;
                        (w as SceneBuilderWindowView).WindowState = WindowState.Normal;
                        w.Activate();
                        found = true;
                    }
                }
                if (!found)
                {
                    SceneBuilderWindowView sb = new SceneBuilderWindowView();
                    sb.DataContext = DataContext;
                    sb.MinHeight = 650;
                    sb.MinWidth = 970;
                    sb.Height = 650;
                    sb.Width = 970;
                    sb.Show();
                }
            }
        }
    }
    
    /// <summary>
    /// Turns an x and y pair into a brush; anything but two double values, or a value not above
    /// zero, gives black.
    /// </summary>
    public class XYToBrushConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Brush brush = Brushes.Black;
            double r = 0;
            double g = 0;
            double b = 0;

            if (values.Length == 2 && values[0] is double && values[1] is double)
            {
                double x = (double)values[0];
                double y = (double)values[1];
                // Zero or negative coordinates fall back to black; otherwise each computed channel
                // is cast to byte for the color.
                if (x > 0 && y > 0)
                {
                    Utils.ColorUtility.LuminanceConverter.XYToRGB(x, y, ref r, ref g, ref b);
                    brush = new SolidColorBrush(Color.FromRgb((byte)r, (byte)g, (byte)b));
                }
            }
            // A frozen brush cannot be changed and can be shared across threads, which suits a
            // value handed out to bindings.
            if (brush.CanFreeze)
            {
                brush.Freeze();
            }
            return brush;
        
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion works one way only; a binding that tries to write back gets this
            // exception.
            throw new NotSupportedException();
        }
    }
    public class NullToZeroConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any non-null value maps to 1.0 and null maps to 0.2; the result is a double whatever
            // targetType asks for.
            double val = 1;
            if (value == null)
            {
                val = .2;
            }

            return val;

        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
