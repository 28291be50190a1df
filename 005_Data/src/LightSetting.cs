using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Linq;
using Oblania.Utils.ColorUtility;

[JsonObject(MemberSerialization.OptIn)]
public class LightSetting : Entity, IEntity
{
    private static string ContentDeletingErrorTitle = "Oblania - Cannot Delete Content";

    // The type of content is that is the primary content of the model object and determines its catagory
    public enum ContentKind
    {
        Cct = 1,
        Preset = 2,
        Spectrum = 3,
    };

    /// <summary>
    /// The intensity value of the color
    /// </summary>
    private double _intensity { get; set; }

    /// <summary>
    /// The foreground css string for when the color is displayed in the User Interface
    /// </summary>
    private string _foregroundCssString { get; set; }

    /// <summary>
    /// The type of this content
    /// </summary>
    [JsonProperty("content_type", NullValueHandling = NullValueHandling.Ignore)]
    public ContentKind ContentType { get; set; }

    /// <summary>
    /// The title of this content
    /// </summary>
    [JsonProperty("title")]
    public virtual string Title { get; set; }

    /// <summary>
    /// The actual content
    /// </summary>
    [JsonProperty("content", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string Content { get; set; }

    /// <summary>
    /// The short description if any for this content
    /// </summary>
    [JsonProperty("short_description", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string ShortDescription { get; set; }

    /// <summary>
    /// The description if any for this content
    /// </summary>
    [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
    public virtual string Description { get; set; }

    /// <summary>
    /// The correlated color temperature.
    /// </summary>
    [JsonProperty("cct")]
    public virtual int Cct { get; set; }

    /// <summary>
    /// The white spectrum.
    /// </summary>
    [JsonProperty("white_spectrum")]
    public virtual int WhiteSpectrum { get; set; }

    /// <summary>
    /// The x value of the color.
    /// </summary>
    [JsonProperty("x_value")]
    public virtual double XValue { get; set; }

    /// <summary>
    /// The y value of the color.
    /// </summary>
    [JsonProperty("y_value")]
    public virtual double YValue { get; set; }

    /// <summary>
    /// The intensity value of the color.
    /// </summary>
    [JsonProperty("intensity")]
    public virtual double Intensity { get { return _intensity; } set { _intensity = value; } }

    /// <summary>
    /// The display order if specified determines where this model should be displayed in a list.
    /// </summary>
    [JsonProperty("display_order", NullValueHandling = NullValueHandling.Ignore)]
    public virtual int DisplayOrder { get; set; }

    [JsonIgnore]
    public IList<LightGroup> Zones { get; set; }

    /// <summary>
    /// If true, this content is visible to everyone
    /// </summary>
    [JsonProperty("is_public")]
    public virtual bool IsPublic { get; set; }

    /// <summary>
    /// Flag to indicate whether this model is active in the system or inactive (and hidden from views)
    /// </summary>
    [JsonProperty("is_active")]
    public virtual bool IsActive { get; set; }

    /// <summary>
    /// Flag to indicate whether this content is hidden. This property is not serialized.
    /// </summary>
    [JsonIgnore]
    public virtual bool IsHidden { get; set; }

    [JsonIgnore]
    public IList<Prompt> Elements { get; set; }

    public LightSetting() 
    {
        // New settings default to the Cct kind, so HexColor computes a real color for them.
        ContentType = ContentKind.Cct;
        Zones = new List<LightGroup>();
        Elements = new List<Prompt>();
    }

    /// <summary>
    /// Initialize clone members for the new object
    /// </summary>
    /// <param name="original"></param>
    public LightSetting(LightSetting original)
    {
        // The clone gets empty zone and element lists instead of sharing the original's, and it
        // does not copy the display order, flags or id.
        Zones = new List<LightGroup>();
        Elements = new List<Prompt>();
        Cct = original.Cct;
        Content = original.Content;
        ContentType = original.ContentType;
        Description = original.Description;
        Intensity = original.Intensity;
        ShortDescription = original.ShortDescription;
        Title = original.Title;
        WhiteSpectrum = original.WhiteSpectrum;
        XValue = original.XValue;
        YValue = original.YValue;
    }

    public static string GetDefaultHeader()
    {
        return ContentDeletingErrorTitle;
    }

    public string HexColor
    {
        get
        {
            // Only Cct settings get a real color; every other kind shows as transparent with a
            // black foreground.
            if (ContentType == ContentKind.Cct)
            {
                // A zero Cct means no temperature is set, so the stored XValue and YValue are used
                // as they are. Note that reading this property overwrites XValue and YValue when
                // Cct is nonzero.
                if (Cct != 0)
                {
                    // calculate xy from cct and duv
                    var xy = LuminanceConverter.CCTToXY(Cct, 0);
                    XValue = xy.X;
                    YValue = xy.Y;
                }

                // Use the xy to get the rgb
                Double r;
                Double g;
                Double b;
                // The duv passed above is 0, so the point lies on the blackbody curve for that
                // temperature.
                LuminanceConverter.XyToRgb(new Point() { X = XValue, Y = YValue }, out r, out g, out b);

                // The casts truncate toward zero, so values just under an integer drop one step;
                // the hex string relies on each channel being 0 to 255 for two digits.
                var R = (int)r;
                var G = (int)g;
                var B = (int)b;

                // Select a contrasting foreground color
                int luminance = (int)Math.Sqrt((r * r) * .241 + (g * g) * .691 + (b * b) * .068);
                // The threshold 130 sits near the middle of the 0 to 255 range; darker backgrounds
                // get white text.
                _foregroundCssString = luminance < 130 ? CSSColorConverter.colors["White"] : CSSColorConverter.colors["Black"];

                // return the css string
                return "#" + R.ToString("X2") + G.ToString("X2") + B.ToString("X2");
            }
            else
            {
                _foregroundCssString = CSSColorConverter.colors["Black"];
                return CSSColorConverter.colors["Transparent"];
            }
        }
    }

    public SolidColorBrush ToBrush()
    {
        // Reading HexColor also sets the text color, so call this before ToTextBrush.
        return new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(HexColor));
    }

    public SolidColorBrush ToTextBrush()
    {
        // TextColor is only filled after HexColor has been read; before that it is null and the
        // conversion fails.
        return new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(TextColor));
    }

    /// <summary>
    /// The foreground css string suitable for viewing in the User Interface
    /// </summary>
    public string TextColor
    {
        // Empty until HexColor is read, and stale if the color changes without reading HexColor
        // again.
        get { return _foregroundCssString; }
    }

    public override string ToString()
    {
        return Title ?? CONSTANT.NULL;
    }

    public SpectrumCurve GetSpectrum()
    {
        SpectrumBuffer antiphonyStopHS = new SpectrumBuffer();
        int index;

        if (ContentType == ContentKind.Spectrum)
        {
            // Content is read as 4 hex digit words: words 0 to 11 here, 12 to 20 below, so Content
            // needs at least 84 characters or Substring throws.
            for (index = 0; index < 12; index++)
            {
                var hsXYL = Content.Substring(index * 4, 4);
                // Each word parses as a 16 bit value, for example "3FFF" gives 16383; a non-hex
                // digit throws FormatException.
                antiphonyStopHS.hsXYList[index] = Convert.ToUInt16(hsXYL, 16);
            }
            for (index = 0; index < 9; index++)
            {
                var lsXYL = Content.Substring((index + 12) * 4, 4);
                antiphonyStopHS.lsXYList[index] = Convert.ToUInt16(lsXYL, 16);
            }
        }

        SpectrumCurve antiphonyStop = new SpectrumCurve(antiphonyStopHS);
        return antiphonyStop;
    }

    public CurveData GetCurve()
    {
        CurveBuffer antiphonyStopRelative = new CurveBuffer();
        int index;
        if (ContentType == ContentKind.Spectrum)
        {
            // Words 21 to 47 follow the spectrum words, so Content needs at least 192 characters
            // here.
            for (index = 0; index < 11; index++)
            {
                var xyPalette = Content.Substring((index + 21) * 4, 4);
                antiphonyStopRelative.hsXYPaletteList[index] = Convert.ToUInt16(xyPalette, 16);
            }
            for (index = 0; index < 8; index++)
            {
                var xyL = Content.Substring((index + 32) * 4, 4);
                antiphonyStopRelative.ikXYList[index] = Convert.ToUInt16(xyL, 16);
            }
            for (index = 0; index < 8; index++)
            {
                var rxyL = Content.Substring((index + 40) * 4, 4);
                antiphonyStopRelative.relXYList[index] = Convert.ToUInt16(rxyL, 16);
            }
        }
        CurveData antiphonyRelative = new CurveData(antiphonyStopRelative);
        return antiphonyRelative;
    }

    /// <summary>
    /// The upper x, y pair 
    /// </summary>
    /// <returns></returns>
    public Point ReadUpperPoint()
    {
        // Character offset 156 is word 39 and 188 is word 47; the value is scaled by 16383, so
        // "3FFF" reads as 1.0.
        var xtmp = Convert.ToDouble(Convert.ToUInt16(Content.Substring(156, 4), 16)) / 16383.0;
        var ytmp = Convert.ToDouble(Convert.ToUInt16(Content.Substring(188, 4), 16)) / 16383.0;

        return new Point(xtmp, ytmp);
    }

    /// <summary>
    /// The lower x, y pair
    /// </summary>
    /// <returns></returns>
    public Point ReadLowerPoint()
    {
        // Character offset 128 is word 32 and 160 is word 40, the first entries of the two eight
        // word lists read in GetCurve.
        var xtmp = Convert.ToDouble(Convert.ToUInt16(Content.Substring(128, 4), 16)) / 16383.0;
        var ytmp = Convert.ToDouble(Convert.ToUInt16(Content.Substring(160, 4), 16)) / 16383.0;

        return new Point(xtmp, ytmp);
    }

    /// <summary>
    /// Comparison method for comparing two LightSetting objects
    /// </summary>
    /// <param name="comparisonContent">the comparison object</param>
    /// <returns>true if the color values and hidden flags match</returns>
    public bool MatchesSetting(LightSetting comparisonContent)
    {
        // Coordinates are rounded to three decimals and then scaled to 16 bits so that tiny float
        // differences do not count; 0.3127 rounds to 0.313 and gives 20512. Cct, Intensity and
        // Title are not compared.
        if (((UInt16)(Math.Round(XValue, 3) * 65535.0)) != ((UInt16)(Math.Round(comparisonContent.XValue, 3) * 65535.0)) || 
            ((UInt16)(Math.Round(YValue, 3) * 65535.0)) != ((UInt16)(Math.Round(comparisonContent.YValue, 3) * 65535.0)) || 
            WhiteSpectrum != comparisonContent.WhiteSpectrum ||
            IsHidden != comparisonContent.IsHidden)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
