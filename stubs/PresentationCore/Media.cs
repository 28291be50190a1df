// Stand-in for the two WPF colour types that 005's entities name in method signatures (Group's colour
// conversions, LightContent's brushes). Mono has no WPF: without these types, Json.NET reading the entities'
// methods (it looks for serialization callbacks) crashes Mono, so the tests could not store or upload an
// installation. Only the tests' output holds this assembly; nothing here draws.
namespace System.Windows.Media
{
    public struct Color
    {
        public byte A, R, G, B;
    }

    public class SolidColorBrush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }
}
