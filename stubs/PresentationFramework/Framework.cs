// Stand-in for the WPF framework types that the screens and the program's commands name where a test reaches them: the
// hub lists' channel view (a list's view, grouped by a property through a converter) and the running application, whose
// dispatcher the commands take (DispatcherCommand) and whose windows the main window's modal close looks through. Mono
// has no WPF; only the tests' output holds this assembly. No application of the program's runs in a test, so Current
// has no windows and its dispatcher is the calling thread's, as the commands take it before the program's starts.
namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; } = new Application();

        public Threading.Dispatcher Dispatcher => Threading.Dispatcher.CurrentDispatcher;

        public WindowCollection Windows { get; } = new WindowCollection();
    }

    /// <summary>The application's open windows: none in a test.</summary>
    public sealed class WindowCollection
    {
        public int Count => 0;

        public Window this[int index] => throw new ArgumentOutOfRangeException(nameof(index));
    }

    public class Window
    {
        public bool Activate() => true;
    }
}

namespace System.Windows.Data
{
    /// <summary>Converts a bound value for the view (the hub lists' channel grouping).</summary>
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, Globalization.CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, Globalization.CultureInfo culture);
    }

    /// <summary>A view of a collection, with the descriptions its items are grouped by.</summary>
    public class CollectionView
    {
        public CollectionView(Collections.IEnumerable collection)
        {
            SourceCollection = collection;
        }

        public Collections.IEnumerable SourceCollection { get; }

        public virtual Collections.ObjectModel.ObservableCollection<ComponentModel.GroupDescription> GroupDescriptions { get; } =
            new Collections.ObjectModel.ObservableCollection<ComponentModel.GroupDescription>();
    }

    /// <summary>A view of a list (the hub lists' channels).</summary>
    public class ListCollectionView : CollectionView
    {
        public ListCollectionView(Collections.IList list) : base(list)
        {
        }
    }

    /// <summary>Groups items by a property's value, converted by the converter given.</summary>
    public class PropertyGroupDescription : ComponentModel.GroupDescription
    {
        public PropertyGroupDescription(string propertyName, IValueConverter converter)
        {
            PropertyName = propertyName;
            Converter = converter;
        }

        public string PropertyName { get; }

        public IValueConverter Converter { get; }

        public override object GroupNameFromItem(object item, int level, Globalization.CultureInfo culture)
        {
            object value = item.GetType().GetProperty(PropertyName).GetValue(item);
            return Converter != null ? Converter.Convert(value, typeof(object), null, culture) : value;
        }
    }
}
