public partial class EnumCodec
{




    /// <summary>
    /// Returns a display string for a SetupCommand value by mapping each listed enum member to a
    /// fixed integer id and handing that id to StringLookup.GetString. The method is static and
    /// reads no fields, so it needs no instance or setup before use. No command name appears as
    /// literal text here: changing what a command is shown as means changing what StringLookup
    /// returns for its id, while changing which id a command uses means editing its case below.
    /// </summary>
    public static string GetSetupCommandName(SetupCommand command)
        {switch (command){
            // The ids do not follow the order of the enum members. This first case uses 4592 and
            // the next uses 4571, so no id can be worked out from its neighbours. Each mapping has
            // to be read from its own case.
            case SetupCommand.kSetupCommandType_TriggerCommissioning:return StringLookup.GetString(4592);
            case SetupCommand.kSetupCommandType_LocalCommand:return StringLookup.GetString(4571);
            // The firmware-transfer members come in request/response pairs, and each half has its
            // own id. For example, BeginFirmwareFileTransfer yields GetString(4538) and its
            // response yields GetString(4494). Output built from this method can therefore tell
            // the two directions apart.
            case SetupCommand.kSetupCommandType_BeginFirmwareFileTransfer:return StringLookup.GetString(4538);
            case SetupCommand.kSetupCommandType_BeginFirmwareFileTransferResponse:return StringLookup.GetString(4494);
            case SetupCommand.kSetupCommandType_BeginFirmwareFileTransferPage:return StringLookup.GetString(4698);
            case SetupCommand.kSetupCommandType_BeginFirmwareFileTransferPageResponse:return StringLookup.GetString(4650);
            // FirmwareFileTransferBlock has no matching response case. Only the member listed here
            // maps to 4834.
            case SetupCommand.kSetupCommandType_FirmwareFileTransferBlock:return StringLookup.GetString(4834);
            case SetupCommand.kSetupCommandType_EndFirmwareFileTransferPage:return StringLookup.GetString(4790);
            case SetupCommand.kSetupCommandType_EndFirmwareFileTransferPageResponse:return StringLookup.GetString(4760);
            case SetupCommand.kSetupCommandType_EndFirmwareFileTransfer:return StringLookup.GetString(4946);
            case SetupCommand.kSetupCommandType_EndFirmwareFileTransferResponse:return StringLookup.GetString(4920);
            // The three CommitFirmwareUpdate members use three different ids (5110, 5073 and
            // 5038). Merging them into one case would make all three return the same string.
            case SetupCommand.kSetupCommandType_CommitFirmwareUpdate:return StringLookup.GetString(5110);
            case SetupCommand.kSetupCommandType_CommitFirmwareUpdateStoreImage:return StringLookup.GetString(5073);
            case SetupCommand.kSetupCommandType_CommitFirmwareUpdateStoreImageResponse:return StringLookup.GetString(5038);
            case SetupCommand.kSetupCommandType_CommitPublishingPropagator:return StringLookup.GetString(3175);
            case SetupCommand.kSetupCommandType_CommitPublishingPropagatorResponse:return StringLookup.GetString(3144);
            case SetupCommand.kSetupCommandType_EraseFirmwareImages:return StringLookup.GetString(3077);
            // GetVersionInfo maps to 3311 and its response maps to 3276. Callers comparing the
            // returned strings will see two different values for the request and the reply.
            case SetupCommand.kSetupCommandType_GetVersionInfo:return StringLookup.GetString(3311);
            case SetupCommand.kSetupCommandType_GetVersionInfoResponse:return StringLookup.GetString(3276);
            case SetupCommand.kSetupCommandType_SetPeripheralState:return StringLookup.GetString(3221);
            case SetupCommand.kSetupCommandType_GetK3150ProgrammingStatus:return StringLookup.GetString(3454);
            case SetupCommand.kSetupCommandType_GetK3150ProgrammingStatusResponse:return StringLookup.GetString(3394);
            case SetupCommand.kSetupCommandType_MissingLampsReport:return StringLookup.GetString(3358);
            // The network members switch between the 3500s, 3600s, 3700s and 3800s with no fixed
            // stride. Tracing GetDevicesOnCurrentNetworkResponseV2 gives 3717, while the plain
            // response gives 3784.
            case SetupCommand.kSetupCommandType_GenerateNewNetwork:return StringLookup.GetString(3579);
            case SetupCommand.kSetupCommandType_GenerateNewNetworkResponse:return StringLookup.GetString(3524);
            case SetupCommand.kSetupCommandType_GetDevicesOnCurrentNetwork:return StringLookup.GetString(3497);
            // The legacy response and the two newer responses of GetDevicesOnCurrentNetwork each
            // have their own case and id (3706, 3784 and 3717). Removing any one of them sends
            // that member to the default string.
            case SetupCommand.kSetupCommandType_GetDevicesOnCurrentNetworkLegacyResponse:return StringLookup.GetString(3706);
            case SetupCommand.kSetupCommandType_JoinDeviceToNetwork:return StringLookup.GetString(3633);
            // JoinOrUnjoinResponse is a single member with the single id 3611. Both join and
            // unjoin requests share this one response name, which is returned regardless of which
            // request it answers.
            case SetupCommand.kSetupCommandType_JoinOrUnjoinResponse:return StringLookup.GetString(3611);
            case SetupCommand.kSetupCommandType_UnjoinDeviceFromNetwork:return StringLookup.GetString(3810);
            case SetupCommand.kSetupCommandType_GetDevicesOnCurrentNetworkResponse:return StringLookup.GetString(3784);
            case SetupCommand.kSetupCommandType_GetDevicesOnCurrentNetworkResponseV2:return StringLookup.GetString(3717);
            case SetupCommand.kSetupCommandType_JoinDeviceToNetworkNoGroup:return StringLookup.GetString(3932);
            case SetupCommand.kSetupCommandType_MoveStagedDevices:return StringLookup.GetString(3873);
            case SetupCommand.kSetupCommandType_SetLocalGroups:return StringLookup.GetString(3853);
            case SetupCommand.kSetupCommandType_TemporaryUnjoinDeviceFromNetwork:return StringLookup.GetString(4074);
            case SetupCommand.kSetupCommandType_TemporaryUnjoinDeviceToArbitraryNetwork:return StringLookup.GetString(4025);
            // The PCAL join members are separate from the plain join members above and use
            // separate ids. PCALJoinDeviceToNetwork yields 2175, not the 3633 used by
            // JoinDeviceToNetwork.
            case SetupCommand.kSetupCommandType_PCALJoinDeviceToNetwork:return StringLookup.GetString(2175);
            case SetupCommand.kSetupCommandType_PCALJoinOrUnjoinResponse:return StringLookup.GetString(2117);
            case SetupCommand.kSetupCommandType_PCALUnjoinDeviceFromNetwork:return StringLookup.GetString(2088);
            // The members from here on jump from the 3000s down to the 2000s. This again shows
            // that the ids cannot be found by reading the enum order.
            case SetupCommand.kSetupCommandType_ForceMTORR:return StringLookup.GetString(2298);
            case SetupCommand.kSetupCommandType_TriggerRouteRecord:return StringLookup.GetString(2271);
            case SetupCommand.kSetupCommandType_EraseAddressTable:return StringLookup.GetString(2232);
            // Identify and Unidentify are separate members with separate ids (2180 and 2427). Each
            // one is matched on its own case.
            case SetupCommand.kSetupCommandType_Identify:return StringLookup.GetString(2180);
            case SetupCommand.kSetupCommandType_Unidentify:return StringLookup.GetString(2427);
            // AddToKeyTable and its response use 2396 and 2364. A lower id does not mean a request
            // or a response, because the order is reversed elsewhere (GetDefaultChannel uses 2308,
            // but its response uses 2528).
            case SetupCommand.kSetupCommandType_AddToKeyTable:return StringLookup.GetString(2396);
            case SetupCommand.kSetupCommandType_AddToKeyTableResponse:return StringLookup.GetString(2364);
            case SetupCommand.kSetupCommandType_GetDefaultChannel:return StringLookup.GetString(2308);
            case SetupCommand.kSetupCommandType_GetDefaultChannelResponse:return StringLookup.GetString(2528);
            // SetDefaultChannel has no response case. Like the other setter members without one,
            // it maps to a single id, 2484.
            case SetupCommand.kSetupCommandType_SetDefaultChannel:return StringLookup.GetString(2484);
            case SetupCommand.kSetupCommandType_GetNetworkParams:return StringLookup.GetString(2448);
            case SetupCommand.kSetupCommandType_GetNetworkParamsResponse:return StringLookup.GetString(2687);
            case SetupCommand.kSetupCommandType_GetDefaultNetwork:return StringLookup.GetString(2626);
            case SetupCommand.kSetupCommandType_SetMTORRInterval:return StringLookup.GetString(2606);
            // The K3150 power-limit members are three separate cases. Passing
            // GetEnableK3150PowerLimitResponse gives GetString(2727).
            case SetupCommand.kSetupCommandType_SetEnableK3150PowerLimit:return StringLookup.GetString(2573);
            case SetupCommand.kSetupCommandType_GetEnableK3150PowerLimit:return StringLookup.GetString(2768);
            case SetupCommand.kSetupCommandType_GetEnableK3150PowerLimitResponse:return StringLookup.GetString(2727);
            // SetSerialNumber, GetSerialNumber and GetSerialNumberResponse map to 2930, 2896 and
            // 2878. Here the ids fall as the list goes on.
            case SetupCommand.kSetupCommandType_SetSerialNumber:return StringLookup.GetString(2930);
            case SetupCommand.kSetupCommandType_GetSerialNumber:return StringLookup.GetString(2896);
            case SetupCommand.kSetupCommandType_GetSerialNumberResponse:return StringLookup.GetString(2878);
            case SetupCommand.kSetupCommandType_GetAttachedDevices:return StringLookup.GetString(2820);
            case SetupCommand.kSetupCommandType_GetAttachedDevicesResponse:return StringLookup.GetString(3041);
            case SetupCommand.kSetupCommandType_SetLogical:return StringLookup.GetString(2994);
            // TestTxRx and its response use 2967 and 2954. These are the last ids in the 2000s
            // before the list drops into the 1000s.
            case SetupCommand.kSetupCommandType_TestTxRx:return StringLookup.GetString(2967);
            case SetupCommand.kSetupCommandType_TestTxRxResponse:return StringLookup.GetString(2954);
            // The radio and transmit-power members use ids around 1000 to 1300. The order is still
            // not monotonic: SetTransmitPower is 1065, but GetTransmitPower is 1268.
            case SetupCommand.kSetupCommandType_RadioTest:return StringLookup.GetString(1129);
            case SetupCommand.kSetupCommandType_RadioTestResponse:return StringLookup.GetString(1101);
            case SetupCommand.kSetupCommandType_SetTransmitPower:return StringLookup.GetString(1065);
            case SetupCommand.kSetupCommandType_GetTransmitPower:return StringLookup.GetString(1268);
            case SetupCommand.kSetupCommandType_GetTransmitPowerResponse:return StringLookup.GetString(1235);
            // The member named kSetupCommandType_kNodetestRunTest has a doubled k prefix. It is
            // matched by exactly that name and maps to 1190.
            case SetupCommand.kSetupCommandType_kNodetestRunTest:return StringLookup.GetString(1190);
            case SetupCommand.kSetupCommandType_GetRadioMAC:return StringLookup.GetString(1157);
            case SetupCommand.kSetupCommandType_GetRadioMACResponse:return StringLookup.GetString(1383);
            case SetupCommand.kSetupCommandType_ResetIMXToDefaults:return StringLookup.GetString(1345);
            // The five members ending in OverDebugI2C are not listed together.
            // TurnBucksOnOverDebugI2C appears further down with id 1786, so all five must be
            // checked when working with this group.
            case SetupCommand.kSetupCommandType_ShutdownBucksOverDebugI2C:return StringLookup.GetString(1322);
            case SetupCommand.kSetupCommandType_TurnBucksRedOverDebugI2C:return StringLookup.GetString(1534);
            case SetupCommand.kSetupCommandType_TurnBucksGreenOverDebugI2C:return StringLookup.GetString(1477);
            case SetupCommand.kSetupCommandType_TurnBucksBlueOverDebugI2C:return StringLookup.GetString(1430);
            // MessageSent is listed among the setup commands and maps to 1658. It gets its own
            // name like any other member.
            case SetupCommand.kSetupCommandType_MessageSent:return StringLookup.GetString(1658);
            // SetCalStage, GetCalStage and GetCalStageResponse use 1628, 1598 and 1552. These are
            // separate from the cal-table members further down.
            case SetupCommand.kSetupCommandType_SetCalStage:return StringLookup.GetString(1628);
            case SetupCommand.kSetupCommandType_GetCalStage:return StringLookup.GetString(1598);
            case SetupCommand.kSetupCommandType_GetCalStageResponse:return StringLookup.GetString(1552);
            case SetupCommand.kSetupCommandType_TurnBucksOnOverDebugI2C:return StringLookup.GetString(1786);
            // UnsafeSetBurnedIn has its own case with id 1672. Its string is returned like any
            // other member's, with no extra check in this method.
            case SetupCommand.kSetupCommandType_BurnedInQuery:return StringLookup.GetString(1728);
            case SetupCommand.kSetupCommandType_BurnedInQueryResponse:return StringLookup.GetString(1696);
            case SetupCommand.kSetupCommandType_UnsafeSetBurnedIn:return StringLookup.GetString(1672);
            // CheckOTP and CheckOTPResponse sit only nine ids apart (1876 and 1867). Ids that are
            // close together do not follow any pattern that could be used to predict others.
            case SetupCommand.kSetupCommandType_CheckOTP:return StringLookup.GetString(1876);
            case SetupCommand.kSetupCommandType_CheckOTPResponse:return StringLookup.GetString(1867);
            case SetupCommand.kSetupCommandType_GetBurnInSeconds:return StringLookup.GetString(1814);
            case SetupCommand.kSetupCommandType_GetBurnInSecondsResponse:return StringLookup.GetString(2037);
            case SetupCommand.kSetupCommandType_SetBurnInSeconds:return StringLookup.GetString(2008);
            // GetPeripheralState and its response map to 1959 and 1920. The matching
            // SetPeripheralState case is listed much earlier, with id 3221.
            case SetupCommand.kSetupCommandType_GetPeripheralState:return StringLookup.GetString(1959);
            case SetupCommand.kSetupCommandType_GetPeripheralStateResponse:return StringLookup.GetString(1920);
            // The colortune-enable members use the smallest ids in this method (85, 62 and 27).
            // The ColortuneData members further down use ids in the 12000s, so the two groups must
            // not be mixed up when editing.
            case SetupCommand.kSetupCommandType_SetColortuneEnable:return StringLookup.GetString(85);
            case SetupCommand.kSetupCommandType_GetColortuneEnable:return StringLookup.GetString(62);
            case SetupCommand.kSetupCommandType_GetColortuneEnableResponse:return StringLookup.GetString(27);
            // Reset, ResetK3150s and StopK3150UCs each have their own case. Passing Reset gives
            // GetString(236).
            case SetupCommand.kSetupCommandType_Reset:return StringLookup.GetString(236);
            case SetupCommand.kSetupCommandType_ResetK3150s:return StringLookup.GetString(196);
            case SetupCommand.kSetupCommandType_StopK3150UCs:return StringLookup.GetString(166);
            // The Vf check members come as Set/Get/Response triples and pairs, each with a
            // distinct id. SetEnableVfCheckingResponse maps to 496, while SetVfCheckStatus has no
            // response case.
            case SetupCommand.kSetupCommandType_SetVfCheckStatus:return StringLookup.GetString(153);
            case SetupCommand.kSetupCommandType_GetVfCheckStatus:return StringLookup.GetString(356);
            case SetupCommand.kSetupCommandType_GetVfCheckStatusResponse:return StringLookup.GetString(323);
            case SetupCommand.kSetupCommandType_SetEnableVfChecking:return StringLookup.GetString(278);
            case SetupCommand.kSetupCommandType_SetEnableVfCheckingResponse:return StringLookup.GetString(496);
            case SetupCommand.kSetupCommandType_GetEnableVfChecking:return StringLookup.GetString(450);
            case SetupCommand.kSetupCommandType_GetEnableVfCheckingResponse:return StringLookup.GetString(428);
            // Each of the RxComp and MeasurePeakRxOffset members has four cases: Get, GetResponse,
            // Set and SetResponse. Removing one of them sends only that member to the default.
            case SetupCommand.kSetupCommandType_GetRxCompDCOffset:return StringLookup.GetString(638);
            case SetupCommand.kSetupCommandType_GetRxCompDCOffsetResponse:return StringLookup.GetString(602);
            case SetupCommand.kSetupCommandType_SetRxCompDCOffset:return StringLookup.GetString(558);
            case SetupCommand.kSetupCommandType_SetRxCompDCOffsetResponse:return StringLookup.GetString(522);
            case SetupCommand.kSetupCommandType_GetRxCompPeakOffset:return StringLookup.GetString(734);
            case SetupCommand.kSetupCommandType_GetRxCompPeakOffsetResponse:return StringLookup.GetString(696);
            case SetupCommand.kSetupCommandType_SetRxCompPeakOffset:return StringLookup.GetString(650);
            case SetupCommand.kSetupCommandType_SetRxCompPeakOffsetResponse:return StringLookup.GetString(852);
            case SetupCommand.kSetupCommandType_GetMeasurePeakRxOffset:return StringLookup.GetString(806);
            case SetupCommand.kSetupCommandType_GetMeasurePeakRxOffsetResponse:return StringLookup.GetString(783);
            case SetupCommand.kSetupCommandType_SetMeasurePeakRxOffset:return StringLookup.GetString(988);
            case SetupCommand.kSetupCommandType_SetMeasurePeakRxOffsetResponse:return StringLookup.GetString(933);
            // The ids jump from below 1000 to above 15000 here. The cal-table members, such as
            // GetCalTablePage at 15474, use a different range from the cal-stage members above.
            case SetupCommand.kSetupCommandType_GetCalTablePage:return StringLookup.GetString(15474);
            case SetupCommand.kSetupCommandType_GetCalTablePageResponse:return StringLookup.GetString(15440);
            case SetupCommand.kSetupCommandType_SetCalTablePage:return StringLookup.GetString(15398);
            case SetupCommand.kSetupCommandType_SetCalTablePageResponse:return StringLookup.GetString(15364);
            case SetupCommand.kSetupCommandType_EraseCalTable:return StringLookup.GetString(15594);
            case SetupCommand.kSetupCommandType_EraseCalTableResponse:return StringLookup.GetString(15562);
            // The spelling of the member names varies, with ADCComp and RXComp written in capitals
            // and RxComp in mixed case. The case labels must match the enum members exactly.
            case SetupCommand.kSetupCommandType_SetADCCompEnable:return StringLookup.GetString(15506);
            case SetupCommand.kSetupCommandType_GetADCCompEnable:return StringLookup.GetString(15729);
            case SetupCommand.kSetupCommandType_GetADCCompEnableResponse:return StringLookup.GetString(15708);
            case SetupCommand.kSetupCommandType_SetRXCompEnable:return StringLookup.GetString(15651);
            case SetupCommand.kSetupCommandType_GetRXCompEnable:return StringLookup.GetString(15617);
            case SetupCommand.kSetupCommandType_GetRXCompEnableResponse:return StringLookup.GetString(15855);
            // The power and lumens limit members each map Set, Get and GetResponse to three ids.
            // For example, SetLumensLimit gives 15965, GetLumensLimit gives 15930 and
            // GetLumensLimitResponse gives 15899.
            case SetupCommand.kSetupCommandType_SetPowerLimit:return StringLookup.GetString(15797);
            case SetupCommand.kSetupCommandType_GetPowerLimit:return StringLookup.GetString(15765);
            case SetupCommand.kSetupCommandType_GetPowerLimitResponse:return StringLookup.GetString(15989);
            case SetupCommand.kSetupCommandType_SetLumensLimit:return StringLookup.GetString(15965);
            case SetupCommand.kSetupCommandType_GetLumensLimit:return StringLookup.GetString(15930);
            case SetupCommand.kSetupCommandType_GetLumensLimitResponse:return StringLookup.GetString(15899);
            // SetColorTuneRatios is written with a capital T, unlike SetColortuneEnable. These are
            // different members with different ids (16096 and 85).
            case SetupCommand.kSetupCommandType_SetColorTuneRatios:return StringLookup.GetString(16096);
            case SetupCommand.kSetupCommandType_GetColorTuneRatios:return StringLookup.GetString(16077);
            case SetupCommand.kSetupCommandType_GetColorTuneRatiosResponse:return StringLookup.GetString(16022);
            case SetupCommand.kSetupCommandType_GetMeasuredExpectedRadiance:return StringLookup.GetString(16251);
            case SetupCommand.kSetupCommandType_GetMeasuredExpectedRadianceResponse:return StringLookup.GetString(16205);
            case SetupCommand.kSetupCommandType_GetTargetxy:return StringLookup.GetString(16135);
            case SetupCommand.kSetupCommandType_GetTargetxyResponse:return StringLookup.GetString(16377);
            case SetupCommand.kSetupCommandType_SetLumensSafetyStepSize:return StringLookup.GetString(16323);
            case SetupCommand.kSetupCommandType_GetLumensSafetyStepSize:return StringLookup.GetString(16297);
            // The ids drop from the 16000s to the 14000s within the LumensSafetyStepSize triple.
            // The response maps to 14463, while the request maps to 16297.
            case SetupCommand.kSetupCommandType_GetLumensSafetyStepSizeResponse:return StringLookup.GetString(14463);
            // Each PLL setting has a Set, a Get and a GetResponse case.
            // GetPLLBrightnessSplineResponse traces to 14608.
            case SetupCommand.kSetupCommandType_SetPLLInitConfig:return StringLookup.GetString(14413);
            case SetupCommand.kSetupCommandType_GetPLLInitConfig:return StringLookup.GetString(14376);
            case SetupCommand.kSetupCommandType_GetPLLInitConfigResponse:return StringLookup.GetString(14583);
            case SetupCommand.kSetupCommandType_SetPLLDTWOnly:return StringLookup.GetString(14554);
            case SetupCommand.kSetupCommandType_GetPLLDTWOnly:return StringLookup.GetString(14522);
            case SetupCommand.kSetupCommandType_GetPLLDTWOnlyResponse:return StringLookup.GetString(14490);
            case SetupCommand.kSetupCommandType_SetPLLBrightnessSpline:return StringLookup.GetString(14690);
            case SetupCommand.kSetupCommandType_GetPLLBrightnessSpline:return StringLookup.GetString(14667);
            case SetupCommand.kSetupCommandType_GetPLLBrightnessSplineResponse:return StringLookup.GetString(14608);
            // The emitter and soft-on members follow the same three-way pattern. GetSoftOnScalars
            // yields 14932 and its response yields 14899.
            case SetupCommand.kSetupCommandType_SetEmitterRev:return StringLookup.GetString(14817);
            case SetupCommand.kSetupCommandType_GetEmitterRev:return StringLookup.GetString(14785);
            case SetupCommand.kSetupCommandType_GetEmitterRevResponse:return StringLookup.GetString(14753);
            case SetupCommand.kSetupCommandType_SetSoftOnScalars:return StringLookup.GetString(14729);
            case SetupCommand.kSetupCommandType_GetSoftOnScalars:return StringLookup.GetString(14932);
            case SetupCommand.kSetupCommandType_GetSoftOnScalarsResponse:return StringLookup.GetString(14899);
            case SetupCommand.kSetupCommandType_GetCurrentPower:return StringLookup.GetString(14854);
            case SetupCommand.kSetupCommandType_GetCurrentPowerResponse:return StringLookup.GetString(15076);
            case SetupCommand.kSetupCommandType_GetACMagDetection:return StringLookup.GetString(15050);
            case SetupCommand.kSetupCommandType_GetACMagDetectionResponse:return StringLookup.GetString(14998);
            case SetupCommand.kSetupCommandType_SetACMagDetection:return StringLookup.GetString(15226);
            // GetPCALMeasurements and its response use 15174 and 15136. This group is not
            // connected to the PCAL join members above.
            case SetupCommand.kSetupCommandType_GetPCALMeasurements:return StringLookup.GetString(15174);
            case SetupCommand.kSetupCommandType_GetPCALMeasurementsResponse:return StringLookup.GetString(15136);
            case SetupCommand.kSetupCommandType_GetCalTableVersion:return StringLookup.GetString(15346);
            case SetupCommand.kSetupCommandType_GetCalTableVersionResponse:return StringLookup.GetString(15327);
            case SetupCommand.kSetupCommandType_SetCalTableVersion:return StringLookup.GetString(15264);
            case SetupCommand.kSetupCommandType_GetCurrentOutputLumens:return StringLookup.GetString(15245);
            // The ids switch to the 13000s at GetCurrentOutputLumensResponse, which maps to 13394.
            // Its request, GetCurrentOutputLumens, maps to 15245.
            case SetupCommand.kSetupCommandType_GetCurrentOutputLumensResponse:return StringLookup.GetString(13394);
            // The heater timer and the heater indicator are separate groups with separate ids. The
            // indicator group starts further down, at 14248.
            case SetupCommand.kSetupCommandType_SetHeaterSettledTimer:return StringLookup.GetString(13347);
            case SetupCommand.kSetupCommandType_GetHeaterSettledTimer:return StringLookup.GetString(13323);
            case SetupCommand.kSetupCommandType_GetHeaterSettledTimerResponse:return StringLookup.GetString(13523);
            case SetupCommand.kSetupCommandType_SetACDCOnTimeLimits:return StringLookup.GetString(13475);
            case SetupCommand.kSetupCommandType_GetACDCOnTimeLimits:return StringLookup.GetString(13453);
            case SetupCommand.kSetupCommandType_GetACDCOnTimeLimitsResponse:return StringLookup.GetString(13655);
            case SetupCommand.kSetupCommandType_SetEmitterDetectorVfTolerance:return StringLookup.GetString(13625);
            case SetupCommand.kSetupCommandType_GetEmitterDetectorVfTolerance:return StringLookup.GetString(13577);
            case SetupCommand.kSetupCommandType_GetEmitterDetectorVfToleranceResponse:return StringLookup.GetString(13785);
            case SetupCommand.kSetupCommandType_SetLumensChangedTolerance:return StringLookup.GetString(13713);
            case SetupCommand.kSetupCommandType_GetLumensChangedTolerance:return StringLookup.GetString(13925);
            case SetupCommand.kSetupCommandType_GetLumensChangedToleranceResponse:return StringLookup.GetString(13897);
            case SetupCommand.kSetupCommandType_SetCCTestMode:return StringLookup.GetString(13829);
            case SetupCommand.kSetupCommandType_GetCCTestMode:return StringLookup.GetString(14053);
            case SetupCommand.kSetupCommandType_GetCCTestModeResponse:return StringLookup.GetString(14021);
            // The DisableUVLO members map to 13997, 13962 and 14187. The larger id belongs to the
            // response here, so id size says nothing about direction.
            case SetupCommand.kSetupCommandType_SetDisableUVLO:return StringLookup.GetString(13997);
            case SetupCommand.kSetupCommandType_GetDisableUVLO:return StringLookup.GetString(13962);
            case SetupCommand.kSetupCommandType_GetDisableUVLOResponse:return StringLookup.GetString(14187);
            case SetupCommand.kSetupCommandType_SetMinTransitioningBrightness:return StringLookup.GetString(14128);
            case SetupCommand.kSetupCommandType_GetMinTransitioningBrightness:return StringLookup.GetString(14080);
            case SetupCommand.kSetupCommandType_GetMinTransitioningBrightnessResponse:return StringLookup.GetString(14288);
            case SetupCommand.kSetupCommandType_SetHeaterSettledIndicator:return StringLookup.GetString(14248);
            case SetupCommand.kSetupCommandType_GetHeaterSettledIndicator:return StringLookup.GetString(12412);
            case SetupCommand.kSetupCommandType_GetHeaterSettledIndicatorResponse:return StringLookup.GetString(12352);
            // The remaining members from here on use ids in the 12000s and 11000s, except the
            // default case. The order still does not follow the enum.
            case SetupCommand.kSetupCommandType_SetLastMTPPage:return StringLookup.GetString(12316);
            case SetupCommand.kSetupCommandType_GetLastMTPPage:return StringLookup.GetString(12541);
            case SetupCommand.kSetupCommandType_GetLastMTPPageResponse:return StringLookup.GetString(12506);
            case SetupCommand.kSetupCommandType_GetDimSettingsBackup:return StringLookup.GetString(12451);
            case SetupCommand.kSetupCommandType_GetDimSettingsBackupResponse:return StringLookup.GetString(12426);
            case SetupCommand.kSetupCommandType_GetPowerCycleCount:return StringLookup.GetString(12637);
            case SetupCommand.kSetupCommandType_GetPowerCycleCountResponse:return StringLookup.GetString(12582);
            // GetProvisioningState and GetStagingNetwork each have a response case.
            // GetStagingNetworkResponse maps to 12673.
            case SetupCommand.kSetupCommandType_GetProvisioningState:return StringLookup.GetString(12555);
            case SetupCommand.kSetupCommandType_GetProvisioningStateResponse:return StringLookup.GetString(12754);
            case SetupCommand.kSetupCommandType_GetStagingNetwork:return StringLookup.GetString(12709);
            case SetupCommand.kSetupCommandType_GetStagingNetworkResponse:return StringLookup.GetString(12673);
            // KL15VersionInfo pairs with KL15VersionResponse, which does not follow the
            // Info/InfoResponse naming. Both member names must be used exactly as written.
            case SetupCommand.kSetupCommandType_KL15VersionInfo:return StringLookup.GetString(12885);
            case SetupCommand.kSetupCommandType_KL15VersionResponse:return StringLookup.GetString(12851);
            case SetupCommand.kSetupCommandType_SetColortuneData:return StringLookup.GetString(12829);
            case SetupCommand.kSetupCommandType_GetColortuneData:return StringLookup.GetString(13048);
            case SetupCommand.kSetupCommandType_GetColortuneDataResponse:return StringLookup.GetString(12999);
            // UpdateLinearsWithStoredImage has no response case. It maps to the single id 12970.
            case SetupCommand.kSetupCommandType_UpdateLinearsWithStoredImage:return StringLookup.GetString(12970);
            case SetupCommand.kSetupCommandType_SetLsnsPowerDetectThresholds:return StringLookup.GetString(13181);
            case SetupCommand.kSetupCommandType_GetLsnsPowerDetectThresholds:return StringLookup.GetString(13132);
            case SetupCommand.kSetupCommandType_GetLsnsPowerDetectThresholdsResponse:return StringLookup.GetString(13087);
            case SetupCommand.kSetupCommandType_GetLsnsCount:return StringLookup.GetString(13270);
            case SetupCommand.kSetupCommandType_GetLsnsCountResponse:return StringLookup.GetString(13257);
            // The Local-prefixed members use ids separate from the non-local members of similar
            // names. GetLocalRadioMAC yields 11332, while GetRadioMAC yields 1157.
            case SetupCommand.kSetupCommandType_GetLocalVersion:return StringLookup.GetString(13200);
            case SetupCommand.kSetupCommandType_GetLocalVersionResponse:return StringLookup.GetString(11390);
            case SetupCommand.kSetupCommandType_GetLocalRadioMAC:return StringLookup.GetString(11332);
            case SetupCommand.kSetupCommandType_GetLocalRadioMACResponse:return StringLookup.GetString(11299);
            case SetupCommand.kSetupCommandType_GetSatelliteParams:return StringLookup.GetString(11510);
            case SetupCommand.kSetupCommandType_GetSatelliteParamsResponse:return StringLookup.GetString(11475);
            case SetupCommand.kSetupCommandType_GetLocalNetworkParams:return StringLookup.GetString(11428);
            case SetupCommand.kSetupCommandType_GetLocalNetworkParamsResponse:return StringLookup.GetString(11404);
            case SetupCommand.kSetupCommandType_LocalLeaveNetwork:return StringLookup.GetString(11612);
            case SetupCommand.kSetupCommandType_LocalSetDefaultChannel:return StringLookup.GetString(11576);
            // QueryEmberGPIO and EmberSPIDebugCommand are listed apart from each other. Only
            // QueryEmberGPIO has a response case, which maps to 11758.
            case SetupCommand.kSetupCommandType_QueryEmberGPIO:return StringLookup.GetString(11521);
            case SetupCommand.kSetupCommandType_QueryEmberGPIOResponse:return StringLookup.GetString(11758);
            case SetupCommand.kSetupCommandType_GetPAConfig:return StringLookup.GetString(11703);
            case SetupCommand.kSetupCommandType_GetPAConfigResponse:return StringLookup.GetString(11689);
            // The members from SetAntenna to ReestablishRoute have no response cases. Each maps to
            // one id, for example ReestablishRoute to 11807.
            case SetupCommand.kSetupCommandType_SetAntenna:return StringLookup.GetString(11891);
            case SetupCommand.kSetupCommandType_DisableMTORRs:return StringLookup.GetString(11860);
            case SetupCommand.kSetupCommandType_ControllerInfoReport:return StringLookup.GetString(11828);
            case SetupCommand.kSetupCommandType_ReestablishRoute:return StringLookup.GetString(11807);
            case SetupCommand.kSetupCommandType_SetLearnedLineSenseLevel:return StringLookup.GetString(12026);
            // DeviceFamilyType and its response use 11969 and 11948. These are the last paired
            // members before the final case.
            case SetupCommand.kSetupCommandType_DeviceFamilyType:return StringLookup.GetString(11969);
            case SetupCommand.kSetupCommandType_DeviceFamilyTypeResponse:return StringLookup.GetString(11948);
            case SetupCommand.kSetupCommandType_EmberSPIDebugCommand:return StringLookup.GetString(12147);
            // Any value that matches none of the cases above falls through to id 23269 and never
            // throws. This covers an integer cast to SetupCommand with no member, and any member
            // added to the enum without a case here. Callers cannot detect such values by catching
            // an exception; they can only compare the returned string against the one for id
            // 23269.
            default:return StringLookup.GetString(23269);}}
}
