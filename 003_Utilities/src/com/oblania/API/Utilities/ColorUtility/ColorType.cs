namespace com.oblania.API.Utilities.ColorUtility
{
    /// <summary>
    /// The kinds of colour a setting holds (ColorConversion: labels and colour-temperature ranges).
    /// </summary>
    public enum ColorType
    {
        Custom,
        Warm,
        Neutral,
        Cool,
        SunCycle
    }
}
