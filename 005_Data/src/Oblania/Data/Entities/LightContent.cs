/*
 * Holds one piece of lighting content, such as a colour scene, a show, a dimming curve or a
 * compound command, synced as JSON, with helpers that turn it into display colours and parse curve
 * data. For scenes the colour lives in CCT or in the XValue/YValue chromaticity pair.
 * GetDisplayColor converts that colour to an RGB hex string through LuminanceConverter and, as a
 * side effect, picks a contrasting foreground colour that the brush methods wrap for WPF. For
 * dimming curves, Content is a run of four-hex-digit 16-bit tokens that the curve and point
 * methods slice by token index.
 */
using Newtonsoft.Json;
using Oblania.Utils.ColorUtility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Oblania.Data.Entities
{
    [JsonObject(MemberSerialization.OptIn)]
    public class LightContent : UpdatableItem, ISyncable
    {
        // RGBWCustom: a scene's own colour content (sent as a plain lamp state).
        public enum ContentTypes { Scene = 1, Show = 2, DimmingCurve = 3, CompoundCommand = 4, Curve = DimmingCurve, RGBWCustom = Scene };

        private double _intensity = 0d;
        private string _foregroundColor;
        private string _title;
        private string _content;
        private string _shortDescription;
        private string _description;
        private ContentTypes _contentType;
        private int _cct;
        private int _whiteSpectrum;
        private double _xValue;
        private double _yValue;
        private int _displayOrder;

        private IList<LightContentCategory> _lightContentCategories;

        private bool _public = false;
        private bool _isActive;
        private bool _isOn = false;

        private IList<InstallationType> _installationTypes;

        [JsonProperty("title")]
        public virtual string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        [JsonProperty("content", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        [JsonProperty("short_description", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string ShortDescription
        {
            get { return _shortDescription; }
            set { _shortDescription = value; }
        }

        [JsonProperty("description", NullValueHandling = NullValueHandling.Ignore)]
        public virtual string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [JsonProperty("content_type", NullValueHandling = NullValueHandling.Ignore)]
        public ContentTypes ContentType
        {
            get { return _contentType; }
            set { _contentType = value; }
        }

        [JsonProperty("cct")]
        public virtual int CCT
        {
            get { return _cct; }
            set { _cct = value; }
        }

        [JsonProperty("white_spectrum")]
        public virtual int WhiteSpectrum
        {
            get { return _whiteSpectrum; }
            set { _whiteSpectrum = value; }
        }

        [JsonProperty("x_value")]
        public virtual double XValue
        {
            get { return _xValue; }
            set { _xValue = value; }
        }

        [JsonProperty("y_value")]
        public virtual double YValue
        {
            get { return _yValue; }
            set { _yValue = value; }
        }

        [JsonProperty("intensity")]
        public virtual double Intensity
        {
            get { return _intensity; }
            set { _intensity = value; }
        }

        [JsonProperty("display_order", NullValueHandling = NullValueHandling.Ignore)]
        public virtual int DisplayOrder
        {
            get { return _displayOrder; }
            set { _displayOrder = value; }
        }

        [JsonIgnore]
        public IList<LightContentCategory> LightContentCategories
        {
            get { return _lightContentCategories; }
            set { _lightContentCategories = value; }
        }

        [JsonProperty("is_public")]
        public virtual bool IsPublic
        {
            get { return _public; }
            set { _public = value; }
        }

        [JsonProperty("is_active")]
        public virtual bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        [JsonIgnore]
        public virtual bool IsOn
        {
            get { return _isOn; }
            set { _isOn = value; }
        }

        [JsonIgnore]
        public IList<InstallationType> InstallationTypes
        {
            get { return _installationTypes; }
            set { _installationTypes = value; }
        }

        /// <summary>
        /// New content defaults to a Scene with empty category and installation-type lists.
        /// </summary>
        public LightContent() 
        {
            ContentType = ContentTypes.Scene;
            LightContentCategories = new List<LightContentCategory>();
            InstallationTypes = new List<InstallationType>();
        }

        public LightContent(LightContent lightContent)
        {
            // The copy gets fresh empty lists instead of the source's lists, and DisplayOrder,
            // IsPublic, IsActive and IsOn are not copied, so they keep their defaults.
            LightContentCategories = new List<LightContentCategory>();
            InstallationTypes = new List<InstallationType>();
            CCT = lightContent.CCT;
            Content = lightContent.Content;
            ContentType = lightContent.ContentType;
            Description = lightContent.Description;
            Intensity = lightContent.Intensity;
            ShortDescription = lightContent.ShortDescription;
            Title = lightContent.Title;
            WhiteSpectrum = lightContent.WhiteSpectrum;
            XValue = lightContent.XValue;
            YValue = lightContent.YValue;
        }
        
        private static string _xenon = "000100010001012c03200546071c07fa07fc07ff07ffffff0020003000960310122a4eae7e647fff7fff001900190019007200ea02d708991c4c7fff7fffffff25ae2505242d2357220420d31ea71e8418f6199419b51a3f1a511aab1a751a7d";

        public static string Xenon()
        {
            return _xenon;
        }

        public string GetDisplayColor
        {
            get
            {
                if (ContentType == ContentTypes.Scene)
                {
                    // A non-zero CCT overrides the stored chromaticity: the white point for that
                    // temperature is written back into XValue and YValue, so reading this getter
                    // changes the object.
                    if (CCT != 0)
                    {
                        var tmpPoint = LuminanceConverter.CalculateWhiteColor(CCT, 0);
                        XValue = tmpPoint.X;
                        YValue = tmpPoint.Y;
                    }
                    double r = 0;
                    double g = 0;
                    double b = 0;
                    // r, g and b are filled by reference. The casts below truncate toward zero,
                    // and each channel becomes two uppercase hex digits, so 255, 128 and 0 give
                    // "#FF8000".
                    LuminanceConverter.ConvertXYToDisplayColor(new Point { X = XValue, Y = YValue }, ref r, ref g, ref b);
                    int red = (int)r;
                    int green = (int)g;
                    int blue = (int)b;
                    // Weighted brightness picks the text colour. White (255,255,255) gives
                    // sqrt(255²×1.0)=255, which is at least 130, so the text is dark grey; black
                    // gives 0, so the text is near-white.
                    int luminance = (int)Math.Sqrt(r * r * .241 + g * g * .691 + b * b * .068);
                    _foregroundColor = luminance < 130 ? "#FFF9F9F9" : "#FF4F4F4F";

                    return "#" + red.ToString("X2") + green.ToString("X2") + blue.ToString("X2");
                }
                else
                {
                    // All content that is not a scene shows a fixed light background with dark
                    // text.
                    _foregroundColor = "#FF4F4F4F";

                    return "#FFFFC7A0";
                }
            }
        }

        /// <summary>
        /// Reading GetDisplayColor here also sets the foreground colour.
        /// </summary>
        public SolidColorBrush GetBackgroundBrush()
        {
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString(GetDisplayColor));
        }

        /// <summary>
        /// The foreground colour is set only by reading GetDisplayColor, so call GetDisplayColor or
        /// GetBackgroundBrush before this.
        /// </summary>
        public SolidColorBrush GetForegroundBrush()
        {
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString(GetForegroundColor));
        }

        public string GetForegroundColor
        {
            get { return _foregroundColor; }
        }

        public override string ToString()
        {
            return Title ?? "No title was specified";
        }
            
       	public CCTDefinition DimCurveContent()
		{
			var myResult = new DimCurveChan();
			// For any other content type, the DimCurveChan is wrapped without being filled.
			if (ContentType == ContentTypes.DimmingCurve)
			{
		    		// Tokens 0–11 fill the curve and tokens 12–20 fill the fixed values. Each
		    		// token is four characters parsed as an unsigned 16-bit base-16 number, so
		    		// "00ff" gives 255.
		    		for (int i=0; i<12; i++)
		    		{
						var myToken = Content.Substring(i*4, 4);
				  		 	myResult.dimmingCurve[i] = Convert.ToUInt16(myToken, 16);	
		    		}
		    		
		     		for(int i=0; i<9; i++)
		     		{
						var myToken = Content.Substring((i+12)*4, 4);
				  		 	myResult.fixedValues[i] = Convert.ToUInt16(myToken, 16);	
		    		}
			}
			return new CCTDefinition(myResult);
		}	
        public DtwDefinition DtwCurveContent()
		{
			var myResult = new DimDtwChan();
			if (ContentType == ContentTypes.DimmingCurve)
			{
			    	// The cool curve is tokens 21–31, warm is 32–39 and start values are 40–47, so
			    	// Content needs at least 48 tokens (192 characters). Shorter text makes
			    	// Substring throw ArgumentOutOfRangeException.
			    	for (int i=0; i<11; i++)
			       	{
						var myToken = Content.Substring((i+21)*4, 4);
				  		 	myResult.dtwCurveCool[i] = Convert.ToUInt16(myToken, 16);	
		    		}
		    		
			    	for (int i=0; i<8; i++)
			       	{
						var myToken = Content.Substring((i+32)*4, 4);
				  		 	myResult.dtwCurveWarm[i] = Convert.ToUInt16(myToken, 16);	
		    		}
		    		
 			    	for(int i=0; i<8; i++)
			   		{
						var myToken = Content.Substring((i+40)*4, 4);
				  		 	myResult.dtwStart[i] = Convert.ToUInt16(myToken, 16);	
		    		}
			}
			return new DtwDefinition(myResult);
		}
		public Point DtwStartXYPoint()
		{
			// Reads token 39 (the last warm entry) and token 47 (the last start entry) and divides
			// each by 16383, so "3fff" maps to 1.0. Unlike the curve methods, this does not check
			// ContentType.
			var myDouble1 = Convert.ToDouble(Convert.ToUInt16(Content.Substring(39*4, 4), 16) / 16383.0);
			var myDouble2 = Convert.ToDouble(Convert.ToUInt16(Content.Substring(47*4, 4), 16) / 16383.0);
			return new Point(myDouble1, myDouble2);
		}
		public Point DtwEndXYPoint()
		{
    		// The end point uses token 32 (the first warm entry) and token 40 (the first start
    		// entry), scaled the same way.
    		var myDouble1 = Convert.ToDouble(Convert.ToUInt16(Content.Substring(32*4, 4), 16) / 16383.0);
			var myDouble2 = Convert.ToDouble(Convert.ToUInt16(Content.Substring(40*4, 4), 16) / 16383.0);
			return new Point(myDouble1, myDouble2);
		}
        
        public bool IsColorPointEqual(LightContent content)
        {
            // Coordinates are compared after rounding to three decimals and scaling by 65535. For
            // example, 0.3127 rounds to 0.313, times 65535 is 20512.455, truncated to 20512, so
            // values that differ only past the third decimal match. WhiteSpectrum and IsOn must
            // match exactly, and CCT and Intensity are not compared.
            if(((UInt16)(Math.Round(XValue, 3) * 0xFFFF) != (UInt16)(Math.Round(content.XValue, 3) * 0xFFFF))
              || (UInt16)(Math.Round(YValue, 3) * 0xFFFF) != (UInt16)(Math.Round(content.YValue, 3) * 0xFFFF)
              || WhiteSpectrum != content.WhiteSpectrum
              || IsOn != content.IsOn)
               return false;

            return true;
        }
    }
}
