using System.Windows;
using Oblania.Utils.ColorUtility;

namespace Oblania.MockUp.Modules.LampControl
{
    /// <summary>
    /// The colour director's choice of picker: the standard picker reaches down to 2000 K,
    /// the expanded one to 1400 K; the expanded one is offered when the lamps' white point lies below the standard floor.
    /// </summary>
    public static class GamutHelper
    {
        public static bool AllowsExpandedGamut(Point whitePoint)
        {
            return LuminanceConverter.ColortempforXY(whitePoint) < 2000;
        }
    }
}
