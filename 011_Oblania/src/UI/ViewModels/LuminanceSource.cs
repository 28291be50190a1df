using Oblania.Utils.ColorUtility;

namespace Oblania.UI.ViewModels
{
    /// <summary>
    /// One swatch of the saturated colour picker's zoom grid: its cell, its colour and whether it
    /// can be picked.
    /// </summary>
    public class LuminanceSource
    {
        public int Column { get; set; }
        public int Row { get; set; }
        public HsvColor Color { get; set; }
        public bool IsSelectable { get; set; }
    }
}
