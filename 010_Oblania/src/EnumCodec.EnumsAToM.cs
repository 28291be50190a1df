public partial class EnumCodec {
    /// <summary>
    /// Values with no case of their own, including any future InterpanEvent members, share the
    /// generic text with id 23269. Every ToString helper in this class uses the same fallback.
    /// </summary>
    public static string InterpanEventToString(InterpanEvent evt) {
        switch (evt) {
            case InterpanEvent.AckNone: return StringLookup.GetString(85046);
            case InterpanEvent.AckYes: return StringLookup.GetString(85015);
            default: return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// The values are 0 to 3 in request-method order. The numbers are what travels on the wire, so
    /// existing members must not be renumbered.
    /// </summary>
    public enum APIMethod : int {
		kAPIMethod_Get =	0,
		kAPIMethod_Post =	1,
		kAPIMethod_Put =	2,
		kAPIMethod_Delete =	3
	}

    public enum AcMagnitudeStatus : int {
		kACMeanStatus_OK =	0,
		kACMeanStatus_NotReady =	1,
		kACMeanStatus_UnsupportedK3150 =	2,
		kACMeanStatus_ReadError =	3,
		// 008's DeviceOperations: a normal reading.
		ACMS_normal = kACMeanStatus_OK
	}

    public enum AcdcLifetimecountStatus : int {
		tEmberACDCLifetimeCount_Success =	0,
		tEmberACDCLifetimeCount_Fail =	1
	}

    public enum AcdcWatthourStatus : int {
		tEmberACDCWattHour_Success =	0,
		tEmberACDCWattHour_Fail =	1
	}

    public enum BcastAck : int {
		kPacket_NoBcastAck =	0,
		kPacket_BcastAck =	1
	}

    public enum BrownoutStatus : int {
		kBrownoutStatus_OK =	0,
		kBrownoutStatus_InBrownout =	1,
		kBrownoutStatus_Surge =	2,
		// 008's DeviceOperations: the satellite reports a brownout.
		BROWNOUT_detected = kBrownoutStatus_InBrownout
	}

    /// <summary>
    /// kCalStage_Invalid is 255, the largest value a one-byte field can hold. Stages 24 to 254 are
    /// unused.
    /// </summary>
    public enum CalStage : int {
		kCalStage_Unknown =	0,
		kCalStage_BurnIn_DEPRECATED =	1,
		kCalStage_BurnInFinishedRed =	2,
		kCalStage_BurnInFinishedGreen =	3,
		kCalStage_BurnInFinishedOff =	4,
		kCalStage_K3150Programmed =	5,
		kCalStage_ColdCalibrationComplete =	6,
		kCalStage_HotCalibrationComplete =	7,
		kCalStage_CalibrationComplete =	8,
		kCalStage_CalTableProgrammed =	9,
		kCalStage_BurnInRGB400mA =	10,
		kCalStage_BurnInRGB450mA =	11,
		kCalStage_BurnInRGB500mA =	12,
		kCalStage_BurnInWhite900mA =	13,
		kCalStage_BurnInWhite1A =	14,
		kCalStage_BurnInRGB420mA_A =	15,
		kCalStage_BurnInRGB420mA_B =	16,
		kCalStage_BurnInWhite620mA =	17,
		kCalStage_CalReset =	18,
		kCalStage_DiscoveryMode =	19,
		kCalStage_DiscoveryModeBypassPLL =	20,
		kCalStage_BurnInFinishedBlue =	21,
		kCalStage_HardwareFault =	22,
		kCalStage_ActionReady =	23,
		/// <summary>
		/// The large gap before this member keeps it clear of any stage numbers added later.
		/// </summary>
		kCalStage_Invalid =	255
	}

    public enum CcOutputNormalState : int {
		kCCOutputNormalState_NormallyOpen =	0,
		kCCOutputNormalState_NormallyClosed =	1
	}

    public enum ContentType : int {
		kContentType_Any =	0,
		kContentType_Show =	1,
		kContentType_DmxShow =	2,
		kContentType_ShowStep =	3,
		kContentType_DmxShowStep =	4,
		kContentType_DtwCurve =	5,
		kContentType_DimCurve =	6,
		kContentType_ControllerShow =	7,
		/// <summary>
		/// There are no members for 8 and 9. A byte holding either of them casts to an unnamed
		/// ContentType.
		/// </summary>
		kContentType_TraceShow =	10,
		kContentType_NoContent =	11,
		kContentType_Groups =	12,
		kContentType_FaceplateCfg =	13,
		kContentType_Trigger =	14,
		kContentType_Logic =	15,
		kContentType_LegacyFixtureInfo =	16,
		kContentType_ExtendedDimCurve =	17,
		kContentType_GroupingTree =	18,
		kContentType_GroupingBv =	19,
		kContentType_FastShow =	20,
        // Aliases of members above.
        Show = kContentType_Show,
        // Aliases of members above in the device facade (DeviceController, ControllerSession).
        Instructions = kContentType_Show,
        Pairs = kContentType_ShowStep,
        Text = kContentType_FaceplateCfg,
        // 004's ContentDataHandler: a file that holds no content (no image).
        NOT_AN_IMAGE = kContentType_NoContent
    }

    public enum DeviceFamilyType : int {
		kDeviceFamilyType_OblaniaStandAlone =	0,
		kDeviceFamilyType_ResiHwqs =	1,
		kDeviceFamilyType_CommQuantum =	2,
		kDeviceFamilyType_Unknown =	255,
        // Aliases of members above.
        Unknown = kDeviceFamilyType_Unknown,
        // 008's DeviceCompatibility: the residential (HomeWorks QS) and commercial (Quantum) families.
        Consumer = kDeviceFamilyType_ResiHwqs,
        Professional = kDeviceFamilyType_CommQuantum
    }

    /// <summary>
    /// kDeviceType_Unknown is 255 so that it stays in the same byte as the real device types.
    /// </summary>
    public enum DeviceType : int {
		kDeviceType_Bulb =	0,
		kDeviceType_Linear =	1,
		kDeviceType_USBStick =	2,
		kDeviceType_Keypad =	3,
		kDeviceType_Satellite =	4,
		kDeviceType_N4 =	5,
		kDeviceType_DistributedController =	6,
		kDeviceType_Repeater =	7,
		kDeviceType_ModularBulb =	8,
		kDeviceType_Unknown =	255,
        // Aliases of members above.
        DISTRIBUTED_CONTROLLER = kDeviceType_DistributedController,
        DistributedController = kDeviceType_DistributedController,
        N4 = kDeviceType_N4,
        SATELLITE = kDeviceType_Satellite,
        Satellite = kDeviceType_Satellite,
        Unknown = kDeviceType_Unknown,
        // 008's FirmwareUpgrader: the device type of the controller's own radio, upgraded
        // through the controller's link at address 0 (the ZigBee USB stick, as ILampGateway's dongle is).
        Lkndtnmo = kDeviceType_USBStick,
        // 004's DeviceListHandler: a lamp.
        DeviceTypeLamp = kDeviceType_Bulb
    }

    public enum DiagnosticTestName : int {
		kDiagnosticTestName_neighborTableUtilization =	0,
		kDiagnosticTestName_numberOfHopsFromSource =	1,
		kDiagnosticTestName_NHopTest =	2,
		kDiagnosticTestName_NHopTestStep2 =	3,
		kDiagnosticTestName_LQI =	4,
		kDiagnosticTestName_LQIStep2 =	5,
		kDiagnosticTestName_RSSI =	6,
		kDiagnosticTestName_RSSIStep2 =	7,
		kDiagnosticTestName_TwoHopStatsTest =	8,
		kDiagnosticTestName_TwoHopStatsTestStep2 =	9
	}

    public enum DmxBitSize : int {
		kDMX_8bit =	0,
		kDMX_16bit =	1,
        // Aliases of members above.
        Bit8 = kDMX_8bit,
        Bit16 = kDMX_16bit
	}

    public enum DmxFixtureType : int {
		kDMX_rgb =	0,
		kDMX_rgbi =	1,
		kDMX_rgbw =	2,
		kDMX_rgbwi =	3,
		kDMX_cctDuvI =	4,
		kDMX_I =	5,
		kDMX_cct =	6,
		kDMX_cctI =	7,
		kDMX_scaledI =	8,
		kDMX_masterI =	9,
		kDMX_Relay =	10,
		kDMX_rgba =	11,
		kDMX_rgbai =	12,
		kDMX_XYIVibrancy =	13,
		kDMX_cctDuvIVibrancy =	14,
		kDMX_cctIVibrancy =	15,
		kDMX_cctVibrancy =	16,
		kDMX_IVibrancy =	17,
		kDMX_vibrancy =	18,
		kDMX_power =	19,
        // Aliases of members above.
        Cct = kDMX_cct,
        CctDuvI = kDMX_cctDuvI,
        Cct_I = kDMX_cctI,
        Ccti = kDMX_cctI,
        I = kDMX_I,
        MasterI = kDMX_masterI,
        Master_I = kDMX_masterI,
        RGB = kDMX_rgb,
        RGBI = kDMX_rgbi,
        RGBW = kDMX_rgbw,
        Rgb = kDMX_rgb,
        Rgba = kDMX_rgba,
        Rgbai = kDMX_rgbai,
        Rgbi = kDMX_rgbi,
        Rgbw = kDMX_rgbw,
        Rgbwi = kDMX_rgbwi,
        Scaled_I = kDMX_scaledI,
        Vibrancy = kDMX_vibrancy,
        cct = kDMX_cct,
        cctDuvI = kDMX_cctDuvI,
        cctI = kDMX_cctI,
        i = kDMX_I,
        masterI = kDMX_masterI,
        relay = kDMX_Relay,
        rgb = kDMX_rgb,
        rgba = kDMX_rgba,
        rgbai = kDMX_rgbai,
        rgbi = kDMX_rgbi,
        rgbw = kDMX_rgbw,
        rgbwi = kDMX_rgbwi,
        scaledI = kDMX_scaledI,
        // 008's AnalogCommandBuilder: the driver an analog input's level drives its targets as (an
        // output following the input takes it as a fixture of this type): a ballast or driver dimmed
        // by the level, a relay (contact closure), a potentiometer's level, the master intensity.
        FLUORESCENT_DRIVER = kDMX_scaledI,
        ECOSYSTEM_DRIVER = kDMX_scaledI,
        ZERO_TO_TEN_DRIVER = kDMX_scaledI,
        FOUR_TO_TWENTY_MILLAMP_DRIVER = kDMX_scaledI,
        METAL_HALIDE_DRIVER = kDMX_scaledI,
        CCT_DAMP_RH_DRIVER = kDMX_scaledI,
        HALOGEN_DRIVER = kDMX_scaledI,
        CONT_CLOSURE_DRIVER = kDMX_Relay,
        EXT_OLCT_RLY_DRIVER = kDMX_Relay,
        POT_MASTER_CONTROL = kDMX_masterI,
        POT_4_20MA_DRIVER = kDMX_I,
        POT_FLUORESCENT_DRIVER = kDMX_I,
        POT_0_10V_ECOSYSTEM_DRIVER = kDMX_I,
        POT_METAL_HALIDE_DRIVER = kDMX_I,
        POT_HALOGEN_DRIVER = kDMX_I,
        // 007's DMX master-intensity text converter: the fixture driven by its master intensity alone.
        ControlIw = kDMX_masterI
    }

    /// <summary>
    /// These are bit flags that callers can OR together. Combined values such as 3 (kDMX_hasFade |
    /// kDMX_setMasterBrightness) have no member of their own. kDMX_none (0) means no flag is set.
    /// </summary>
    public enum DmxOptions : int {
		kDMX_none =	0,
		kDMX_hasFade =	1,
		kDMX_setMasterBrightness =	2,
		kDMX_alwaysApply =	4,
		kDMX_sourceAlwaysApply =	8,
		kDMX_applyPower =	16,
        // Aliases of members above.
        AlwaysApply = kDMX_alwaysApply,
        None = kDMX_none,
        // 008's SatelliteDmxMessages: a DMX input trigger's brightness override (it sets the master
        // brightness), and the six-channel mode of firmware at 1.7D and later (the power channel applied).
        BrightnessOverride = kDMX_setMasterBrightness,
        SixChannelModeOn = kDMX_applyPower,
        // 007's DMX fade box converter: the profile has a fade-time channel.
        HasFadeBox = kDMX_hasFade
    }

    /// <summary>
    /// The values start at 1, so a zeroed field matches neither state.
    /// </summary>
    public enum EEmergencyState : int {
		kEmergencyState_cfg =	1,
		kEmergencyState_active =	2
	}

    /// <summary>
    /// Each option takes its own bit, so a single command can carry several options ORed together.
    /// </summary>
    public enum EFaderCommandOptions : int {
		kFaderCmdOption_absolute =	1,
		kFaderCmdOption_additive =	2,
		kFaderCmdOption_start =	4,
		kFaderCmdOption_stop =	8,
		kFaderCmdOption_lowerToOff =	16,
		kFaderCmdOption_doNotRaiseFromOff =	32,
		kFaderCmdOption_noBacktracking =	64
	}

    /// <summary>
    /// Bit flags. A combined value such as 5 (useContentMbValue | useFade) has no named member.
    /// </summary>
    public enum EOptionSelect : int {
		kOptionSelect_useContentMbValue =	1,
		kOptionSelect_ignoreMb =	2,
		kOptionSelect_useFade =	4
	}

    /// <summary>
    /// Bit flags. Setting several bits at once is allowed by the values, but their meaning when
    /// combined is not defined here.
    /// </summary>
    public enum EPublishCmdOptions : int {
		kPublishCmd_ResponseExpected =	1,
		kPublishCmd_MultipleResponsesExpected =	2,
		kPublishCmd_SuppressResponse =	4,
		kPublishCmd_SaveResponse =	8
	}

    public enum ERamAction : int {
		kRam_Read =	1,
		kRam_Write =	2,
		// 008's DeviceOperations: its reads of a lamp's line-sense words.
		ERA_READ_BUILDTIME = kRam_Read
	}

    public enum EShowAction : int {
		kShowAction_set =	0,
		kShowAction_append =	1
	}

    public enum ETelnetLampStatus : int {
		kTelnetLampStatus_Off =	0,
		kTelnetLampStatus_On =	1,
		kTelnetLampStatus_Unknown =	2
	}

    /// <summary>
    /// kApplyToAll equals kApplyToValidEmitterState | kApplyToInvalidEmitterState (1 | 2 = 3), so
    /// it can be tested as both bits.
    /// </summary>
    public enum EmitterState : int {
		kApplyToValidEmitterState =	1,
		kApplyToInvalidEmitterState =	2,
		kApplyToAll =	3
	}

    public enum FadeType : int {
		kFadeType_Linear =	1
	}

    public enum GetXMLSubtreeFromConfigurationResponseStatus : int {
		kGetXMLSubtreeFromConfigurationResponse_OK =	0,
		kGetXMLSubtreeFromConfigurationResponse_TotalLengthTooBig =	1,
		kGetXMLSubtreeFromConfigurationResponse_ParentNodeDoesNotExist =	2,
		kGetXMLSubtreeFromConfigurationResponse_XMLParseError =	3,
	    // 004's ConfigurationDataHandler: a subtree read, a path that names no node.
	    GET_XML_SUBTREE_FROM_CONFIGURATION_RESPONSE_STATUS_SUCCESS = kGetXMLSubtreeFromConfigurationResponse_OK,
	    GET_XML_SUBTREE_FROM_CONFIGURATION_RESPONSE_STATUS_INVALID_FROM_PATH = kGetXMLSubtreeFromConfigurationResponse_ParentNodeDoesNotExist,
	    // 004's XmlSubtreeResponseHandler: the same two.
	    success = kGetXMLSubtreeFromConfigurationResponse_OK,
	    errorReadingFile = kGetXMLSubtreeFromConfigurationResponse_ParentNodeDoesNotExist
	}

    /// <summary>
    /// The values start at 1, and there are no members for 0 or 2. A zeroed field therefore reads
    /// as an unnamed HardwareType.
    /// </summary>
    public enum HardwareType : int {
		kHardwareType_ZigBee =	1,
		kHardwareType_Satellite =	3,
		kHardwareType_Linear =	4,
		kHardwareType_K3150 =	5,
		kHardwareType_StoreOnTargetController =	6,
		kHardwareType_PublishingPropagatorData =	7,
		kHardwareType_SatelliteSecureImage =	8,
		kHardwareType_AuxBoard =	9,
		kHardwareType_Unknown =	10,
        // Aliases of members above.
        AUXBOARD = kHardwareType_AuxBoard,
        SATELLITE = kHardwareType_Satellite,
        // 008's firmware catalog: a hub's image (the K3150: 004's DeviceInfo reports a
        // K3150 version beside a MAC address), and the controller (CPU) image of a device whose
        // controller hardware revision IImxDevice gives (a satellite's).
        CLOUD = kHardwareType_K3150,
        CONTROLLER = kHardwareType_Satellite,
        // 008's DeviceHardwareHelper: a device's radio (ZigBee) image, its CPU (controller) image,
        // and the image of a satellite's linear lamps.
        Ember = kHardwareType_ZigBee,
        CPU = kHardwareType_Satellite,
        Lamp = kHardwareType_Linear,
        // 008's FirmwareUpgrader: its radio, satellite and linear chips are the ones above; the images it
        // sends for propagation are stored on the target; its progress reports' own
        // marker (no chip) and 004 FirmwareUpdater's EXTENTED_BLE / IXLV_SK name no hardware of this protocol.
        Rcu = kHardwareType_ZigBee,
        SatelliteEmberComprehensive = kHardwareType_Satellite,
        LinearComprehensive = kHardwareType_Linear,
        EmberEeprom = kHardwareType_StoreOnTargetController,
        FirmwareUpgradeServiceInternal = kHardwareType_Unknown,
        EXTENTED_BLE = kHardwareType_Unknown,
        IXLV_SK = kHardwareType_Unknown,
        // 007's ZigBee prompt: the radio of the keypad-type device at the end of the USB link (the dongle's ZigBee chip).
        KEYPAD = kHardwareType_ZigBee
    }

    public enum InterfaceType : int {
		kInterfaceType_ZigBee =	0,
		kInterfaceType_Wifi =	1,
		kInterfaceType_Eth =	2,
		kInterfaceType_Timer =	3,
		kInterfaceType_Gphy =	4,
		kInterfaceType_DALI_In =	5,
		kInterfaceType_DALI_Out =	6,
		kInterfaceType_DMX =	7,
		kInterfaceType_DMXInput =	8,
		kInterfaceType_AnalogInput =	9,
		kInterfaceType_Triac =	10,
		kInterfaceType_Button =	11,
		/// <summary>
		/// There is no member for 12.
		/// </summary>
		kInterfaceType_Memory =	13,
		kInterfaceType_Clk =	14,
		kInterfaceType_Usb =	15,
		kInterfaceType_SPI =	16,
		kInterfaceType_SAT =	17,
		kInterfaceType_Keypad =	18,
		kInterfaceType_ContactClosure =	19,
		kInterfaceType_AnalogOutput =	20,
		kInterfaceType_GphyRepeater =	21,
		kInterfaceType_SAT_TxnManager =	22,
		kInterfaceType_GroupUnicast =	23,
		kInterfaceType_ShowPlayer =	24,
		kInterfaceType_None =	25,
		kInterfaceType_Interpan =	26,
		kInterfaceType_ButtonGroup =	27,
		kInterfaceType_Cloud =	28,
		kInterfaceType_Belridor =	29,
		kInterfaceType_Telnet =	30,
		kInterfaceType_ADR =	31,
		kInterfaceType_LampGroup =	32,
		kInterfaceType_PublishingPropagator =	33,
		kInterfaceType_InterpanStatus =	34,
		kInterfaceType_ZigBeeUnicast =	35,
		kInterfaceType_ZigBeeBroadcast =	36,
        // Aliases of members above.
        ANALOG_INPUT = kInterfaceType_AnalogInput,
        BUTTON = kInterfaceType_Button,
        Belridor = kInterfaceType_Belridor,
        Button = kInterfaceType_Button,
        CLOUD = kInterfaceType_Cloud,
        CONTACT_CLOSURE = kInterfaceType_ContactClosure,
        ContactClosure = kInterfaceType_ContactClosure,
        DALI_IN = kInterfaceType_DALI_In,
        DALI_OUT = kInterfaceType_DALI_Out,
        DMX = kInterfaceType_DMX,
        DMX_INPUT = kInterfaceType_DMXInput,
        KEYPAD = kInterfaceType_Keypad,
        Keypad = kInterfaceType_Keypad,
        // 008's KeypadLogicBuilder: a keypad's button (its number as the port).
        keyed = kInterfaceType_Button,
        MEMORY = kInterfaceType_Memory,
        Memory = kInterfaceType_Memory,
        NONE = kInterfaceType_None,
        None = kInterfaceType_None,
        SPI = kInterfaceType_SPI,
        TIMER = kInterfaceType_Timer,
        TRIAC = kInterfaceType_Triac,
        Timer = kInterfaceType_Timer,
        USB = kInterfaceType_Usb,
        WIFI = kInterfaceType_Wifi,
        ZIGBEE = kInterfaceType_ZigBee,
        // 008's SatelliteCloudPublisher: a keypad's state reported to the cloud and a keypad's button (its number as
        // the port).
        OBLANIA = kInterfaceType_Cloud,
        BTN = kInterfaceType_Button,
        Zigbee = kInterfaceType_ZigBee,
        // Aliases of members above in the device facade (DeviceController, ControllerSession).
        Local = kInterfaceType_None,
        HttpConnectionToOblania = kInterfaceType_ZigBeeUnicast,
        io_type_wifi = kInterfaceType_Wifi,
        // A hub's local link in the hub registry (008's CloudHub, HubControllerService):
        // the hubs' own network (Ethernet), or the hub reached through the cloud.
        Ketranet = kInterfaceType_Eth,
        Bluetooth = kInterfaceType_Cloud,
        // A satellite's own channels (its local addresses, 008's DeviceGroupManager).
        Native = kInterfaceType_SAT,
        // 008's DemoModeConfigurator: a tunable emitter's local address on its satellite (a channel
        // of the satellite, as Native).
        Cool = kInterfaceType_SAT,
        // 008's NetworkProvisioner: a hub's local controller on its ZigBee (RF4CE) radio.
        RF4CE = kInterfaceType_ZigBee,
        // 008's AnalogCommandBuilder: a satellite's analog inputs (the source of its analog triggers).
        AnalogIo = kInterfaceType_AnalogInput,
        // 008's LocalAddressPublisher: where a device forwards a group's requests (the time trigger
        // runner's timer, the Ethernet link to the keypads).
        TIME = kInterfaceType_Timer,
        ETHERNET = kInterfaceType_Eth,
        // 004's DeviceListHandler: a device list's pages, the serial link's state, the WiFi state, no interface (its
        // virtual interface is none of this protocol's, so it takes the next value).
        InterfaceTypeVirtual = 37,
        InterfaceTypeSerial = kInterfaceType_Usb,
        InterfaceTypeWiFi = kInterfaceType_Wifi,
        InterfaceTypeNone = kInterfaceType_None
    }

    public enum K3150HardwareVersion : int {
		kK3150_HW_PAR25 =	0,
		kK3150_HW_PAR30 =	1
	}

    public enum KNodetestMode : int {
		kNodetestMode_Tx =	0,
		kNodetestMode_Rx =	1,
		kNodetestMode_Stream =	2
	}

    public enum OblaniaPeripheralState : int {
		kPeripheralState_Unknown =	0,
		kPeripheralState_USB =	1,
		kPeripheralState_I2CDebug =	2,
		kPeripheralState_I2CApplication =	3,
		kPeripheralState_SPI =	4,
		kPeripheralState_kNodetest =	5,
		kPeripheralState_kNodetest_Start =	6,
		kPeripheralState_TriacDimmer =	7,
		kPeripheralState_Analog =	8,
		kPeripheralState_SPINoCTS =	9,
		kPeripheralState_DistributedController =	10,
		kPeripheralState_Invalid =	255
	}

    public enum OblaniaStatusCode : int {
        // ResponseHandler's statuses (aliases of members below): a failed reply check, no reply in time,
        // and a request the serial link did not ack.
        AUTHENTICATION_FAILED = kStatus_Error,
        NO_DATA = kStatus_NoResponseReceived,
        COULD_NOT_CONNECT = kStatus_SerialMessageSendFail,
        // ReadinessStatusHandler's statuses: an unready or expired request, and a ready one whose status
        // never came.
        OblaniaDeviceRuntimeError = kStatus_Error,
        DeviceNotSentStatusYet = kStatus_NoStatusSet,
        // GenericHandlerWithResponse's statuses: no reply in time (as GenericHandler's timeout), and a
        // request the serial link did not take; GenericHandlerWithMultipleResponses': no node to
        // answer, and a request that did not go out over the mesh.
        ExecutionTimeout = kStatus_NoResponseReceived,
        FailedSending = kStatus_SerialMessageSendFail,
        LIGHTING_NODE_NOT_FOUND = kStatus_TargetDoesNotExist,
        LIGHTING_NODE_COMMS_ERROR = kStatus_ZigbeeMessageSendFail,
		kStatus_Success =	0,
		kStatus_NodeAlreadyProvisioned =	1,
		kStatus_NoResponseReceived =	2,
		kStatus_ProvisioningDongleNotJoined =	3,
		kStatus_ProvisioningTimeoutError =	4,
		kStatus_ProvisioningDevicesFailedToJoin =	5,
		kStatus_NetworkingStackStatusLocked =	6,
		kStatus_InvalidHardwareType =	7,
		kStatus_InvalidAddressType =	8,
		kStatus_SerialMessageSendFail =	9,
		kStatus_ZigbeeMessageSendFail =	10,
		kStatus_InvalidNetwork =	11,
		kStatus_NoStatusSet =	12,
		kStatus_Error =	13,
		/// <summary>
		/// There is no member for 14. Code that switches on this enum must not assume the values
		/// run without gaps.
		/// </summary>
		kStatus_InsufficientMemory =	15,
		kStatus_InvalidHash =	16,
		kStatus_VersionCheckFailed =	17,
		kStatus_FirmwarePropagatorError =	18,
		kStatus_PublishingPropagatorError =	19,
		kStatus_MessageNotSentNoDestination =	20,
		kStatus_ProvisioningFileUploadFailed =	21,
		kStatus_TargetDoesNotExist =	22,
		kStatus_ConnectionNotAvailable =	23,
		kStatus_FileSaveFailed =	24,
		kStatus_SPIMessageSendFail =	25,
		kStatus_WaitForMessageCompleteCancelled =	26,
		kStatus_SuppressedResponseRetrievalTimeout =	27,
		kStatus_PeerPANsFull =	28,
		kStatus_InvalidCommand =	29,
		kStatus_InvalidLength =	30,
		kStatus_PublishInProgress =	31,
		kStatus_DeviceNotInitialized =	32,
		kStatus_InvalidKimg =	33,
		kStatus_linkStatusTimeout =	34,
		kStatus_RadioLocked =	35,
		kStatus_RadioNotLocked =	36,
		kStatus_oblaniaTransactionInvalidPointer =	37,
		kStatus_oblaniaTransactionQueueIsFull =	38,
        // Aliases of members above.
        Error = kStatus_Error,
        InsufficientMemory = kStatus_InsufficientMemory,
        KS_SUCCESS = kStatus_Success,
        KS_success = kStatus_Success,
        KTR_SUCCESS = kStatus_Success,
        NO_ERROR = kStatus_Success,
        OBLANIA_NO_ERROR = kStatus_Success,
        OBLANIA_OK = kStatus_Success,
        OBLANIA_STATUS_CODE_SUCCESS = kStatus_Success,
        OBLANIA_STATUS_OK = kStatus_Success,
        OBLANIA_STATUS_SUCCESS = kStatus_Success,
        OK = kStatus_Success,
        OblaniaDeviceNoError = kStatus_Success,
        OblaniaStatusCodeSuccess = kStatus_Success,
        OblaniaSuccess = kStatus_Success,
        Oblania_SUCCESS = kStatus_Success,
        Operation_OK = kStatus_Success,
        PASS = kStatus_Success,
        SSMKETRA_SUCCESS = kStatus_Success,
        SUCCESS = kStatus_Success,
        Success = kStatus_Success,
        ks_ok = kStatus_Success,
        success = kStatus_Success,
        // 004's PublishingPropagatorHandler: the publishing propagator's failure.
        OblaniaStatusCodeFirmwareSetLedStateCorrupt = kStatus_PublishingPropagatorError,
        // 004's handlers: a device answering from its bootloader (DeviceInfoHandler5 reports it itself, no reply
        // carries it), a reply that fails its format check, and the interpan handlers' failed reply and transport.
        DFU_MODE = 39,
        PayloadFormatError = kStatus_InvalidLength,
        StatusFail = kStatus_Error,
        TransportFail = kStatus_SerialMessageSendFail,
        // 004's MultiPartResponseHandler: a fixture with no ping reply.
        Failure = kStatus_Error,
        // 004's ConfigurationDataHandler: a subtree that could not be read.
        OBLANIA_STATUS_UNKNOWN = kStatus_Error,
        // 004's SubscriptionResponseHandler: a publish that failed.
        PublishFailed = kStatus_PublishingPropagatorError,
        // 004's XmlSubtreeResponseHandler: a subtree that could not be read.
        failure = kStatus_Error
    }

    public enum OblaniaStatusPayloadType : int {
		oblaniaStatusPayloadType_upgradeTargetFirmwareStatus =	0,
		oblaniaStatusPayloadType_none =	1
	}

    public enum LampStateType : int {
		kLampStateType_VLS =	1,
		kLampStateType_CCT =	2
	}

    public enum LinkOpcode : int {
		kLinkOpcode_SendPacket =	0,
		kLinkOpcode_PacketReceived =	1,
		kLinkOpcode_PacketStatus =	2
	}

    public enum LoggingAddressSetStatus : int {
		tEmberLoggingAddressSet_Success =	0,
		tEmberLoggingAddressSet_Fail =	1
	}

    public enum MessageType : int {
		kMessageType_Unicast =	0,
		kMessageType_Groupcast =	1,
		kMessageType_Broadcast =	2,
		kMessageType_Setup =	3,
		kMessageType_Local =	4,
		kMessageType_NoDestination =	5,
        // Aliases of members above.
        Broadcast = kMessageType_Broadcast,
        Local = kMessageType_Local,
        Setup = kMessageType_Setup,
        Unicast = kMessageType_Unicast,
        // 004's ExistsStatusHandler: a reply message (no message of this protocol has that type).
        MessageTypeResponse = 6,
        // 004's ContentDataHandler: the header of a file's instruction list (no destination).
        IMGBLOCK_TYPE_INSTR = kMessageType_NoDestination
    }

    /// <summary>
    /// Reads one byte as the whole field. The shift only matters for multi-byte fields; here it
    /// leaves the byte unchanged. The cast does no range check, so a byte with no named member
    /// still becomes a TVerifiedInterpanStatus value, and the matching ToString sends it to the
    /// shared default text. The return value is the offset of the next field, here offset + 1. An
    /// offset at or past the buffer end throws IndexOutOfRangeException before result is assigned.
    /// </summary>
    public static int ReadVerifiedInterpanStatus(byte[] buffer, int offset, out TVerifiedInterpanStatus result) { uint value = 0; value = (value << 8) | buffer[offset]; result = (TVerifiedInterpanStatus) value; return offset + 1; }
    /// <summary>
    /// Only the low 8 bits of the value are written. A value above 255 would wrap silently, for
    /// example 258 becomes 2. The return value is the offset just past the written byte, so calls
    /// can be chained.
    /// </summary>
    public static int WriteVerifiedInterpanStatus(byte[] buffer, int offset, TVerifiedInterpanStatus input) { uint value = (uint) input; buffer[offset] = (byte) ((value >> 0) & 0xFF); return offset + 1; }
    /// <summary>
    /// The input is ignored because this field is always one byte on the wire. The size must stay
    /// in step with the read and write methods above.
    /// </summary>
    public static int GetVerifiedInterpanStatusSize(TVerifiedInterpanStatus input) { return 1; }
    /// <summary>
    /// This switch names only two members. Any other value falls to the shared fallback text rather
    /// than throwing.
    /// </summary>
    public static string VerifiedInterpanStatusToString(TVerifiedInterpanStatus input) {
            switch (input) {
                case TVerifiedInterpanStatus.kVerifiedInterpanStatus_success: return StringLookup.GetString(85247);
                case TVerifiedInterpanStatus.kVerifiedInterpanStatus_oneOrMoreQueuesFull: return StringLookup.GetString(85215);
                default: return StringLookup.GetString(23269);
            }
    }
    public static int ReadVerifiedInterpanOptions(byte[] buffer, int offset, out TVerifiedInterpanOptions result) { uint value = 0; value = (value << 8) | buffer[offset]; result = (TVerifiedInterpanOptions) value; return offset + 1; }
    public static int WriteVerifiedInterpanOptions(byte[] buffer, int offset, TVerifiedInterpanOptions input) { uint value = (uint) input; buffer[offset] = (byte) ((value >> 0) & 0xFF); return offset + 1; }
    public static int GetVerifiedInterpanOptionsSize(TVerifiedInterpanOptions input) { return 1; }
    public static string VerifiedInterpanOptionsToString(TVerifiedInterpanOptions input) {
            switch (input) {
                case TVerifiedInterpanOptions.kVerifiedInterpanOptions_none: return StringLookup.GetString(85155);
                case TVerifiedInterpanOptions.kVerifiedInterpanOptions_waitForGrouptrackerCommit: return StringLookup.GetString(85125);
                default: return StringLookup.GetString(23269);
            }
    }
    /// <summary>
    /// This is the one-byte layout again. Filter modes other than off, colorOnly and any read
    /// without error and display as the fallback text.
    /// </summary>
    public static int ReadShowFilterMode(byte[] buffer, int offset, out TShowFilterMode result) { uint value = 0; value = (value << 8) | buffer[offset]; result = (TShowFilterMode) value; return offset + 1; }
    public static int WriteShowFilterMode(byte[] buffer, int offset, TShowFilterMode input) { uint value = (uint) input; buffer[offset] = (byte) ((value >> 0) & 0xFF); return offset + 1; }
    public static int GetShowFilterModeSize(TShowFilterMode input) { return 1; }
    public static string ShowFilterModeToString(TShowFilterMode input) {
            switch (input) {
                case TShowFilterMode.kShowFilterMode_off: return StringLookup.GetString(85328);
                case TShowFilterMode.kShowFilterMode_colorOnly: return StringLookup.GetString(85324);
                case TShowFilterMode.kShowFilterMode_any: return StringLookup.GetString(85282);
                default: return StringLookup.GetString(23269);
            }
    }
    /// <summary>
    /// The same one-byte layout as the other Read helpers. kDeviceFamilyType_Unknown (255) is the
    /// largest value that still fits the byte.
    /// </summary>
    public static int ReadDeviceFamilyType(byte[] buffer, int offset, out DeviceFamilyType result) { uint value = 0; value = (value << 8) | buffer[offset]; result = (DeviceFamilyType) value; return offset + 1; }
    /// <summary>
    /// Writing kDeviceFamilyType_Unknown stores 0xFF, and reading it back gives the same member.
    /// </summary>
    public static int WriteDeviceFamilyType(byte[] buffer, int offset, DeviceFamilyType input) { uint value = (uint) input; buffer[offset] = (byte) ((value >> 0) & 0xFF); return offset + 1; }
    public static int GetDeviceFamilyTypeSize(DeviceFamilyType input) { return 1; }
    public static string DeviceFamilyTypeToString(DeviceFamilyType input) {
            switch (input) {
                case DeviceFamilyType.kDeviceFamilyType_OblaniaStandAlone: return StringLookup.GetString(85278);
                case DeviceFamilyType.kDeviceFamilyType_ResiHwqs: return StringLookup.GetString(85500);
                case DeviceFamilyType.kDeviceFamilyType_CommQuantum: return StringLookup.GetString(85459);
                case DeviceFamilyType.kDeviceFamilyType_Unknown: return StringLookup.GetString(85429);
                default: return StringLookup.GetString(23269);
            }
    }
    /// <summary>
    /// This is the one-byte layout again. Request and response commands are separate members, and
    /// each has its own text in SPIDebugCommandToString.
    /// </summary>
    public static int ReadSPIDebugCommand(byte[] buffer, int offset, out SPIDebugCommand result) { uint value = 0; value = (value << 8) | buffer[offset]; result = (SPIDebugCommand) value; return offset + 1; }
    public static int WriteSPIDebugCommand(byte[] buffer, int offset, SPIDebugCommand input) { uint value = (uint) input; buffer[offset] = (byte) ((value >> 0) & 0xFF); return offset + 1; }
    public static int GetSPIDebugCommandSize(SPIDebugCommand input) { return 1; }
    public static string SPIDebugCommandToString(SPIDebugCommand input) {
            switch (input) {
                case SPIDebugCommand.kSPIDebugCommand_queryErrors: return StringLookup.GetString(85419);
                case SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse: return StringLookup.GetString(85388);
                case SPIDebugCommand.kSPIDebugCommand_resetErrors: return StringLookup.GetString(85609);
                case SPIDebugCommand.kSPIDebugCommand_resetErrorsResponse: return StringLookup.GetString(85578);
                default: return StringLookup.GetString(23269);
            }
    }
    public static int ReadEnableOrDisableConfigFile(byte[] buffer, int offset, out TEnableOrDisableConfigFile result) { uint value = 0; value = (value << 8) | buffer[offset]; result = (TEnableOrDisableConfigFile) value; return offset + 1; }
    public static int WriteEnableOrDisableConfigFile(byte[] buffer, int offset, TEnableOrDisableConfigFile input) { uint value = (uint) input; buffer[offset] = (byte) ((value >> 0) & 0xFF); return offset + 1; }
    public static int GetEnableOrDisableConfigFileSize(TEnableOrDisableConfigFile input) { return 1; }
    public static string EnableOrDisableConfigFileToString(TEnableOrDisableConfigFile input) {
            switch (input) {
                case TEnableOrDisableConfigFile.kEnableOrDisableConfigFile_disable: return StringLookup.GetString(85527);
                case TEnableOrDisableConfigFile.kEnableOrDisableConfigFile_enable: return StringLookup.GetString(85746);
                default: return StringLookup.GetString(23269);
            }
    }
}
