public partial class EnumCodec
{
	/// <summary>
	/// Nested in the partial class, so code outside it names this type EnumCodec.OpcodeType. Every
	/// member sets its int value explicitly, so the order of declaration fixes no value: a member
	/// can move between blocks, or a new one can be inserted, without shifting any other number.
	/// The values are neither sorted nor contiguous. They run from 0 to 1201 with wide stretches
	/// that no member holds, and 988 carries two names. A C# cast accepts any int, so a number no
	/// member holds, such as 2, still converts to this type; Enum.IsDefined returns false for it
	/// and ToString gives the bare number.
	/// </summary>
	public enum OpcodeType : int
	{
		
		/// <summary>
		/// Zero is the default of every C# enum, so a field or array slot of this type that is
		/// never assigned reads as this member rather than as an empty opcode. Its reply is not at
		/// 1: kOpcodeType_GetVersionResponse holds 304, and 1 belongs to kOpcodeType_RunTest,
		/// declared near the end. A reply's number therefore cannot always be found by adding one
		/// to its request.
		/// </summary>
		kOpcodeType_GetVersion										= 0,
		/// <summary>
		/// No member holds 2, 4, 5 or 6, so the only numbers below 9 that have names are 0, 1
		/// (declared much further down), 3, 7 and 8.
		/// </summary>
		kOpcodeType_ControlSetLampState								= 3,
		kOpcodeType_ControlSetPowerSavingLumens						= 7,
		kOpcodeType_ControlSetConstantLumens						= 8,
		/// <summary>
		/// Every integer from 9 to 56 is held by exactly one member, though 50 and 51 are declared
		/// after 52 and 53 further down. A range check over this stretch therefore meets no holes.
		/// </summary>
		kOpcodeType_ShowStore										= 9,
		kOpcodeType_ShowPlay										= 10,
		kOpcodeType_ShowStop										= 11,
		kOpcodeType_ShowPause										= 12,
		kOpcodeType_ShowMasterIntensity								= 13,

		kOpcodeType_RGB_8bit										= 14,
		kOpcodeType_RGB_16bit										= 15,
		kOpcodeType_RGBW_8bit										= 16,
		kOpcodeType_RGBW_16bit										= 17,
		kOpcodeType_RGBI_8bit										= 18,
		kOpcodeType_RGBI_16bit										= 19,
		kOpcodeType_CCT_Duv_8bit									= 20,
		kOpcodeType_CCT_Duv_16bit									= 21,
		/// <summary>
		/// Here the colour models come in the order RGB, RGBI, RGBW, but the bit-depth block above
		/// orders them RGB, RGBW, RGBI. For example, RGBI_8bit is 18 and ZERO_10V_RGBI is 23, a gap
		/// of 5, while RGBW_8bit is 16 and ZERO_10V_RGBW is 24, a gap of 8. No single offset maps
		/// one block onto the other.
		/// </summary>
		kOpcodeType_ZERO_10V_RGB									= 22,
		kOpcodeType_ZERO_10V_RGBI									= 23,
		kOpcodeType_ZERO_10V_RGBW									= 24,
		kOpcodeType_ZERO_10V_CCT									= 25,
		/// <summary>
		/// The five emulation members take 26 through 30 in a row, with no gaps between them.
		/// </summary>
		kOpcodeType_LampEmulation_Tungsten							= 26,
		kOpcodeType_LampEmulation_Halogen							= 27,
		kOpcodeType_LampEmulation_Fluorescent						= 28,
		kOpcodeType_LampEmulation_HID								= 29,
		kOpcodeType_LampEmulation_CMH								= 30,
		/// <summary>
		/// The six fixed colour-temperature members take 31 through 36 one step apart, while the
		/// kelvin figures in their names rise by 300, 500, 500, 1000 and 1500. Converting between a
		/// member and its temperature therefore needs an explicit table or switch, not arithmetic
		/// on the value.
		/// </summary>
		kOpcodeType_CCT_2700K										= 31,
		kOpcodeType_CCT_3000K										= 32,
		kOpcodeType_CCT_3500K										= 33,
		kOpcodeType_CCT_4000K										= 34,
		kOpcodeType_CCT_5000K										= 35,
		kOpcodeType_CCT_6500K										= 36,
		/// <summary>
		/// The four colour-point members hold 37 to 40, and 41 follows, so the colour-control range
		/// ends at 41.
		/// </summary>
		kOpcodeType_ColorPoint_CCT									= 37,
		kOpcodeType_ColorPoint_RGB									= 38,
		kOpcodeType_ColorPoint_RGBW									= 39,
		kOpcodeType_ColorPoint_HSV									= 40,
		kOpcodeType_FleshTone										= 41,
		
		/// <summary>
		/// The three time-update members take 42, 43 and 44 in a row.
		/// </summary>
		kOpcodeType_TimeUpdate										= 42,
		kOpcodeType_TimeUpdateList									= 43,
		kOpcodeType_TimeUpdateDone									= 44,
		kOpcodeType_DALI_DIM_8_MODE									= 45,
		kOpcodeType_Z_10V_XY_COORDINATE_16BIT						= 46,
		
		/// <summary>
		/// Group membership starts here at 47 to 49, but the query pair at 52/53 is declared before
		/// 50/51 and 54/55. Numerically the block interleaves with the calibration and radio
		/// members.
		/// </summary>
		kOpcodeType_AddToGroup										= 47,
		kOpcodeType_RemoveFromGroup									= 48,
		kOpcodeType_ResetGroups										= 49,
		/// <summary>
		/// This reply is its request plus one, 52 to 53, as are 50/51 and 54/55. Many pairs in this
		/// type follow that pattern, but several, noted below, do not.
		/// </summary>
		kOpcodeType_QueryGroups										= 52,
		kOpcodeType_QueryGroupsResponse								= 53,
		
		kOpcodeType_ProductionCal									= 50,
		kOpcodeType_ProductionCalResponse							= 51,
		
		kOpcodeType_GetRadioHardwareType							= 54,
		kOpcodeType_GetRadioHardwareTypeResponse					= 55,
		
		/// <summary>
		/// 56 is the last value of the run that began at 9. No member holds 57 through 63, so the
		/// next named value is 64.
		/// </summary>
		kOpcodeType_FadeLampState									= 56,

		// Time / Event Scheduling opcodes
		kOpcodeType_TimeSetTimeAndLocation							= 64,
		/// <summary>
		/// Its counterpart TimeDisableDST, declared on the next line, holds 84. That number falls
		/// after ResetDeviceState at 83, not next to 65. A third DST member, TimeSetArbitraryDST,
		/// sits far down at 665.
		/// </summary>
		kOpcodeType_TimeSetDST										= 65,
		kOpcodeType_TimeDisableDST									= 84,
		/// <summary>
		/// The event rules take create, erase and erase-all at 66, 67 and 68, and the blackout
		/// rules repeat that shape at 69, 70 and 71. Their query/reply pairs follow at 72/73 and
		/// 74/75.
		/// </summary>
		kOpcodeType_EventRuleCreate									= 66,
		kOpcodeType_EventRuleErase									= 67,
		kOpcodeType_EventRuleEraseAll								= 68,
		kOpcodeType_BlackoutRuleCreate								= 69,
		kOpcodeType_BlackoutRuleErase								= 70,
		kOpcodeType_BlackoutRuleEraseAll							= 71,
		/// <summary>
		/// Declared among 66 to 75, but its value 85 sits just after TimeDisableDST at 84 and just
		/// before GetRadioMAC at 86.
		/// </summary>
		kOpcodeType_EventRuleSaveToXML                              = 85,
		kOpcodeType_EventRuleQuery									= 72,
		kOpcodeType_EventRuleQueryResponse							= 73,		
		kOpcodeType_BlackoutRuleQuery								= 74,
		kOpcodeType_BlackoutRuleQueryResponse						= 75,
		kOpcodeType_EventSchedulingSetDebugMode						= 76,
		kOpcodeType_EventSchedulingDebugFireNextEvent				= 77,
		kOpcodeType_EventSchedulingDebugFireNextEventResponse		= 78,
		/// <summary>
		/// Both time queries here follow the request-plus-one rule: 79 to 80 and 81 to 82.
		/// </summary>
		kOpcodeType_TimeGetCurrentTime								= 79,
		kOpcodeType_TimeGetCurrentTimeResponse						= 80,
		kOpcodeType_TimeGetNextAlarm								= 81,
		kOpcodeType_TimeGetNextAlarmResponse						= 82,
		kOpcodeType_ResetDeviceState								= 83,
		/// <summary>
		/// This reply does not follow its request by one. The request is 90 and the reply 92,
		/// because 91 belongs to FireTimeTrigger, declared after the reply. GenericTriggerResponse
		/// then takes 88, out of order, and no member holds 89.
		/// </summary>
		kOpcodeType_QueryMostRecentlyFiredTimeTrigger				= 90,
		kOpcodeType_QueryMostRecentlyFiredTimeTriggerResponse		= 92,
		kOpcodeType_FireTimeTrigger									= 91,
        kOpcodeType_GenericTriggerResponse                          = 88,

		/// <summary>
		/// The radio MAC pair fills 86/87 between 85 and 88. Nothing from 93 through 239 is held by
		/// any member, so the named values jump from 92 straight to 240.
		/// </summary>
		kOpcodeType_GetRadioMAC										= 86,
		kOpcodeType_GetRadioMACResponse								= 87,

		/// <summary>
		/// Both diagnostic queries here use request-plus-one replies: 240/241 and 242/243.
		/// </summary>
		kOpcodeType_VisualDiagnosticQuery							= 240,
		kOpcodeType_VisualDiagnosticQueryResponse					= 241,
		kOpcodeType_HardwareDiagnosticQuery							= 242,
		kOpcodeType_HardwareDiagnosticQueryResponse					= 243,
		
		/// <summary>
		/// Members whose names end in _DEPRECATED still hold 244, 245, 246, 248, 249 and 253. Those
		/// numbers therefore still convert to named values. Removing a member would turn its number
		/// into an unnamed value and break any code that names it.
		/// </summary>
		kOpcodeType_SetSplineDimToWarm_DEPRECATED					= 244,
		kOpcodeType_SetSplineDimCurve_DEPRECATED					= 245,
		
		kOpcodeType_UseCurrentSettingsAsDefaults_DEPRECATED			= 246,
		/// <summary>
		/// The reply to GetDefaultSettings (247) is 251, not 248, because 248 is held by
		/// DefaultDimToWarm_DEPRECATED. The setter sits at 250.
		/// </summary>
		kOpcodeType_GetDefaultSettings								= 247,
		kOpcodeType_DefaultDimToWarm_DEPRECATED						= 248,
		kOpcodeType_DefaultDim_DEPRECATED							= 249,
		kOpcodeType_SetDefaultSettings								= 250,
		kOpcodeType_GetDefaultSettingsResponse						= 251,
		kOpcodeType_DefaultSettingsPublishFinished					= 252,
		kOpcodeType_UseCurrentSettingsAsFactoryDefaults_DEPRECATED	= 253,
		kOpcodeType_SetFactoryDefaultSettings						= 254,
		/// <summary>
		/// 255 is the largest value a single byte can hold, and this member takes it. Its reply is
		/// 294, declared on the next line, and every value from 256 upward, including that reply,
		/// needs more than eight bits of storage.
		/// </summary>
		kOpcodeType_GetFactoryDefaultSettings						= 255,
		kOpcodeType_GetFactoryDefaultSettingsResponse				= 294,
		
		kOpcodeType_GphyForwardMME									= 256,
		/// <summary>
		/// Each read and write here has its reply one above it: 257/258, 259/260, then 261/262 and
		/// 263/264 for the next pair of memory operations.
		/// </summary>
		kOpcodeType_OTPRead											= 257,
		kOpcodeType_OTPReadResponse									= 258,
		kOpcodeType_OTPWrite										= 259,
		kOpcodeType_OTPWriteResponse								= 260,
		kOpcodeType_MTPRead											= 261, 
		kOpcodeType_MTPReadResponse									= 262, 
		kOpcodeType_MTPWrite										= 263, 
		kOpcodeType_MTPWriteResponse								= 264,      
		
		/// <summary>
		/// The write at 265 gets its reply at 270, not 266. 266/267 are the read pair, and the
		/// stop/start members take 268 and 269 in between.
		/// </summary>
		kOpcodeType_DebugXDataWrite									= 265, 
		kOpcodeType_DebugXDataRead									= 266, 
		kOpcodeType_DebugXDataReadResponse							= 267, 
		kOpcodeType_StopUC											= 268,
		kOpcodeType_StartUC											= 269, 
		kOpcodeType_DebugXDataWriteResponse							= 270,   

		kOpcodeType_ReadLogFile										= 271, 
		kOpcodeType_ReadLogFileResponse								= 272, 
		kOpcodeType_ResetLogFile									= 273, 
		kOpcodeType_DisableLogging									= 274, 
		kOpcodeType_EnableLogging									= 275, 
		
		/// <summary>
		/// The same shape as the block at 265, with the order changed. Write 276, read 277, read
		/// reply 278, write reply 279, so the write's reply is three above it.
		/// </summary>
		kOpcodeType_DebugIDataWrite									= 276, 
		kOpcodeType_DebugIDataRead									= 277, 
		kOpcodeType_DebugIDataReadResponse							= 278, 
		kOpcodeType_DebugIDataWriteResponse							= 279,  

		kOpcodeType_LoopBack										= 280,  
		kOpcodeType_StoreTrigger									= 281,  
		kOpcodeType_EraseTriggers									= 282,  
		kOpcodeType_EraseAllTriggers								= 283,  
        
        /// <summary>
        /// Erase-all (285) comes before the single erase (286) here. The trigger members just above
        /// use the reverse order, EraseTriggers at 282 and EraseAllTriggers at 283, so the two
        /// blocks do not share an offset pattern.
        /// </summary>
        kOpcodeType_StoreZBMACs                                     = 284,
        kOpcodeType_EraseAllZBMACs                                  = 285,
        kOpcodeType_EraseZBMACs                                     = 286,
        /// <summary>
        /// The read pair is 287/288, and the write at 289 has no reply member.
        /// </summary>
        kOpcodeType_XDataRead                                       = 287,
        kOpcodeType_XDataReadResponse                               = 288,
        kOpcodeType_XDataWrite                                      = 289,
        kOpcodeType_AddLocalAddressesToGroup                        = 290,
        kOpcodeType_AddLogicalsToGroup                              = 291,
        kOpcodeType_RemoveLocalAddressesFromGroup                   = 292,
        kOpcodeType_RemoveLogicalsFromGroup                         = 293,
        /// <summary>
        /// The remove-all member takes 295 because 294 already holds
        /// GetFactoryDefaultSettingsResponse. Its local-address counterpart,
        /// RemoveAllLocalAddressesFromGroup, comes after the DMX members at 301.
        /// </summary>
        kOpcodeType_RemoveAllLogicalsFromGroup                      = 295,
        kOpcodeType_SetupDMXFixture                                 = 296,
        kOpcodeType_RemoveDMXFixture                                = 297,
        kOpcodeType_RemoveAllDMXFixtures                            = 298,
        /// <summary>
        /// The DMX fixture members fill 296 to 299. Later versions reuse the same names with a V2
        /// suffix at 573 (packet) and 574 (fixture setup), and 486/487 repeat the two removals with
        /// a WithoutRelaying suffix.
        /// </summary>
        kOpcodeType_DMXPacket                                       = 299,
        kOpcodeType_ResetAllGroupCommissioningData                  = 300,
        kOpcodeType_RemoveAllLocalAddressesFromGroup                = 301,
		
		kOpcodeType_RGBWI_8bit										= 302,
		kOpcodeType_RGBWI_16bit										= 303,
		
		/// <summary>
		/// This is the reply to GetVersion at 0, placed between the RGBWI pair and the intensity
		/// members.
		/// </summary>
		kOpcodeType_GetVersionResponse								= 304,
		
		kOpcodeType_I_8bit											= 305,
		kOpcodeType_I_16bit											= 306,
		kOpcodeType_CCT_8bit										= 307,
		kOpcodeType_CCT_16bit										= 308,
		kOpcodeType_CCT_I_8bit										= 309,
		kOpcodeType_CCT_I_16bit										= 310,
		
		kOpcodeType_KeypadCommand									= 311,
		/// <summary>
		/// The pairs from 312 to 319 each put the reply one above its request. No member holds 320
		/// through 325, so the next value is 326.
		/// </summary>
		kOpcodeType_GetTrigger										= 312,
		kOpcodeType_GetTriggerResponse								= 313,
		kOpcodeType_GetLogicalsFromGroup							= 314,
		kOpcodeType_GetLogicalsFromGroupResponse					= 315,
		kOpcodeType_GetDMXFixtures									= 316,
		kOpcodeType_GetDMXFixturesResponse							= 317,
		kOpcodeType_GetZBMACs										= 318,
		kOpcodeType_GetZBMACsResponse								= 319,
		kOpcodeType_GetConfigFileHash								= 326,
		kOpcodeType_GetConfigFileHashResponse						= 327,
		kOpcodeType_EnableColortuneCycle_Evens						= 328,
		kOpcodeType_EnableColortuneCycle_Odds						= 329,
		kOpcodeType_GetLocalAddressesFromGroup						= 330,
		kOpcodeType_GetLocalAddressesFromGroupResponse				= 331,
		kOpcodeType_SetupAnalogIOPorts								= 332,
		kOpcodeType_RemoveAnalogIOFixture							= 333,
		kOpcodeType_SetupAnalogIOFixture							= 334,
		kOpcodeType_AnalogIOPacket									= 335,
		kOpcodeType_SetupIntesityScale								= 336,
		kOpcodeType_ExecuteScaledIntensity							= 337,
		kOpcodeType_GetLogicalAddress								= 338,
		kOpcodeType_GetLogicalAddressResponse						= 339,
		kOpcodeType_ControlSetMasterBrightness						= 340,

		kOpcodeType_KeypadSetMasterGroup							= 341,

		/// <summary>
		/// These two setters have replies at 351 and 352, declared further down, not at 343 and
		/// 344. The queries between them, 344/345, 347/348 and 349/350, do keep the plus-one
		/// pattern.
		/// </summary>
		kOpcodeType_SetFaceplateConfig								= 342,
		kOpcodeType_SetButtonConfig									= 343,
		kOpcodeType_QueryAnalogIOConfiguration						= 344,
		kOpcodeType_QueryAnalogIOConfigurationResponse				= 345,
		kOpcodeType_AnalogIOTestPacket								= 346,
		kOpcodeType_AnalogIOQueryOutput								= 347,
		kOpcodeType_AnalogIOQueryOutputResponse						= 348,
		kOpcodeType_QueryKeypadButtonState							= 349,
		kOpcodeType_QueryKeypadButtonStateResponse					= 350,
		kOpcodeType_SetFaceplateConfigResponse						= 351,
		kOpcodeType_SetButtonConfigResponse							= 352,
		kOpcodeType_VisualDiagnosticRamQuery						= 353,
		kOpcodeType_VisualDiagnosticRamQueryResponse				= 354,
		kOpcodeType_TouchBoardDiagnosticQuery						= 355,
		kOpcodeType_TouchBoardDiagnosticQueryResponse				= 356,
		kOpcodeType_OblaniaStatusResponse								= 357,
		/// <summary>
		/// Two plus-one pairs, 358/359 for the setter and 360/361 for the getter. The X2 getter at
		/// 610/611 is a separate pair.
		/// </summary>
		kOpcodeType_SetFaceplateFactorySettings						= 358,
		kOpcodeType_SetFaceplateFactorySettingsResponse				= 359,
		kOpcodeType_GetFaceplateFactorySettings						= 360,
		kOpcodeType_GetFaceplateFactorySettingsResponse				= 361,
		
		kOpcodeType_NewContent										= 362,
		kOpcodeType_StoreContentLegacy								= 363,
		
		/// <summary>
		/// No member holds 365, so the content members skip from 364 to 366. 373, 375, 376 and 381
		/// to 390 are likewise held by no member in this stretch.
		/// </summary>
		kOpcodeType_PlayContent										= 364,
		kOpcodeType_RemoveContent									= 366,
		kOpcodeType_VerifyContent									= 367,
		kOpcodeType_QueryContent									= 368,
		kOpcodeType_QueryContentResponse							= 369,
		kOpcodeType_RemoveAllContent								= 370,
		kOpcodeType_AddLocalAddressesToGroupNoSendToRadio			= 371,
		kOpcodeType_SaveCfgFile										= 372,
		
		kOpcodeType_PublishFixtures									= 374,
		kOpcodeType_AddToGroupMulti                                 = 377,
		kOpcodeType_RemoveFromGroupMulti                            = 378,
		kOpcodeType_GetContentSummary                               = 379,
		kOpcodeType_GetContentSummaryResponse                       = 380,
		kOpcodeType_StoreDestinationAddress							= 391,
		kOpcodeType_QueryDestinationAddress							= 392,
		kOpcodeType_QueryDestinationAddressResponse					= 393,

		/// <summary>
		/// The three table reads each pair a request with the value one above it: 400/401, 402/403,
		/// 404/405. DiagnosticRunTest takes 406, and no member holds 407.
		/// </summary>
		kOpcodeType_DiagnosticReadNeighborTableEntry				= 400,
		kOpcodeType_DiagnosticReadNeighborTableEntryResponse		= 401,
		kOpcodeType_DiagnosticReadRouteTableEntry					= 402,
		kOpcodeType_DiagnosticReadRouteTableEntryResponse			= 403,
		kOpcodeType_DiagnosticReadSourceRouteTableEntry				= 404,
		kOpcodeType_DiagnosticReadSourceRouteTableEntryResponse		= 405,
		kOpcodeType_DiagnosticRunTest								= 406,
		
		kOpcodeType_ResetAnalogPorts								= 408,
	
		
		/// <summary>
		/// These two getters have replies two above them, 409 to 411 and 410 to 412, because both
		/// requests come first and both replies follow.
		/// </summary>
		kOpcodeType_GetFaceplateConfig								= 409,
		kOpcodeType_GetButtonConfig									= 410,
		
		kOpcodeType_GetFaceplateConfigResponse					    = 411,
		kOpcodeType_GetButtonConfigResponse							= 412,
		
		kOpcodeType_GetLegacyFixture								= 413,
		kOpcodeType_GetLegacyFixtureResponse						= 414,
		
		kOpcodeType_GetLinearUpdateStatus							= 416,
		kOpcodeType_GetLinearUpdateStatusResponse					= 417,
		kOpcodeType_AddLinearToUpdateList							= 418,
		kOpcodeType_ClearLinearUpdateList							= 419,
		
		/// <summary>
		/// This pair sits at 422/423. No member holds 420, 421 or the 415 earlier in this run.
		/// </summary>
		kOpcodeType_DiagnosticReadAddressTableEntry					= 422,
		kOpcodeType_DiagnosticReadAddressTableEntryResponse			= 423,

		kOpcodeType_DMXTestPacket									= 424,
		kOpcodeType_StoreAnalogCutoff								= 425,
		kOpcodeType_GetAnalogCutoffInfo								= 426,
		kOpcodeType_GetAnalogCutoffInfoResponse						= 427,

		kOpcodeType_StoreAnalogPortFadeSettings						= 428,
		kOpcodeType_GetAnalogPortFadeSettings						= 429,
		kOpcodeType_GetAnalogPortFadeSettingsResponse				= 430,
		/// <summary>
		/// The all-lamps setter is 431. The dimmed variant, ControlSetAllLampStateDim, holds 484,
		/// so the two are not adjacent.
		/// </summary>
		kOpcodeType_ControlSetAllLampState							= 431,
		kOpcodeType_ControlRebootDevice								= 432,
		kOpcodeType_EnableOrDisableMasterBrightness					= 433,
		kOpcodeType_StoreDmxAddress									= 434,
		kOpcodeType_RemoveDmxAddress								= 435,
		kOpcodeType_RemoveAllDmxAddress								= 436,
		kOpcodeType_QueryDmxAddress									= 437,
		kOpcodeType_QueryDmxAddressResponse							= 438,
		kOpcodeType_SetDMXType										= 439,
		kOpcodeType_GetDMXType										= 440,
		kOpcodeType_GetDMXTypeResponse								= 441,
		kOpcodeType_RepeatGreenphyBroadcasts						= 442,
		kOpcodeType_SetGreenphyReturnPath							= 443,
		kOpcodeType_WriteDebugRegister								= 444,
		kOpcodeType_ReadDebugRegister								= 445,
		kOpcodeType_ReadDebugRegisterResponse						= 446,
		kOpcodeType_SetActiveTimeTriggerGroups						= 447,
		kOpcodeType_SetStartupTimeTriggerGroups						= 448,
		kOpcodeType_RunLinearDiscovery								= 449,
		/// <summary>
		/// The query pair for active time-trigger groups is 452/453. No member holds 450 or 451
		/// after RunLinearDiscovery at 449.
		/// </summary>
		kOpcodeType_QueryActiveTimeTriggerGroups					= 452,
		kOpcodeType_QueryActiveTimeTriggerGroupsResponse			= 453,
		kOpcodeType_QueryDMXOutputBuffer							= 454,
		kOpcodeType_QueryDMXOutputBufferResponse					= 455,
		kOpcodeType_ForceAnalogPortConfiguration					= 456,
		kOpcodeType_GetAnalogPortConfigurations						= 457,
		kOpcodeType_GetAnalogPortConfigurationsResponse				= 458,
		kOpcodeType_GetLinearFOTAIsRunning							= 459,
		kOpcodeType_GetLinearFOTAIsRunningResponse					= 460,

		/// <summary>
		/// No member holds 461 or 462, so the numbering resumes at 463. From there the
		/// set/get/reply triples and get/reply pairs run without gaps to 533.
		/// </summary>
		kOpcodeType_SetSerialNumber									= 463,
		kOpcodeType_GetSerialNumber									= 464,
		kOpcodeType_GetSerialNumberResponse							= 465,
		kOpcodeType_SetTristimulusValues							= 466,
		kOpcodeType_GetTristimulusValues							= 467,
		kOpcodeType_GetTristimulusValuesResponse					= 468,
		kOpcodeType_GetCfgFile										= 469,
		kOpcodeType_GetCfgFileResponse								= 470,
		kOpcodeType_PublishingPropagatorCommand						= 471,
		kOpcodeType_PublishingPropagatorCommandResponse				= 472,
		kOpcodeType_UpgradeTargetFirmware							= 473,
		kOpcodeType_GetUpgradeTargetFirmwareProgress				= 474,
		kOpcodeType_GetUpgradeTargetFirmwareProgressResponse		= 475,
		kOpcodeType_GetMaxAndMinLinearVersion						= 476,
		kOpcodeType_GetMaxAndMinLinearVersionResponse				= 477,
		kOpcodeType_GetBootloaderVersion							= 478,
		kOpcodeType_GetBootloaderVersionResponse					= 479,
		kOpcodeType_SetMinBrightness								= 480,
		kOpcodeType_GetMinBrightness								= 481,
		kOpcodeType_GetMinBrightnessResponse						= 482,
		kOpcodeType_SetDefaultSettingsOpts							= 483,
		kOpcodeType_ControlSetAllLampStateDim                       = 484,
		/// <summary>
		/// The getter for this setup, GetDMXFixtureAndOffsets, is 495, and its reply is 566,
		/// declared much further down. None of the three numbers can be found from another by a
		/// fixed offset.
		/// </summary>
		kOpcodeType_SetupDMXFixtureAndOffsets						= 485,
		kOpcodeType_RemoveDMXFixtureWithoutRelaying                 = 486,
		kOpcodeType_RemoveAllDMXFixturesWithoutRelaying             = 487,
		kOpcodeType_SetLinearPeripheralState						= 488,
		kOpcodeType_GetLinearPeripheralState						= 489,
		kOpcodeType_GetLinearPeripheralStateResponse				= 490,
		kOpcodeType_SetLinearCalStage								= 491,
		kOpcodeType_GetLinearCalStage								= 492,
		kOpcodeType_GetLinearCalStageResponse						= 493,
		kOpcodeType_LegacyFixtureCommand							= 494,
		kOpcodeType_GetDMXFixtureAndOffsets							= 495,
		kOpcodeType_ReadWriteMemory									= 496,
		kOpcodeType_ReadWriteMemoryResponse							= 497,
		kOpcodeType_GetMemoryPartitions								= 498,
		kOpcodeType_GetMemoryPartitionsResponse						= 499,
		kOpcodeType_GetContent                                      = 500,
		kOpcodeType_GetContentResponse	                            = 501,
		kOpcodeType_GetFullContentSummary	                        = 502,
		kOpcodeType_GetFullContentSummaryResponse	                = 503,
		kOpcodeType_EmergencyMode									= 504,
		kOpcodeType_GetEmergencyMode								= 505,
		kOpcodeType_GetEmergencyModeResponse						= 506,
		kOpcodeType_SetEmergencyMode								= 507,
		kOpcodeType_PreviewDmx										= 508,
		kOpcodeType_GetMessageStatus								= 509,
		kOpcodeType_GetMessageStatusResponse						= 510,
		kOpcodeType_StoreContent									= 511,
		kOpcodeType_GetPublishingPropResponses						= 512,
		/// <summary>
		/// This reply name ends in Resp rather than Response. Any lookup that pairs members by
		/// appending Response to a request's name will not find it.
		/// </summary>
		kOpcodeType_GetPublishingPropResponsesResp					= 513,
		kOpcodeType_GetMissedPublishingPropResponses				= 514,
		kOpcodeType_GetLinearInfo									= 515,
		kOpcodeType_GetLinearInfoResponse							= 516,
		kOpcodeType_GetK3150Version									= 517,
		kOpcodeType_GetK3150VersionResponse							= 518,
		kOpcodeType_MultiGroupControlSetLampState                   = 519,
        kOpcodeType_StoreXMLSubtreeData                             = 520,
        kOpcodeType_StoreXMLSubtreeDataResponse                     = 521,
        kOpcodeType_GetXMLSubtreeFromConfiguration                  = 522,
        kOpcodeType_GetXMLSubtreeFromConfigurationResponse          = 523,
        kOpcodeType_StoreTimestamp                                  = 524,
        kOpcodeType_StoreTimestampResponse                          = 525,
        kOpcodeType_GetTimestamp                                    = 526,
        kOpcodeType_GetTimestampResponse                            = 527,
        kOpcodeType_HardwareDiagnosticFullQuery                     = 528,
        kOpcodeType_HardwareDiagnosticFullQueryResponse             = 529,
        kOpcodeType_SetCCOutputNormalState                          = 530,
        kOpcodeType_GetCCOutputNormalStates                         = 531,
        kOpcodeType_GetCCOutputNormalStatesResponse                 = 532,
		kOpcodeType_CloudButtonCommand								= 533,
        kOpcodeType_GetSatelliteACMagnitude							= 534,
		kOpcodeType_GetSatelliteACMagnitudeResponse					= 535,
		kOpcodeType_GetK3150FWStatusToken							= 536,
		kOpcodeType_GetK3150FWStatusTokenResponse					= 537,
		kOpcodeType_SetBrownoutSignalTiming							= 538,
		kOpcodeType_GetBrownoutInfo									= 539,
		kOpcodeType_GetBrownoutInfoResponse							= 540,
        kOpcodeType_SatelliteBrownoutCmd                            = 541,
        kOpcodeType_GetSignalingWireValues                          = 542,
        kOpcodeType_GetSignalingWireValuesResponse                  = 543,
		/// <summary>
		/// This reply (544) precedes its request GetDMXPackedPacketOffsets (568) in both value and
		/// declaration, and the matching setup is 567. It is one of the few replies numbered below
		/// its request.
		/// </summary>
		kOpcodeType_GetDMXPackedPacketOffsetsResponse				= 544,
        kOpcodeType_DMXPackedPacket                                 = 545,
		kOpcodeType_FragmentedPacket                                = 546,
        kOpcodeType_BroadcastAckResponses                           = 547,
		kOpcodeType_AddPeerPANs          				            = 548,
        kOpcodeType_RemovePeerPANs                                  = 549,
        kOpcodeType_RemoveAllPeerPANs                               = 550,
        /// <summary>
        /// The setter is 551, while the getter and its reply are 621/622. The peer-PAN add/remove
        /// members at 548 to 550 likewise have their getter far away, at 597/598.
        /// </summary>
        kOpcodeType_SetBroadcastAck                                 = 551,
		kOpcodeType_GetGreenPHYMAC									= 552,
		kOpcodeType_GetGreenPHYMACResponse							= 553,
        kOpcodeType_SetGreenPHYNMKOverride                          = 554,
        kOpcodeType_BroadcastAckTest                                = 555,
        kOpcodeType_BroadcastAckTestResponse                        = 556,
        kOpcodeType_ReadCCLogFile									= 560,
        kOpcodeType_ReadCCLogFileResponse							= 561,
        kOpcodeType_ResetCCLogFile									= 562,
		kOpcodeType_SetPeripheralStateMessage						= 563,
        kOpcodeType_GetHALAnalogOutputValues						= 564,
        kOpcodeType_GetHALAnalogOutputValuesResponse				= 565,
        /// <summary>
        /// This is the reply to GetDMXFixtureAndOffsets at 495. It has a lower number than its
        /// request only if counted from the setup, and it sits 71 above the request itself.
        /// </summary>
        kOpcodeType_GetDMXFixtureAndOffsetsResponse					= 566,
        kOpcodeType_SetupDMXPackedPacketOffsets						= 567,
        kOpcodeType_GetDMXPackedPacketOffsets						= 568,
        kOpcodeType_SetSatelliteACMagToken							= 569,
        kOpcodeType_GetSatelliteACMagToken							= 570,
        kOpcodeType_GetSatelliteACMagTokenResponse					= 571,
        kOpcodeType_SetDimmerPhaseMode								= 572,
        kOpcodeType_DMXPacketV2                                     = 573,
        kOpcodeType_SetupDMXFixtureV2                               = 574,
        kOpcodeType_SetZigbeeRoutingMethod                          = 575,
        kOpcodeType_NoOp                                            = 576,
        kOpcodeType_SetAnalogInputOptions                           = 577,
        kOpcodeType_GetAnalogInputOptions                           = 578,
        kOpcodeType_GetAnalogInputOptionsResponse                   = 579,
        kOpcodeType_SetupAnalogIOFixtureV2                          = 580,
        kOpcodeType_SetArtNetConfiguration                          = 581,
		kOpcodeType_GetColortuneData                                = 582,
        kOpcodeType_GetColortuneDataResponse                        = 583,
        kOpcodeType_SetColortuneData                                = 584,
		/// <summary>
		/// A reply member with no request member of a matching name in this type.
		/// </summary>
		kOpcodeType_DiagnosticTwoHopStatsTestResponse				= 585,
		kOpcodeType_SetTriacControlLimited							= 586,
		/// <summary>
		/// The limited and full triac setters (586, 587) share the one getter pair 588/589. The
		/// extended variant has its own set, get and reply at 590, 591 and 592.
		/// </summary>
		kOpcodeType_SetTriacControl									= 587,
        kOpcodeType_GetTriacControl             					= 588,
        kOpcodeType_GetTriacControlResponse             			= 589,
        kOpcodeType_SetTriacControlExtended                         = 590,
        kOpcodeType_GetTriacControlExtended                         = 591,
        kOpcodeType_GetTriacControlExtendedResponse                 = 592,
        kOpcodeType_GetDimmerTemp                                   = 593,
        kOpcodeType_GetDimmerTempResponse                           = 594,
        kOpcodeType_GetDimmerPhaseError                             = 595,
        kOpcodeType_GetDimmerPhaseErrorResponse                     = 596,
        kOpcodeType_GetPeerPANs                                     = 597,
        kOpcodeType_GetPeerPANsResponse                             = 598,
        kOpcodeType_GetLocalGroupsTargetingInterface                = 599,
        kOpcodeType_GetLocalGroupsTargetingInterfaceResponse        = 600,
        kOpcodeType_SetGenericDiagnosticInfo                        = 601,
        kOpcodeType_GetGenericDiagnosticInfo                        = 602,
        kOpcodeType_GetGenericDiagnosticInfoResponse                = 603,
        kOpcodeType_GetLogic                                        = 604,
        kOpcodeType_GetLogicResponse                                = 605,
        /// <summary>
        /// Here the getter pair 604/605 comes before its setter at 606, the reverse of most set/get
        /// groups in this type.
        /// </summary>
        kOpcodeType_SetLogic                                        = 606,
        kOpcodeType_SetDistributedControllerConfig                  = 607,
        kOpcodeType_GetDistributedControllerConfig                  = 608,
        kOpcodeType_GetDistributedControllerConfigResponse          = 609,
        kOpcodeType_GetX2FaceplateFactorySettings                   = 610,
        kOpcodeType_GetX2FaceplateFactorySettingsResponse           = 611,
        kOpcodeType_EnableOrDisableLegacyControls                   = 612,
        kOpcodeType_EnableOrDisableLegacyControlsQuery              = 613,
        kOpcodeType_EnableOrDisableLegacyControlsQueryResponse      = 614,
        kOpcodeType_AnalogIOPacketV2                                = 615,        
        kOpcodeType_DMXTerminationOptions                           = 616,
        kOpcodeType_DMXTerminationOptionsQuery                      = 617,
        kOpcodeType_DMXTerminationOptionsQueryResponse              = 618,
        kOpcodeType_DMXConfigurationQuery                           = 619,
        kOpcodeType_DMXConfigurationQueryResponse                   = 620,
        kOpcodeType_GetBroadcastAck                                 = 621,
        kOpcodeType_GetBroadcastAckResponse                         = 622,
        kOpcodeType_DistributedControllerDiagnosticCommand          = 623,
        kOpcodeType_DistributedControllerDiagnosticCommandResponse  = 624,
        kOpcodeType_ErrorIndicatorCommand                           = 625,
        kOpcodeType_ErrorIndicatorQuery                             = 626,
        kOpcodeType_ErrorIndicatorQueryResponse                     = 627,
        /// <summary>
        /// SetVbTarget has its own reply at 629, unlike most setters here. Its getter pair follows
        /// at 630/631.
        /// </summary>
        kOpcodeType_SetVbTarget                                     = 628,
        kOpcodeType_SetVbTargetResponse                             = 629,
        kOpcodeType_GetVbTarget                                     = 630,
        kOpcodeType_GetVbTargetResponse                             = 631,
        kOpcodeType_SetLoggingAddress                               = 632,
        kOpcodeType_SetLoggingAddressResponse                       = 633,
        kOpcodeType_SetNetworkInterfaceParameters                   = 634,
        kOpcodeType_GetNetworkInterfaceParameters                   = 635,
        kOpcodeType_GetNetworkInterfaceParametersResponse           = 636,
        kOpcodeType_SetWiFiSSID                                     = 637,
        kOpcodeType_SetWiFiSecurityParameters                       = 638,
        kOpcodeType_SetColortuneStepSize                            = 639,
        kOpcodeType_GetColortuneStepSize                            = 640,
        kOpcodeType_GetColortuneStepSizeResponse                    = 641,
        /// <summary>
        /// Each of the three quantities from here on takes four consecutive values in the same
        /// order: set, set reply, get, get reply. Worked: WattHour 642 to 645, LifetimeCount 646 to
        /// 649 and LumensSafetyThresh 650 to 653, so within this block the setter of quantity k
        /// (from 0) is 642 + 4k.
        /// </summary>
        kOpcodeType_SetACDCWattHour                                 = 642,
        kOpcodeType_SetACDCWattHourResponse                         = 643,
        kOpcodeType_GetACDCWattHour                                 = 644,
        kOpcodeType_GetACDCWattHourResponse                         = 645,
        kOpcodeType_SetACDCLifetimeCount                            = 646,
        kOpcodeType_SetACDCLifetimeCountResponse                    = 647,
        kOpcodeType_GetACDCLifetimeCount                            = 648,
        kOpcodeType_GetACDCLifetimeCountResponse                    = 649,
        kOpcodeType_SetACDCLumensSafetyThresh                       = 650,
        kOpcodeType_SetACDCLumensSafetyThreshResponse               = 651,
        kOpcodeType_GetACDCLumensSafetyThresh                       = 652,
        kOpcodeType_GetACDCLumensSafetyThreshResponse               = 653,
        kOpcodeType_QueryDMXInputBuffer                             = 654,
        kOpcodeType_QueryDMXInputBufferResponse                     = 655,
        kOpcodeType_QueryDMXInputStatus                             = 656,
        kOpcodeType_QueryDMXInputStatusResponse                     = 657,
        kOpcodeType_QueryAnalogInputValues                          = 658,
        kOpcodeType_QueryAnalogInputValuesResponse                  = 659,
        kOpcodeType_DebugSFRRead                                    = 660,
        kOpcodeType_DebugSFRReadResponse                            = 661,
        kOpcodeType_AnalogSettingsCommand                           = 662,
        kOpcodeType_AnalogSettingsCommandResponse                   = 663,
        kOpcodeType_ConfigureProductionCalStation                   = 664,
        kOpcodeType_TimeSetArbitraryDST                             = 665,
        kOpcodeType_SetupDMXForLamp                                 = 666,
        kOpcodeType_SetupDMXForController                           = 667,
        kOpcodeType_QueryDMXInputMapping                            = 668,
        kOpcodeType_QueryDMXInputMappingResponse                    = 669,
        kOpcodeType_GetDMXFixturesV2                                = 670,
        /// <summary>
        /// V2 of the fixture query at 316/317. The reply's name puts V2 after Response rather than
        /// before it.
        /// </summary>
        kOpcodeType_GetDMXFixturesResponseV2                        = 671,
        kOpcodeType_StartupBeacon                                   = 672,
        kOpcodeType_ConfigStartup                                   = 673,
        kOpcodeType_ConfigStartupResponse                           = 674,
        kOpcodeType_ShowFadeTime                                    = 675,
        kOpcodeType_ShowFadeTimeResponse                            = 676,
        kOpcodeType_HalAnalogCommand                                = 677,
        kOpcodeType_HalAnalogCommandResponse                        = 678,
        kOpcodeType_GetFadeValue                                    = 679,
        kOpcodeType_GetFadeValueResponse                            = 680,
        /// <summary>
        /// RunTest holds 1 although it is declared among the 600s. The numbers either side of this
        /// line, 680 and 682, leave 681 held by no member.
        /// </summary>
        kOpcodeType_RunTest                                         = 1,
        kOpcodeType_SetMessageBrokerClientConfiguration             = 682,
        kOpcodeType_GetMessageBrokerClientConfiguration             = 683,
        kOpcodeType_GetMessageBrokerClientConfigurationResponse     = 684,
        kOpcodeType_GetADCCalibration                               = 685,
        kOpcodeType_GetADCCalibrationResponse                       = 686,
        kOpcodeType_SetADCCalibration                               = 687,
        kOpcodeType_GetOpticID                                      = 688,
        kOpcodeType_GetOpticIDResponse                              = 689,
        kOpcodeType_ForceCalTableTransfer                           = 690,
        kOpcodeType_GetModularBulbInfo                              = 691,
        kOpcodeType_GetModularBulbInfoResponse                      = 692,
        kOpcodeType_GetRadioHardwareRev                             = 693,
        kOpcodeType_GetRadioHardwareRevResponse                     = 694,
        kOpcodeType_SetRadioHardwareRev                             = 695,
        kOpcodeType_SetLinearRepair                                 = 696,
        kOpcodeType_SetLinearInfo                                   = 697,
        kOpcodeType_GetProductionStationInformation                 = 698,
        kOpcodeType_GetProductionStationInformationResponse         = 699,
        kOpcodeType_SetGreenPHYBridgeState                          = 700,
        kOpcodeType_MsgFilter                                       = 701,
        kOpcodeType_MsgFilterResponse                               = 702,
        kOpcodeType_MsgFilterWhiteList                              = 703,
        kOpcodeType_MsgFilterWhiteListResponse                      = 704,
        kOpcodeType_EnableDCOut                                     = 705,
        kOpcodeType_EnableDCOutSense                                = 706,
        kOpcodeType_GetSatelliteHWRev                               = 707,
        kOpcodeType_GetSatelliteHWRevResponse                       = 708,
        kOpcodeType_SetDCOutSense                                   = 709,
        kOpcodeType_SetDCOutSenseResponse                           = 710,
        kOpcodeType_ColortuneGainToken                              = 711,
        kOpcodeType_ColortuneGainTokenResponse                      = 712,
        kOpcodeType_SetACMagDetection                               = 713,
        kOpcodeType_GetACMagDetection                               = 714,
        kOpcodeType_GetACMagDetectionResponse                       = 715,
        kOpcodeType_SetACDCOnTimeLimits                             = 716,
        kOpcodeType_GetACDCOnTimeLimits                             = 717,
        kOpcodeType_GetACDCOnTimeLimitsResponse                     = 718,
        /// <summary>
        /// Its getter pair, 768/769, is declared right after this setter but lies numerically
        /// beyond the ADR block that ends at 767. The next numbered member, 720, continues from
        /// this setter's 719.
        /// </summary>
        kOpcodeType_SetPLLInitConfig                                = 719,
        kOpcodeType_GetPLLInitConfig                                = 768,
        kOpcodeType_GetPLLInitConfigResponse                        = 769,
        kOpcodeType_SetPrimaryK3150Version                          = 720,
        kOpcodeType_GetPrimaryK3150Version                          = 721,
        kOpcodeType_GetPrimaryK3150VersionResponse                  = 722,
        kOpcodeType_xyCorrection                                    = 723,
        kOpcodeType_GetTestrackControlChipDiagnostics               = 724,
        kOpcodeType_GetTestrackControlChipDiagnosticsResponse       = 725,
        kOpcodeType_SetAcMagScalar                                  = 726,
        kOpcodeType_GetAcMagScalar                                  = 727,
        kOpcodeType_GetAcMagScalarResponse						    = 728,
        kOpcodeType_IrqTriggerThresholdCommand                      = 729,
        kOpcodeType_IrqTriggerThresholdCommandResponse			    = 730,
        kOpcodeType_SignalingWireEnable                             = 731,
        kOpcodeType_SignalingWireEnableResponse                     = 732,
        kOpcodeType_SetDeviceType                                   = 733,
        kOpcodeType_SetStartInternalCalibration                     = 734,
        kOpcodeType_GetInternalCalibrationResults                   = 735,
        kOpcodeType_GetInternalCalibrationResultsResponse           = 736,
        kOpcodeType_SetNetworkInterfaceDns                          = 737,
        kOpcodeType_GetNetworkInterfaceDns                          = 738,
        kOpcodeType_GetNetworkInterfaceDnsResponse                  = 739,
        /// <summary>
        /// The astro-clamp members take 740 to 743 here, and their save member sits separately at
        /// 756.
        /// </summary>
        kOpcodeType_AstroClampSet                                   = 740,
        kOpcodeType_AstroClampClearAll                              = 741,
        kOpcodeType_AstroClampGet                                   = 742,
        kOpcodeType_AstroClampGetResponse                           = 743,
        /// <summary>
        /// The burn-out getter pair is 744/745, and its setter is 752, declared between 749 and
        /// 753.
        /// </summary>
        kOpcodeType_GetBurnOutState                                 = 744,
        kOpcodeType_GetBurnOutStateResponse                         = 745,
        kOpcodeType_BurnInEEpromTokens                              = 746,
        kOpcodeType_BurnInEEpromTokensResponse                      = 747,
        kOpcodeType_BurnInEEpromLog                                 = 748,
        /// <summary>
        /// This command's reply is 753, not 750. No member holds 750 or 751, and 752 is
        /// SetBurnOutState.
        /// </summary>
        kOpcodeType_VfMonitorTokenCommand                           = 749,
        kOpcodeType_SetBurnOutState                                 = 752,
        kOpcodeType_VfMonitorTokenCommandResponse                   = 753,
        /// <summary>
        /// The request name lacks the Get prefix that its reply (755) carries.
        /// </summary>
        kOpcodeType_AcResetCharacteristics                          = 754,
        kOpcodeType_GetAcResetCharacteristicsResponse               = 755,
        kOpcodeType_AstroClampSave                                  = 756,
        kOpcodeType_BurnInCommand                                   = 757,
        kOpcodeType_BurnInCommandResponse                           = 758,
        kOpcodeType_SetupPCALPWMPort                                = 759,
        kOpcodeType_SetADREndDeviceConfig                           = 760,
        kOpcodeType_GetADREndDeviceInfo                             = 761,
        kOpcodeType_GetADREndDeviceInfoResponse                     = 762,
        kOpcodeType_SetADREndDeviceState                            = 763,
        kOpcodeType_SetADRMasterConfig                              = 764,
        kOpcodeType_GetADRMasterInfo                                = 765,
        kOpcodeType_GetADRMasterInfoResponse                        = 766,
        kOpcodeType_ResetADREndDeviceConfig                         = 767,
        /// <summary>
        /// 770 continues after the 768/769 pair declared above, so 719 through 773 are all held
        /// once each.
        /// </summary>
        kOpcodeType_TelnetFeedback                                  = 770,
        kOpcodeType_IncreaseMb                                      = 771,
        kOpcodeType_DecreaseMb                                      = 772,
        kOpcodeType_StopMb                                          = 773,
        kOpcodeType_SetOTPPatchStatus                               = 774,
        kOpcodeType_GetOTPPatchStatus                               = 775,
        kOpcodeType_GetOTPPatchStatusResponse                       = 776,
        kOpcodeType_N2AuxBoardStatus                                = 777,
        kOpcodeType_N2AuxBoardStatusResponse                        = 778,
        kOpcodeType_setBinaryInputDelay                             = 779,
        kOpcodeType_getBinaryInputDelay                             = 780,
        kOpcodeType_getBinaryInputDelayResponse                     = 781,
        kOpcodeType_activateMomentaryOutput                         = 782,
        kOpcodeType_auxBoardCommand                                 = 783,
        kOpcodeType_auxBoardCommandResponse                         = 784,
        kOpcodeType_enableAnalogCutoff                              = 785,
        kOpcodeType_enableAnalogCutoffQuery                         = 786,
        kOpcodeType_enableAnalogCutoffQueryResponse                 = 787,
        kOpcodeType_n2TesterCommand                                 = 788,
        kOpcodeType_n2TesterCommandResponse                         = 789,
		kOpcodeType_LockRadio										= 790,
        kOpcodeType_SetDisabledSites                                = 791,
        kOpcodeType_GetDisabledSites                                = 792,
        kOpcodeType_GetDisabledSitesResponse                        = 793,
        kOpcodeType_SetAnalogPacketDelay                            = 794,
        kOpcodeType_GetAnalogPacketDelay                            = 795,
        kOpcodeType_GetAnalogPacketDelayResponse                    = 796,
        kOpcodeType_VlsRamQuery                                     = 797,
        kOpcodeType_VlsRamQueryResponse                             = 798,
        kOpcodeType_GetModuleTestToken                              = 799,
        kOpcodeType_GetModuleTestTokenResponse                      = 800,
        kOpcodeType_SetModuleTestToken                              = 801,
        kOpcodeType_QuerySingleAIOConfig                            = 802,
        kOpcodeType_QuerySingleAIOConfigResponse                    = 803,
        kOpcodeType_ReadTriggerLog                                  = 804,
        kOpcodeType_ReadTriggerLogResponse                          = 805,
        kOpcodeType_FaderCommand                                    = 806,
        kOpcodeType_PlayContentV2                                   = 807,
        kOpcodeType_SetRxCompDCOffset                               = 808,
        kOpcodeType_GetRxCompDCOffset                               = 809,
        kOpcodeType_GetRxCompDCOffsetResponse                       = 810,
        kOpcodeType_SetRxCompPeakOffset                             = 811,
        kOpcodeType_GetRxCompPeakOffset                             = 812,
        kOpcodeType_GetRxCompPeakOffsetResponse                     = 813,
        kOpcodeType_SetColortuneEnable                              = 814,
        kOpcodeType_GetColortuneEnable                              = 815,
        kOpcodeType_GetColortuneEnableResponse                      = 816,
        /// <summary>
        /// No member holds 817 or 818 after the colortune-enable triple ends at 816.
        /// </summary>
        kOpcodeType_GetQueueHighWatermark                           = 819,
        kOpcodeType_GetQueueHighWatermarkResponse                   = 820,
        kOpcodeType_VerifiedInterpanStatusResponse                  = 821,
        kOpcodeType_CommitMessage                                   = 822,
        kOpcodeType_DeviceFamily                                    = 823,
        kOpcodeType_DeviceFamilyResponse                            = 824,
        kOpcodeType_EnableOrDisableConfigFile                       = 825,
        kOpcodeType_EnableOrDisableConfigFileQuery                  = 826,
        kOpcodeType_EnableOrDisableConfigFileQueryResponse          = 827,
        kOpcodeType_SatelliteSPIDebugCommand                        = 828,
        /// <summary>
        /// 008's SatelliteProvisioner: the fragments of a satellite's report of its linears, as its
        /// publishing propagator recorded them.
        /// </summary>
        START_PROP_RESPONSE                                         = kOpcodeType_StartPropResponse,
        /// <summary>
        /// The location publish (008's LocalAddressPublisher and DeviceMessageBuilder): a device's own
        /// address, the lamp addresses its CPU serves, the other networks' PAN ids and its Ethernet
        /// gateway announcement (no body); a group's place among the location's groups; a scene's
        /// steps on its outputs (lamps and groups, analog outputs, dimmers, DMX fixtures, dimming
        /// curve content) and the trigger that recalls them, stored under the scene's id; and the
        /// content trigger of an output.
        /// </summary>
        kOpcodeType_SetDeviceSelfAddress                            = 829,
        /// <summary>
        /// The location-publish members fill 829 to 840 with no gaps. After them no member holds
        /// 841 through 869, or 879 through 909.
        /// </summary>
        kOpcodeType_SetLampComponentAddresses                       = 830,
        kOpcodeType_SetConnectedPanIds                              = 831,
        kOpcodeType_PublishEthernetGatewayAddress                   = 832,
        kOpcodeType_SetGroupHierarchy                               = 833,
        kOpcodeType_StoreSceneLampStep                              = 834,
        kOpcodeType_StoreSceneAnalogStep                            = 835,
        kOpcodeType_StoreSceneDimmerStep                            = 836,
        kOpcodeType_StoreSceneDmxStep                               = 837,
        kOpcodeType_StoreSceneCurveStep                             = 838,
        kOpcodeType_StoreSceneTrigger                               = 839,
        kOpcodeType_SetContentTrigger                               = 840,
        /// <summary>
        /// 008's satellite analog I/O publish (AnalogCommandBuilder, TrimMessageFactory): the group a
        /// satellite's analog emergency input reports to, an output's intensity trims, the analog inputs'
        /// confidence (one word a channel), and whether a dimmer output resets on an emergency.
        /// </summary>
        kOpcodeType_SetEmergencyMasterAddress                       = 910,
        /// <summary>
        /// These four take 910 to 913. They are declared before the 1010 member and the 950 block,
        /// so in this part of the type declaration order and numeric order diverge.
        /// </summary>
        kOpcodeType_SetIntensityTrims                               = 911,
        kOpcodeType_SetAnalogInputConfidence                        = 912,
        kOpcodeType_SetResetDimmerOnEmergency                       = 913,
        /// <summary>
        /// The colour director's power for a group's devices (007's LightingViewModel: ActivateGroupDevices and
        /// DeactivateGroupDevices): a ByteValue3, 1 on and 0 off.
        /// </summary>
        kOpcodeType_SetGroupDevicesActive                           = 1010,
        /// <summary>
        /// A hub's provisioning (008's NetworkProvisioner, CloudController) and its data model of networks (PANs),
        /// their telnet settings and published objects (008's CommandResult / DeviceGateway), the network commands and
        /// a satellite's move to a network.
        /// </summary>
        kOpcodeType_StoreSourceAddress                              = 950,
        /// <summary>
        /// The hub block runs without gaps from 950 to 965. No member holds 966 through 979.
        /// </summary>
        kOpcodeType_SetInterfaceMixing                              = 951,
        kOpcodeType_SetNetworkCommand                               = 952,
        kOpcodeType_GetNumKeypads                                   = 953,
        kOpcodeType_GetNumKeypadsResponse                           = 954,
        kOpcodeType_StoreHubProvisioning                            = 955,
        kOpcodeType_StoreHubPan                                     = 956,
        kOpcodeType_GetHubPan                                       = 957,
        kOpcodeType_GetHubPanResponse                               = 958,
        kOpcodeType_StorePanTelnet                                  = 959,
        kOpcodeType_StorePanObjects                                 = 960,
        kOpcodeType_GetPanObjects                                   = 961,
        kOpcodeType_GetPanObjectsResponse                           = 962,
        kOpcodeType_GetShortAddress                                 = 963,
        kOpcodeType_GetShortAddressResponse                         = 964,
        kOpcodeType_SetAssignedNetwork                              = 965,
        /// <summary>
        /// 008's TimeTriggerCommandBuilder: a time trigger stored on the trigger runner at its index
        /// (StoredTimeTrigger), an override step stored at its id (StoredOverrideStep), the clearing of
        /// all override steps and of all trigger overrides, a device's show mask (BitMask128) and show
        /// value (Uint32Value), and the runner's refresh of its stored triggers.
        /// </summary>
        kOpcodeType_StoreTimeTrigger                                = 870,
        /// <summary>
        /// Declared after the 950 block, this run (870 to 876) continues through the keypad pair at
        /// 877/878.
        /// </summary>
        kOpcodeType_StoreOverrideStep                               = 871,
        kOpcodeType_ClearOverrideSteps                              = 872,
        kOpcodeType_ClearTriggerOverrides                           = 873,
        kOpcodeType_SetShowMask                                     = 874,
        kOpcodeType_SetShowValue                                    = 875,
        kOpcodeType_RefreshTimeTriggers                             = 876,
        /// <summary>
        /// 008's KeypadLogicBuilder: the buttons whose presses a keypad reports (ButtonSubscriptions)
        /// and its timer buttons' show groups (KeypadTimeTriggers).
        /// </summary>
        kOpcodeType_SetButtonSubscriptions                          = 877,
        /// <summary>
        /// 878 is the highest value in the 870 run. The next numbered block starts at 980.
        /// </summary>
        kOpcodeType_SetKeypadTimeTriggers                           = 878,
        /// <summary>
        /// 008's provisioning of lamps, keypads and satellites: a chip's identity and firmware (a lamp's, or a
        /// linear's on its satellite channel), the EUI-64s of a satellite's linears, a linear's provisioned
        /// token, a keypad's hardware interface configuration, a satellite's report of its linears
        /// (StartProp: each linear answers in a StartPropResponse fragment the propagator records) and the
        /// serial number of the linear on a satellite's channel.
        /// </summary>
        kOpcodeType_GetChipInfo                                     = 980,
        /// <summary>
        /// The provisioning members fill 980 to 990 with request/reply pairs one apart. They
        /// include StartProp at 987 and its reply at 988.
        /// </summary>
        kOpcodeType_GetChipInfoResponse                             = 981,
        kOpcodeType_GetProviderLongAddresses                        = 982,
        kOpcodeType_GetProviderLongAddressesResponse                = 983,
        kOpcodeType_SetLinearProvisionedToken                       = 984,
        kOpcodeType_GetHardwareInterfaceConfiguration               = 985,
        kOpcodeType_GetHardwareInterfaceConfigurationResponse       = 986,
        kOpcodeType_StartProp                                       = 987,
        /// <summary>
        /// START_PROP_RESPONSE, declared earlier, is defined as this member, and C# allows that
        /// forward reference, so both names hold 988. A switch over this type can carry only one
        /// case for 988, and Enum.GetName for 988 may return either name.
        /// </summary>
        kOpcodeType_StartPropResponse                               = 988,
        kOpcodeType_GetLinearSerialNumber                           = 989,
        kOpcodeType_GetLinearSerialNumberResponse                   = 990,
        /// <summary>
        /// 008's enablement checks (DeviceOperations.ResetDeviceState, the diagnostics' health check): a device's
        /// CPU status, asked with no record and answered with its status.
        /// </summary>
        kOpcodeType_GetCpuStatus                                    = 1090,
        /// <summary>
        /// 004's device facade and session: a lamp's triac mode registers read from the register on, count
        /// of them (register and count; the reply a counted mode list), the session's
        /// long-running, channel-argument, query and three-byte invocations, the window (target id, its
        /// area and two ranges) sent after a lamp state or keypad command, a batch of up to three ids
        /// (16 bytes each), and a hub's security setting (its pre-shared link key, location and network
        /// ids, network key and security flags).
        /// </summary>
        kOpcodeType_GetTriacMode                                    = 1130,
        /// <summary>
        /// The triac-mode pair is 1130/1131, and no member holds 1132. The invocation and storage
        /// members then run from 1133 to 1139, and the two summaries below continue with 1140 and
        /// 1141.
        /// </summary>
        kOpcodeType_GetTriacModeResponse                            = 1131,
        kOpcodeType_InvokeLongRunning                               = 1133,
        kOpcodeType_InvokeWithArgs                                  = 1134,
        kOpcodeType_InvokeQuery                                     = 1135,
        kOpcodeType_SetTargetWindow                                 = 1136,
        kOpcodeType_StoreGuidBatch                                  = 1137,
        kOpcodeType_InvokeWithBytes                                 = 1138,
        kOpcodeType_StoreHubSecurity                                = 1139,
        /// <summary>
        /// The hubs' data publish (008's SatelliteCloudPublisher over the hub's PAN, DeviceGateway): one object of the
        /// PAN's data model stored on the hub (PanObjectRecord: the hub's own entry, a group, an address set, a lamp, a
        /// keypad's proxy and its groups, a button's group or a keypad target).
        /// </summary>
        kOpcodeType_StorePanObject                                  = 1140,
        /// <summary>
        /// The last step of a hub's data publish from 1.16.1 (008's SatelliteCloudPublisher): the hub's link to the
        /// publishing program's satellite channel dropped (no record).
        /// </summary>
        kOpcodeType_DisconnectSatelliteChannel                      = 1141,
        /// <summary>
        /// 008's satellite triggers (ActionFactory.ApplyLampStateOnTrigger): a lamp state held for its
        /// keep-alive, with its fade time and the sender's context (LampStateKeepAliveRecord).
        /// </summary>
        kOpcodeType_ControlSetLampStateKeepAlive                    = 1180,
        /// <summary>
        /// 007's installation home (its lamps' diagnostics, through ILampGateway.RequestStatus): a lamp's
        /// telemetry, asked with no record and answered with its DataMessage (LampTelemetry: temperature
        /// reading, power cycle count, time on and the rest of the record).
        /// </summary>
        kOpcodeType_GetLampTelemetry                                = 1200,
        /// <summary>
        /// At 1201 this reply holds the largest value in the type. The member declared after it, at
        /// 1050, is smaller, so the last declaration is not the highest number.
        /// </summary>
        kOpcodeType_GetLampTelemetryResponse                        = 1201,
        /// <summary>
        /// The opcode of an exists reply's question (a device exists; 004's ExistsStatusHandler reads it); no
        /// message of this protocol asks it.
        /// </summary>
        OpcodeTypeDeviceExists                                      = 1050,

	};
}
