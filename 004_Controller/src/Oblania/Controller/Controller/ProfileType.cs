/*
 * Numbered codes for analog profile modes and for kinds of time trigger entry, with no methods or
 * state. AnalogProfile values 0 to 32 each carry a Description attribute from
 * System.ComponentModel that holds a display label. Later members have no label and mostly take
 * implicit values. Many members are aliases that share a number with another member, so a stored
 * number maps back to a name only up to those aliases.
 */
using System.ComponentModel;

namespace Oblania.Controller.Controller
{
    /// <summary>
    /// Oblania profile and cluster types
    /// </summary>
    public enum AnalogProfile 
    {
        [Description("Master Intensity")]
        MasterI = 0,
        [Description("RGB - Red, Green, Blue")]
        RGB = 1,
        [Description("RGBI - Red, Green, Blue, Intensity")]
        RGBI = 2,
        [Description("RGBW - Red, Green, Blue, White")]
        RGBW = 3,
        [Description("CCT (2000K-10000K)")]
        Cct = 4,
        [Description("CCTI (2000K-10000K, Intensity)")]
        Ccti = 5,
        [Description("CCTDuvI (2000K-10000K, Tint, Intensity)")]
        CctDuvI = 6,
        [Description("Photocell Mode")]
        Photocell = 7,
        [Description("Occupancy Mode (Configure 2 scenes)")]
        OccupancyMode = 8,
        [Description("Vacancy Mode (Configure 1 scene)")]
        VacancyMode = 9,
        [Description("1:1 Mode (Recall 2 scenes)")]
        OneToOne = 10,
        [Description("2 Port Linked Mode (Recall 4 scenes)")]
        TwoPortLinked = 11,
        [Description("3 Port Linked Mode (Recall 8 scenes)")]
        ThreePortLinked = 12,
        [Description("4 Port Linked Mode (Recall 16 scenes)")]
        FourPortLinked = 13,
        [Description("Vibrancy")]
        Vibrancy = 14,
        [Description("IV")]
        IV = 15,
        [Description("CCTV")]
        CctV = 16,
        [Description("CCTIV")]
        CctIV = 17,
        [Description("CCTDuvIV")]
        CctDuvIV = 18,
        [Description("XYIV")]
        XYIV = 19,
        [Description("Intensity")]
        Intensity = 20,
        [Description("1:1 Mode")]
        OneToOneOutput = 21,
        [Description("Emergency Mode")]
        EmergencyMode = 22,
        [Description("Master Intensity On/Off Triggers")]
        MasterBrightnessOnOff = 23,
        [Description("Master Intensity Off Trigger")]
        MasterBrightnessOff = 24,
        [Description("Oblania Dimming Photocell")]
        ObvavanDimmingPhotocell = 25,
        [Description("Oblania Dimming Photocell (Master Intensity)")]
        ObvavanDimmingPhotocellMasterIntensity = 26,
        [Description("Vacancy Mode (Linked to Keypad)")]
        VacancyModeLinkedToKeypad = 27,
        [Description("0-10V + CC")]
        GangedOutput = 28, 
        [Description("0-10V + Oblania Power Pack")]
        GangedOutputPlusOblaniaPowerPack = 29, 
        [Description("Oblania Power Pack Mode")]
        OblaniaPowerPack = 30,
        [Description("Occupancy Mode (Linked to Keypad)")]
        OccupancyModeLinkedToKeypad = 31,
		[Description("Automated Demand Response")]
		ADR = 32,
        /// <summary>
        /// From here the values are implicit and count on from ADR: OnOffRelay is 33 and each next
        /// member adds one, so ButtonLEDFeedbackLogicTrigger is 48.
        /// </summary>
        OnOffRelay,
        EMTrigger,
        PIR_And_Optical,
        LevitonSingleChannelPhotocell,
        LevitonMultiChannelPhotocell,
        ScaleTriggerFixtureDim,
        Emergency1,
        ScaledMasterTrigger,
        OnOffRelayGangedTwo,
        OnOffRelayGangedFour,
        MasterDimmingPotentiometer,
        MasterDimmingContactClosure,
        KeypadLightLinked,
        GangedAnalogManualset,
        EmergencyModeInput,
        ButtonLEDFeedbackLogicTrigger,
        // The dimming photocell profiles, the same values as the Obvavan ones.
        LevitonDimmingPhotocell = ObvavanDimmingPhotocell,
        LevitonDimmingPhotocellMasterIntensity = ObvavanDimmingPhotocellMasterIntensity,
        // Analog profiles of the service layer's analog profile classes (008 AnalogCommandBuilder),
        // each a value of its own.
        DimmingPhotocell = ButtonLEDFeedbackLogicTrigger + 1,
        AreaController,
        DaylightHarvest,
        DaylightHarvestNoSchedule,
        ExternalOLCTTrigger,
        ThreeEightyToTwelveVolt,
        MasterBrightnessControlCAM,
        AnalogPowerStatus,
        EmergencyModeMonitor,
        EmergencyLightCAMFloorPlan,
        MasterBrightnessControl,
        // The rest of the analog profiles AnalogCommandBuilder uses (its inputs' channel fixtures and
        // drivers, its outputs' interfaces), each a value of its own.
        Dim,
        TriacDim,
        DimmerControl,
        DimmerControlLevName,
        CCToBinOutC,
        CCToBinOutO,
        CCToBinOutE,
        CCToBinOutV,
        BinaryInSwitch,
        BinaryInScene,
        EmergencyLight,
        RawInput,
        AnalogSensorInput,
        TriacDimNew,
        ColorchangeDemo,
        McohmEmulatorCCTRH,
        McohmEmulatorExternalOLCT,
        Dali,
        TriacDimGangedDALI,
        // The momentary button inputs linked to a keypad (the satellite
        // listens on the keypad's master group): a toggling one with LED feedback, an instant one.
        MomentaryToggleButton = ButtonLEDFeedbackLogicTrigger,
        MomentaryInstantButton = KeypadLightLinked,
    }

	/// <summary>
	/// Kinds of time trigger entry, numbered 0 to 3; the upper-case names and Standard are aliases,
	/// so DAILY, Standard and Continuous all equal 0.
	/// </summary>
	public enum TimeTriggerEntryType
	{
		Continuous = 0,
		DateRange = 1,
		Holiday = 2,
		Monthly = 3,
		DAILY = Continuous,
		RANGE = DateRange,
		HOLIDAY = Holiday,
		MONTHLY = Monthly,
		// The plain daily entry, the same value as Continuous.
		Standard = Continuous,
	}
}
