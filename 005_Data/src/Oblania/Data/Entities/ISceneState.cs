/*
 * Read-write light state: an on/off flag, intensity, chromaticity x and y, white spectrum, and a
 * float fade rate.
 */
using System.Data.Common;

namespace Oblania.Data.Entities
{
    public interface ISceneState
    {
        double ChromaticityX { get; set; }
        double ChromaticityY { get; set; }
        float FadeRate { get; set; }
        double Intensity { get; set; }
        bool IsOn { get; set; }
        double WhiteSpectrum { get; set; }
    }
}
