// Stand-in for WPF's mouse cursor override, which the screens set around their long steps (a wait cursor while
// they work, cleared before a dialog shows). Only the tests' output holds this assembly (see Media.cs); here the
// override is kept and read back, as the screens read it, and nothing draws it.
namespace System.Windows.Input
{
    public sealed class Cursor
    {
        internal Cursor(string name)
        {
            Name = name;
        }

        internal string Name { get; }
    }

    public static class Cursors
    {
        public static Cursor Wait { get; } = new Cursor("Wait");

        public static Cursor Arrow { get; } = new Cursor("Arrow");

        public static Cursor AppStarting { get; } = new Cursor("AppStarting");
    }

    public static class Mouse
    {
        public static Cursor OverrideCursor { get; set; }
    }
}
