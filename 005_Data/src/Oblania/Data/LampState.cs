using System;

namespace Oblania.Data;

#region Class LampState
/// <summary>
/// Holds one lamp's channel levels as 16-bit values, whatever the fixture's bit size. Narrowing to
/// 8 bits happens only when a command is built.
/// </summary>
public class LampState : Entity, IEntity
{
    /// <summary>
    /// Nothing in this class checks against this limit, and channel access is bounded only by the
    /// fixture type's mapping.
    /// </summary>
    public const int ChannelLimit = 6;

    private Oblania.Controller.Helpers.DmxFixtureTypes profile;
    private System.UInt16 fadeRateSeconds;
    private System.UInt16 red;
    private System.UInt16 green;
    private System.UInt16 blue;
    private System.UInt16 white;
    private System.UInt16 amber;
    private System.UInt16 intensity;
    private System.UInt16 cct;
    private System.UInt16 duv;
    private System.UInt16 fadeTime;
    private System.UInt16 x;
    private System.UInt16 y;
    private System.UInt16 vibrancy;


    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="LampState"/> class.
    /// </summary>
    public LampState()
    {
        // The default fixture type decides which channels the indexer maps, so until Profile is
        // set, indexing follows that default.
        Profile = default(Oblania.Controller.Helpers.DmxFixtureTypes);
        FadeRateSeconds = 0;
    }

    #endregion Constructor

    #region Properties
    /// <summary>
    /// Profile is still read by every indexer access, so changing or removing it changes channel
    /// mapping.
    /// </summary>
    [System.Obsolete]
    [Newtonsoft.Json.JsonProperty("profile")]
    public virtual Oblania.Controller.Helpers.DmxFixtureTypes Profile
    {
        get { return profile; }
        set { profile = value; }
    }

    /// <summary>
    /// Gets or sets the fade rate.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("fade_rate_seconds")]
    public System.UInt16 FadeRateSeconds
    {
        get { return fadeRateSeconds; }
        set { fadeRateSeconds = value; }
    }

    /// <summary>
    /// Gets the DMX level associated with the given DMX fixture channel.
    /// </summary>
    /// <param name="key">Specifies the DMX fixture channel being accessed.</param>
    /// <returns>The DMX level of the specified channel.</returns>
    [System.Runtime.CompilerServices.IndexerName("ChannelLevel")]
    public System.UInt16 this[int key]
    {
        get { return GetOrSetChannel(false, key); }
        set { GetOrSetChannel(true, key, value); }
    }

    /// <summary>
    /// Gets or sets the Red channel.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("red")]
    public virtual System.UInt16 Red
    {
        get { return red; }
        set { red = value; }
    }

    /// <summary>
    /// Gets or sets the Green channel.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("green")]
    public virtual System.UInt16 Green
    {
        get { return green; }
        set { green = value; }
    }

    /// <summary>
    /// Gets or sets the Blue channel.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("blue")]
    public virtual System.UInt16 Blue
    {
        get { return blue; }
        set { blue = value; }
    }

    /// <summary>
    /// Gets or sets the White channel.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("white")]
    public virtual UInt16 White
    {
        get { return white; }
        set { white = value; }
    }

    /// <summary>
    /// Gets or sets the Amber channel.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("amber")]
    public virtual UInt16 Amber
    {
        get { return amber; }
        set { amber = value; }
    }

    /// <summary>
    /// Gets or sets the Intensity channel.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("intensity")]
    public virtual UInt16 Intensity
    {
        get { return intensity; }
        set { intensity = value; }
    }

    /// <summary>
    /// Gets or sets the CCT channel.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("cct")]
    public virtual UInt16 Cct
    {
        get { return cct; }
        set { cct = value; }
    }

    /// <summary>
    /// Gets or sets the Duv (green-magenta) color offset.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("duv")]
    public virtual UInt16 Duv
    {
        get { return duv; }
        set { duv = value; }
    }

    /// <summary>
    /// Gets or sets the fade_time.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("fade_time")]
    public virtual UInt16 FadeTime
    {
        get { return fadeTime; }
        set { fadeTime = value; }
    }

    /// <summary>
    /// Gets or sets the X channel.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("x")]
    public virtual UInt16 X
    {
        get { return x; }
        set { x = value; }
    }

    /// <summary>
    /// Gets or sets the Y channel.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("y")]
    public virtual UInt16 Y
    {
        get { return y; }
        set { y = value; }
    }

    /// <summary>
    /// Gets or sets the Vibrancy channel.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("vibrancy")]
    public virtual UInt16 Vibrancy
    {
        get { return vibrancy; }
        set { vibrancy = value; }
    }
    #endregion

    #region Members

    /// <summary>
    /// Copies the specified state.
    /// </summary>
    /// <param name="state">The state.</param>
    public void CopyFrom(LampState state)
    {
        FadeRateSeconds = state.FadeRateSeconds;
        Red = state.Red;
        Green = state.Green;
        Blue = state.Blue;
        White = state.White;
        Amber = state.Amber;
        Intensity = state.Intensity;
        Cct = state.Cct;
        Duv = state.Duv;
        FadeTime = state.FadeTime;
        X = state.X;
        Y = state.Y;
        Vibrancy = state.Vibrancy;
    }

    /// <summary>
    /// Gets or sets the red value, which will be assigned if performWrite==true.
    /// </summary>
    /// <param name="performWrite"></param>
    /// <param name="value"></param>
    private UInt16 GetOrSetRed(bool performWrite, UInt16 value)
    {
        if (performWrite)
        {
            Red = value;
        }
        return Red;
    }

    /// <summary>
    /// Gets or sets the green value, which will be assigned if performWrite==true.
    /// </summary>
    /// <param name="performWrite"></param>
    /// <param name="value"></param>
    private UInt16 GetOrSetGreen(bool performWrite, UInt16 value)
    {
        if (performWrite)
        {
            Green = value;
        }
        return Green;
    }

    /// <summary>
    /// Gets or sets the blue value, which will be assigned if performWrite==true.
    /// </summary>
    /// <param name="performWrite"></param>
    /// <param name="value"></param>
    private UInt16 GetOrSetBlue(bool performWrite, UInt16 value)
    {
        if (performWrite)
        {
            Blue = value;
        }
        return Blue;
    }

    /// <summary>
    /// Gets or sets the white value, which will be assigned if performWrite==true.
    /// </summary>
    /// <param name="performWrite"></param>
    /// <param name="value"></param>
    private UInt16 GetOrSetWhite(bool performWrite, UInt16 value)
    {
        if (performWrite)
        {
            White = value;
        }
        return White;
    }

    /// <summary>
    /// Gets or sets the amber value, which will be assigned if performWrite==true.
    /// </summary>
    /// <param name="performWrite"></param>
    /// <param name="value"></param>
    private UInt16 GetOrSetAmber(bool performWrite, UInt16 value)
    {
        if (performWrite)
        {
            Amber = value;
        }
        return Amber;
    }

    /// <summary>
    /// Gets or sets the intensity value, which will be assigned if performWrite==true.
    /// </summary>
    /// <param name="performWrite"></param>
    /// <param name="value"></param>
    private UInt16 GetOrSetIntensity(bool performWrite, UInt16 value)
    {
        if (performWrite)
        {
            Intensity = value;
        }
        return Intensity;
    }

    /// <summary>
    /// Gets or sets the cct value, which will be assigned if performWrite==true.
    /// </summary>
    /// <param name="performWrite"></param>
    /// <param name="value"></param>
    private UInt16 GetOrSetCct(bool performWrite, UInt16 value)
    {
        if (performWrite)
        {
            Cct = value;
        }
        return Cct;
    }

    /// <summary>
    /// Gets or sets the duv value, which will be assigned if performWrite==true.
    /// </summary>
    /// <param name="performWrite"></param>
    /// <param name="value"></param>
    private UInt16 GetOrSetDuv(bool performWrite, UInt16 value)
    {
        if (performWrite)
        {
            Duv = value;
        }
        return Duv;
    }

    /// <summary>
    /// Gets or sets the vibrancy value, which will be assigned if performWrite==true.
    /// </summary>
    /// <param name="performWrite"></param>
    /// <param name="value"></param>
    private UInt16 GetOrSetVibrancy(bool performWrite, UInt16 value)
    {
        if (performWrite)
        {
            Vibrancy = value;
        }
        return Vibrancy;
    }

    /// <summary>
    /// Gets or sets the x value, which will be assigned if performWrite==true.
    /// </summary>
    /// <param name="performWrite"></param>
    /// <param name="value"></param>
    private UInt16 GetOrSetX(bool performWrite, UInt16 value)
    {
        if (performWrite)
        {
            X = value;
        }
        return X;
    }

    /// <summary>
    /// Gets or sets the y value, which will be assigned if performWrite==true.
    /// </summary>
    /// <param name="performWrite"></param>
    /// <param name="value"></param>
    private UInt16 GetOrSetY(bool performWrite, UInt16 value)
    {
        if (performWrite)
        {
            Y = value;
        }
        return Y;
    }

    /// <summary>
    /// Gets or sets the Fade Time (aka transition fade rate), which will be assigned if performWrite==true.
    /// </summary>
    /// <param name="performWrite"></param>
    /// <param name="value"></param>        
    private UInt16 GetOrSetFadeTime(bool performWrite, UInt16 value)
    {
        if (performWrite)
        {
            FadeTime = value;
        }
        return FadeTime;
    }

    /// <summary>
    /// Gets or sets the state value associated with the given DMX fixture channel, if performWrite==true
    /// </summary>
    /// <param name="performWrite">If true, causes assignment of state value.</param>
    /// <param name="channel">The DMX fixture channel.</param>
    /// <param name="value">Value assigned if performWrite==true.</param>
    /// <returns></returns>
    private UInt16 GetOrSetChannel(bool performWrite, int channel, UInt16 value = 0x0000)
    {
        UInt16 result = 0;                                                       // Initialize return.
        // The channel count depends on Profile, so indexing reads the stored profile and not the
        // fixture type passed to BuildLampState. When the count is zero, lastChannel is -1 and no
        // channel can match the fade-rate test.
        int lastChannel = ChannelFormatHelper.GetChannelCount(Profile) - 1;         // Position of last channel.
        
        // Handle the FADERATE channel option, which maps to the fade time.
        if (channel == lastChannel && ChannelFormatHelper.HasFadeRateChannel(Profile))
        {
            return 
                GetOrSetFadeTime(performWrite, 
                    value);                     // Assigns this value if performWrite==true (otherwise no assignment occurs).
        }
        
        DeviceFamilies.DmxFixtureType fixtureType = ChannelFormatHelper.GetFixtureType(Profile);
        // Channel numbers outside a type's list, negative numbers, and unknown fixture types fall
        // through. A write is then ignored and 0 is returned, with no exception.
        switch (fixtureType) {
            // RGB
            case DeviceFamilies.DmxFixtureType.Rgb:
                switch (channel) {
                    case 0: // RED
                        result = GetOrSetRed(performWrite, value);
                        break;
                    case 1: // GREEN
                        result = GetOrSetGreen(performWrite, value);
                        break;
                    case 2: // BLUE
                        result = GetOrSetBlue(performWrite, value);
                        break;
                }
                break;

            // RGBW + INTENSITY
            case DeviceFamilies.DmxFixtureType.RgbwIntensity:
                switch (channel)
                {
                    case 0: // RED
                        result = GetOrSetRed(performWrite, value);
                        break;
                    case 1: // GREEN
                        result = GetOrSetGreen(performWrite, value);
                        break;
                    case 2: // BLUE
                        result = GetOrSetBlue(performWrite, value);
                        break;
                    case 3: // WHITE
                        result = GetOrSetWhite(performWrite, value);
                        break;
                    case 4: // INTENSITY
                        result = GetOrSetIntensity(performWrite, value);
                        break;
                }
                break;
                
            // RGBA + INTENSITY
            case DeviceFamilies.DmxFixtureType.RgbaIntensity:
                switch (channel)
                {
                    case 0: // RED
                        result = GetOrSetRed(performWrite, value);
                        break;
                    case 1: // GREEN
                        result = GetOrSetGreen(performWrite, value);
                        break;
                    case 2: // BLUE
                        result = GetOrSetBlue(performWrite, value);
                        break;
                    case 3: // AMBER
                        result = GetOrSetAmber(performWrite, value);
                        break;
                    case 4: // INTENSITY
                        result = GetOrSetIntensity(performWrite, value);
                        break;
                }
                break;

            // RGB + INTENSITY
            case DeviceFamilies.DmxFixtureType.RgbIntensity:
                switch (channel)
                {
                    case 0: // RED
                        result = GetOrSetRed(performWrite, value);
                        break;
                    case 1: // GREEN
                        result = GetOrSetGreen(performWrite, value);
                        break;
                    case 2: // BLUE
                        result = GetOrSetBlue(performWrite, value);
                        break;
                    case 3: // INTENSITY
                        result = GetOrSetIntensity(performWrite, value);
                        break;
                }
                break;

            // RGBW
            case DeviceFamilies.DmxFixtureType.Rgbw:
                switch (channel)
                {
                    case 0: // RED
                        result = GetOrSetRed(performWrite, value);
                        break;
                    case 1: // GREEN
                        result = GetOrSetGreen(performWrite, value);
                        break;
                    case 2: // BLUE
                        result = GetOrSetBlue(performWrite, value);
                        break;
                    case 3: // WHITE
                        result = GetOrSetWhite(performWrite, value);
                        break;
                }
                break;

            // RGBA
            case DeviceFamilies.DmxFixtureType.Rgba:
                switch (channel)
                {
                    case 0: // RED
                        result = GetOrSetRed(performWrite, value);
                        break;
                    case 1: // GREEN
                        result = GetOrSetGreen(performWrite, value);
                        break;
                    case 2: // BLUE
                        result = GetOrSetBlue(performWrite, value);
                        break;
                    case 3: // AMBER
                        result = GetOrSetAmber(performWrite, value);
                        break;
                }
                break;

            // X, Y, INTENSITY, VIBRANCY
            case DeviceFamilies.DmxFixtureType.XyIntensityVibrancy:
                switch (channel)
                {
                    case 0:
                        result = GetOrSetX(performWrite, value);         // X
                        break;
                    case 1:
                        result = GetOrSetY(performWrite, value);         // Y
                        break;
                    case 2:
                        result = GetOrSetIntensity(performWrite, value);         // INTENSITY
                        break;
                    case 3:
                        result = GetOrSetVibrancy(performWrite, value);         // VIBRANCY
                        break;
                }
                break;

            // CCT, DUV, INTENSITY, VIBRANCY
            case DeviceFamilies.DmxFixtureType.CctDuvIntensityVibrancy:
            	switch (channel)
                {
                    case 0:
                        result = GetOrSetCct(performWrite, value);         // CCT
                        break;
                    case 1:
                        result = GetOrSetDuv(performWrite, value);         // DUV
                        break;
                    case 2:
                        result = GetOrSetIntensity(performWrite, value);         // INTENSITY
                        break;
                    case 3:
                        result = GetOrSetVibrancy(performWrite, value);         // VIBRANCY
                        break;
                }
                break;

            // CCT, INTENSITY, VIBRANCY
            case DeviceFamilies.DmxFixtureType.CctIntensityVibrancy:  
            	switch (channel)
                {
                    case 0:
                        result = GetOrSetCct(performWrite, value);         // CCT
                        break;
                    case 1:
                        result = GetOrSetIntensity(performWrite, value);         // INTENSITY
                        break;
                    case 2:
                        result = GetOrSetVibrancy(performWrite, value);         // VIBRANCY
                        break;
                }
                break;

            // CCT, DUV, INTENSITY
            case DeviceFamilies.DmxFixtureType.CctDuvIntensity:
                switch (channel) {
                    case 0:
                        result = GetOrSetCct(performWrite, value);         // CCT
                        break;
                    case 1:
                        result = GetOrSetDuv(performWrite, value);         // DUV
                        break;
                    case 2:
                        result = GetOrSetIntensity(performWrite, value);         // INTENSITY
                        break;
                }
                break;

            // CCT, INTENSITY
            case DeviceFamilies.DmxFixtureType.CctIntensity:
                switch (channel)
                {
                    case 0:
                        result = GetOrSetCct(performWrite, value);         // CCT
                        break;
                    case 1:
                        result = GetOrSetIntensity(performWrite, value);         // INTENSITY
                        break;
                }
                break;

            // CCT, VIBRANCY
            case DeviceFamilies.DmxFixtureType.CctVibrancy:
                switch (channel)
                {
                    case 0:
                        result = GetOrSetCct(performWrite, value);         // CCT
                        break;
                    case 1:
                        result = GetOrSetVibrancy(performWrite, value);         // VIBRANCY
                        break;
                }
                break;

            // INTENSITY, VIBRANCY
            case DeviceFamilies.DmxFixtureType.IntensityVibrancy:
                switch (channel)
                {
                    case 0:
                        result = GetOrSetIntensity(performWrite, value);         // INTENSITY
                        break;
                    case 1:
                        result = GetOrSetVibrancy(performWrite, value);         // VIBRANCY
                        break;
                }
                break;

            // CCT
            case DeviceFamilies.DmxFixtureType.Cct:
                switch (channel)
                {
                    case 0:
                        result = GetOrSetCct(performWrite, value);         // CCT
                        break;
                }
                break;

            // VIBRANCY
            case DeviceFamilies.DmxFixtureType.Vibrancy:
                switch (channel)
                {
                    case 0:
                        result = GetOrSetVibrancy(performWrite, value);         // VIBRANCY
                        break;
                }
                break;
            
            // INTENSITY
            case DeviceFamilies.DmxFixtureType.Intensity:
            // The multi-intensity and dimmer types expose only channel 0. Any further channels on
            // these fixtures read as 0 and ignore writes.
            case DeviceFamilies.DmxFixtureType.IntensityX2:
            case DeviceFamilies.DmxFixtureType.IntensityX4:
            case DeviceFamilies.DmxFixtureType.Dimmer:
                switch (channel)
                {
                    case 0:
                        result = GetOrSetIntensity(performWrite, value);         // INTENSITY
                        break;
                }
                break;
        }

        return result;
    }

    /// <summary>
    /// Returns the command protocol that is equivalent to this LampState.
    /// </summary>
    public LampStateCommand BuildLampState(
        DeviceFamilies.SetLampStateOptions     options,             
        Oblania.Controller.Helpers.DmxFixtureTypes           fixtureTypes)
    {
        DeviceFamilies.DmxBitSize bitSize = default(DeviceFamilies.DmxBitSize);
        DeviceFamilies.DmxFixtureType fixtureType = default(DeviceFamilies.DmxFixtureType);
        DeviceFamilies.DmxOptions dmxOptions = default(DeviceFamilies.DmxOptions);

        ChannelFormatHelper.Decompose(fixtureTypes, ref bitSize, ref fixtureType, ref dmxOptions);

        LampStateData data = new LampStateData();
        uint fadeRate;

        // Stored levels are 16-bit. For 8-bit fixtures each level is divided by 256 to keep only
        // the high byte, so 0xFFFF becomes 255 and 0x80FF becomes 128. For 16-bit fixtures the
        // divisor is 1 and levels pass through unchanged.
        ushort divisor = (ushort)((bitSize == DeviceFamilies.DmxBitSize.Bits16)
            ? 1
            : 256);

        data.Red = (ushort)(Red / divisor);
        data.Green = (ushort)(Green / divisor);
        data.Blue = (ushort)(Blue / divisor);
        data.White = (ushort)(White / divisor);
        data.Amber = (ushort)(Amber / divisor);
        data.Intensity = (ushort)(Intensity / divisor);
        data.Cct = (ushort)(Cct / divisor);
        data.Duv = (ushort)(Duv / divisor);
        // FadeTime is scaled like a channel level here, so for 8-bit fixtures it loses its low
        // byte. When the fixture has no fade-rate channel, the value set further down replaces
        // this one.
        data.FadeTime = (ushort)(FadeTime / divisor);
        data.X = (ushort)(X / divisor);
        data.Y = (ushort)(Y / divisor);
        data.Vibrancy = (ushort)(Vibrancy / divisor);

        // Determine fade rate.
        if (!ChannelFormatHelper.HasFadeRateChannel(fixtureTypes))  // If no explicit fade rate channel is provided...
        {
            fadeRate = FadeRateSeconds;            // ...use builtin fade rate provided in the LampState object.
            if (bitSize == DeviceFamilies.DmxBitSize.Bits16)
            {
                // For 16-bit fixtures the seconds value is multiplied by ten, so 5 seconds is sent
                // as 50. The result is cast to ushort, so anything above 6553 seconds wraps.
                fadeRate *= 10;
            }
            data.FadeTime = (ushort)fadeRate;     // Assign fade ramp rate to command options record.
        }

        // Determine command options
        byte commandOptions = (byte)0x01;
        // The low bit is always set. Each bit of the options value is inverted and shifted up one
        // place, so an option flag that is set ends up as a cleared bit in the command byte. The
        // cast to byte drops whatever shifts past bit 7, so only the low seven option bits
        // survive.
        commandOptions |= (byte)(~(byte)(options) << 1);

        return new LampStateCommand(
            new DmxFixtureSpec(fixtureType, bitSize, dmxOptions),
            data,
            0u,
            commandOptions);
    }

    public LampStateData BuildLampStateData(
        DeviceFamilies.SetLampStateOptions     options, 
        Oblania.Controller.Helpers.DmxFixtureTypes           fixtureTypes)
    {
        // This builds the full command and returns only its data part, so it applies the same
        // scaling and fade-rate rules.
        return BuildLampState(options, fixtureTypes).StateData;
    }

    #endregion Members
}
#endregion Class LampState
