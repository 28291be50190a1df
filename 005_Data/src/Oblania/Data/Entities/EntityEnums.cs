namespace Oblania.Data.Entities
{
    /// <summary>Direction of an analog IO port.</summary>
    public enum eIoDirection
    {
        Input,
        Output,
        IN = Input,
        OUT = Output
    }

    /// <summary>Hardware mode of an analog IO port.</summary>
    public enum eAioHardwareConfiguration
    {
        ContactClosure,
        _0_10V,
        SeriesPullup,
        DigitalBinary,
        // The 0-10V driver, the contact closure ("CC", with its open/closed
        // state), and the input-only port with no control voltage (the setup wizard's 0-24V step).
        ZeroToTen = _0_10V,
        Voltage0to10 = _0_10V,
        VoltageConstantCurrent = ContactClosure,
        ZeroToTwentyFour = SeriesPullup,
        VoltageNoControl = SeriesPullup,
        // 008's AnalogCommandBuilder: the driver each mode drives a channel with.
        ContactClosureDriver = ContactClosure,
        ZeroToTenDriver = _0_10V,
        FourToTwentyMillampDriver = SeriesPullup
    }

    /// <summary>Whether an analog port sinks or sources current.</summary>
    public enum eSinkOrSourceMode
    {
        Sink,
        Source,
        SINK = Sink
    }

    /// <summary>Resting state of a contact closure.</summary>
    public enum eOpenOrClosedMode
    {
        Open,
        Closed,
        // A contact that rests open.
        NormallyOpen = Open,
        CLOSED = Closed
    }

    /// <summary>Dimming curve of a dimmer output.</summary>
    public enum DimCurveType
    {
        Oblania,
        Linear,
        SquareLaw,
        // 007's keypad faceplate upgrade: an X2 keypad's dimmer follows the product's own adaptive curve.
        ADAPTIVE = Oblania
    }

    /// <summary>Triac (phase) dimming setting of a lamp.</summary>
    public enum TriacType
    {
        NotSupported,
        AutoDetect,
        ForwardPhase,
        ReversePhase,
        NoDimmer,
        // 008's NetworkProvisioner (TriacMode): no triac bits (None, Normal) and three levels of its state's triac
        // bits, the first a leading-edge (forward phase) dimmer's, the others of no member of that meaning.
        None = NotSupported,
        Normal = AutoDetect,
        LeadingEdge = ForwardPhase,
        Low = LeadingEdge,
        Medium = 6,
        High = 7
    }

    /// <summary>Kind of a lamp: its form and how it is driven.</summary>
    public enum LampType
    {
        G2,
        D3,
        S38,
        Satellite,
        White,
        ColorTemperature,
        RGBW,
        Bulb,
        Downlight,
        Linear,
        HX,
        HTX,
        HTLX,
        // The lamp type of an address that is a whole device, not a lamp on a satellite's channel
        // (008's DeviceExtensions.ToDeviceParams).
        NonSatelliteLamp,
        Standard = Bulb,
        Integrated = Downlight,
        // Red, green, blue, warm and cool white (007's GroupTreeItem gives it its own node, as RGBW);
        // explicit, as a member after the aliases would take Downlight + 1.
        RGBWW = 14,
        // A lamp on a satellite's channel (DeviceGroupManager adds its emitters).
        Native = Satellite,
        // 008's DeviceExtensions: a PAR38 bulb (S38), and a floor lamp (no member of that meaning).
        Par38 = S38,
        Floor = 15,
        // 007's NetworkDeviceSynchronizer: a lamp that is the USB device itself (no discovery reset).
        USB_DEVICE,
        // 008's DemoModeConfigurator: a tunable-white lamp (ColorTemperature), a white lamp that only
        // dims (White), and a lamp dimming to off (no member of that meaning).
        Tunable = ColorTemperature,
        Dimmable = White,
        DimTo0 = 17,
        // 007's device settings: the restore state option sets a relay or a dimming lamp one by one, and a lamp on a
        // satellite's power port (a G2) with all the satellite's lamps; emergency mode sets an A19
        // or A21 bulb one by one, and a lamp on a satellite's channel with all the satellite's lamps; DALI lamps are
        // listed one by one.
        Relay,
        Dimming,
        A19,
        A21,
        DALI,
        DALILegacy,
        SatellitePowerPort = G2,
        Oblania = Satellite,
        // 007's device replacement: a color lamp is provisioned through its satellite (a lamp on a satellite's channel).
        Color = Satellite,
        // 008's firmware catalog: the lamp kind a hub's (cloud hardware's) image is looked up with, and the one
        // a device that is no lamp takes (its device type alone picks the image); explicit, as DALILegacy is 23.
        MASTER = 24,
        CCT = ColorTemperature,
        // 008's NetworkProvisioner: a mini dimmer switch, and the PAR30/BR30 and 6-inch downlight models its device
        // replacement refuses (no member of that meaning).
        Mini = 25,
        PAR30BR30 = 26,
        DL6 = 27,
        // 008's DeviceCompatibility: two lamp models it checks the connector hardware of (no member of that meaning).
        CB = 28,
        DL = 29,
        // 007's group entry's lamp kinds: a whole-device lamp of the first and
        // second generation (the S38 the service layer builds from a bulb's address, the G2), and a lamp on a satellite.
        eGen1Lamp = S38, eGen2Lamp = G2, eGen2Satellite = Satellite,
        // A lamp on a satellite's channel (no ZigBee node of its own: its satellite
        // serves it), and the white and C-Bus interface lamps that keep their own component address (no
        // member of that meaning).
        ZigBeeWhiteInterfaceLamp = Satellite,
        WhiteInterfaceLamp = 30,
        CbusInterfaceLamp = 31,
        // 008's DevicePublisher: a lamp model whose logical address a publish doesn't check (no member of that meaning).
        XN100_48 = 32
    }

    /// <summary>State of a contact closure output.</summary>
    public enum ContactClosureStates
    {
        Open,
        Closed,
        Closure = Closed,
        // A closed contact conducts, an open one isolates.
        Continuity = Closed,
        Isolated = Open
    }

    /// <summary>Function of a keypad button (also named eBeastButtonType in Keypad).</summary>
    public enum EnumKeypadButtonType
    {
        Scene,
        Power,
        Text,
        BrightnessUp,
        BrightnessDown,
        SceneInheritance,
        Lock,
        Step,
        Slider,
        VirtualSlider,
        LOAD,
        PUT_IN_SATELLITE,
        // The buttons that are pressed and that switch (their presses
        // are subscribed): the scene and power buttons.
        Press = Scene,
        Switch = Power,
        // The scene buttons (their count is the keypad's number of
        // scene buttons, they get its default content) and a published power button.
        NormalSimple = Scene,
        PowerButton = Power,
        // The 007 control screens' other button kinds (no member of that meaning above):
        // a new virtual keypad's buttons, before the keypad screen gives them a kind;
        None = 12,
        // the analog IO input's keypad buttons that press and that switch on;
        Push = 13,
        On = 14,
        // the building-code keypad's button the time trigger options look for;
        Door = 15,
        // a scene button place with no content, which the keypad screen still counts among the scene buttons;
        Blank = 16,
        // the paddle that hides the scene buttons, assigned groups as the scene buttons are;
        DimmerPaddle = 17,
        // a published intensity button, shown as such on the keypad screen.
        IntensityButton = 18,
        // A button toggling its master group on and off (the power button), and
        // one toggling a show's schedule (no member of that meaning above).
        ToggleButton = Power,
        ScheduleToggleButton = 19,
        // The buttons whose scene's groups join the keypad's master group: the
        // scene (style) button and the one that toggles (as KeypadLogicBuilder's Press and Switch).
        Style = Scene,
        StyleToggle = Power,
        // The buttons of the keypads in the hubs' data model: a scene button, recalling its
        // trigger's content on its master group; a button switching on, one raising and lowering, one fading to its
        // preset intensity and one toggling the shows' schedule; and a button switching its master group off (no
        // member of that meaning above).
        MasterRaiseLower = Scene,
        ON = On,
        RaiseLower = Slider,
        PresetFade = IntensityButton,
        ScheduleAll = ScheduleToggleButton,
        OFF = 20
    }

    /// <summary>Faceplate layout of a keypad.</summary>
    public enum eBeastKeyPadtype
    {
        Scenes0,
        Custom,
        Simple,
        SimpleLock,
        VerboseLock,
        StepLock,
        VirtualXCI,
        Power1,
        Simple1,
        Simple2,
        Simple3,
        Simple4,
        // The faceplate 008's DeviceExtensions compares a keypad of the default type as.
        LK8,
        // 008's NetworkProvisioner: a four-button X2 faceplate, and a keypad whose faceplate is not yet read or is
        // missing (no member of that meaning).
        X2FourButton = Simple4,
        Unknown = 14,
        None = 15,
        // 007's keypad button screen: an X2 faceplate whose intensity buttons are one part of a cascaded set of buttons
        // across linked keypads (no member of that meaning above).
        Cascaded = 16,
        // KeypadLogicBuilder: the Tangent V2 faceplate, which is configured in programming mode, never
        // powers down and gets no added power action.
        KI_BUTTON_TANGENT_V2 = 17,
        // 007's keypad faceplate upgrade: a faceplate whose buttons take double clicks, initialized again below
        // faceplate firmware 1.3.3 (no member of that meaning above).
        DoubleClick = 18
    }

    /// <summary>How a time trigger entry enables its shows.</summary>
    public enum TimeTriggerEnableMode
    {
        SHOW_WITH_GRP,
        RUN_ALWAYS,
        AUTO_DISABLE,
        ShowsEnableGroup = SHOW_WITH_GRP,
        TRIGGERSEQUENCESTORUN = SHOW_WITH_GRP,
        SPECIFIC_SHOWS = SHOW_WITH_GRP,
        ContinuousMode = RUN_ALWAYS,
        OneShotPlay = AUTO_DISABLE
    }

    /// <summary>Marks an entity whose properties light content can set.</summary>
    public interface IContentProperty
    {
    }
}
