/*
 * Carries a row and column, an HSV color and an enabled flag, with no logic of its own.
 */
using Oblania.Utils.ColorUtility;

namespace Oblania.UI.Controls
{
    public class ZoomRectInfo
    {
        public int Row { get; set; }
        public int Column { get; set; }
        public HsvColor HsvColor { get; set; }
        public bool Enabled { get; set; }
    }
}
