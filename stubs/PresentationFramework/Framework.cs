// Stand-in for the two WPF framework types that the installation list's screen and the program's commands name where
// a test reaches them: the list's channel view (a field type, so the screen's class can't load without it) and the
// running application, whose dispatcher the commands take (DispatcherCommand). Mono has no WPF; only the tests'
// output holds this assembly. No application runs in a test, so Current stays null and the commands take the
// calling thread's dispatcher, as they do in the program before its application starts.
namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
            Dispatcher = Threading.Dispatcher.CurrentDispatcher;
        }

        public static Application Current { get; private set; }

        public Threading.Dispatcher Dispatcher { get; }
    }
}

namespace System.Windows.Data
{
    /// <summary>The installation list's channel view; no test loads the channels, so it holds nothing.</summary>
    public class ListCollectionView
    {
    }
}
