/*
 * Declares paired default and current light values (chromaticity x and y, intensity, white
 * spectrum, light content) and a dimming curve, all read-write, for an item with both a default
 * and a current light setting.
 */
namespace Oblania.Data.Entities
{
    public interface IDefaultSettings
    {
        double DefaultChromaticityX { get; set; }
        double DefaultChromaticityY { get; set; }
        double DefaultIntensity { get; set; }
        double DefaultWhiteSpectrum { get; set; }
        LightContent DefaultLightContent { get; set; }

        double CurrentChromaticityX { get; set; }
        double CurrentChromaticityY { get; set; }
        double CurrentIntensity { get; set; }
        double CurrentWhiteSpectrum { get; set; }
        LightContent CurrentLightContent { get; set; }

        DimmingCurve DimmingCurve { get; set; }
    }
}
