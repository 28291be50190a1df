/*
 * Runs provisioning checks on devices, satellites, lamps, keypads and networks, turning each
 * failed message or bad reading into a ProvisioningException that carries a typed result. Each
 * method gets the controller for its target from the Workspace registry indexer, sends one or more
 * requests, awaits them, and records the outcome on the device's Diagnostics, LastFailedMessage or
 * LastFailureStatus before deciding whether to throw. Some calls go through RetryRunner.Run with
 * the arguments 3 and 0, and others are sent once. The explicit IEnablementService members forward
 * to the public checks here. Diagnostic text such as LinearLineSense and BroadcastAckResults is
 * built by appending comma-terminated fields.
 */
using StatusCodes = EnumCodec;
using System;
using System.Linq;
using System.Threading.Tasks;

using Oblania.Generated;
using Oblania.Data.Entities;
using Oblania.Controller.Response;
using Oblania.UI.Reporting;
using System.Collections.Generic;
using DiagAlerts = Oblania.Controller.Controller.DiagAlerts;
using NetworkConnectivity = Oblania.Controller.Controller.NetworkConnectivity;
using DeviceTypes = Oblania.Controller.Controller.DeviceTypes;
using MessageInterface = ServiceInterface;
using PendingOperation = SatelliteParamsResponse;
using DimmerTypes = Oblania.Controller.Controller.DimmerTypes;

public partial class DeviceOperations : IEnablementService
{
  /// <summary>
  /// Registry that maps a device, lamp, keypad or network to the controller its messages go
  /// through; it is set in the constructor and read by every method.
  /// </summary>
  private IDeviceRegistry Workspace;

  public DeviceOperations(IDeviceRegistry ws)
  {
    this.Workspace = ws;
  }

  // IEnablementService's checks: each runs the check below of that signature.
  Task IEnablementService.UpdateTransmitPower(Satellite satellite) { return TestGetSatelliteStatus(satellite); }

  Task IEnablementService.UpdateSatelliteTransmitPower(DistributedController satellite) { return TestDimmerTemperatureValid(satellite); }

  void IEnablementService.RefreshNetwork(Satellite satellite) { CheckBrownoutFirmwareSupport(satellite); }

  /// <summary>
  /// The group object is reduced to its LogicalAddress by the overload further down.
  /// </summary>
  Task IEnablementService.AssignDeviceChannels(Device device, Group group, List<ushort> lampIds) { return TestGroupBroadcastAckAsync(device, group, lampIds); }

  /// <summary>
  /// This method will attempt to communicate with the device's CPU
  /// to ensure its ability to receive setup information.
  /// </summary>
  /// <param name="device"></param>
  /// <returns></returns>
  public async Task EnableDevice(Device device)
  {
    // A device without a CPU is rejected before any message is sent, with a plain Exception rather
    // than a ProvisioningException, so handlers that catch only ProvisioningException will not see
    // it.
    if(!device.HasCPU)
    {
      throw new System.Exception("This device does not have a CPU.");
    }

    // messageHeader addresses the device for the params, logical-address and version requests;
    // addressParams is used only for the ZB MAC read.
    DeviceAddress messageHeader = DeviceExtensions.ToDeviceParams(device);
    ChannelAddress addressParams = DeviceExtensions.DeviceControlTarget(device);
    bool failed = false;

    // Reads the satellite params first; SetLogicalAddress is sent only when the reported address
    // differs from device.LogicalAddress, for example reported 5 against a stored 7, which writes
    // 7. If the addresses already match, no write happens.
    PendingOperation satelliteParams = await RetryRunner.Run(Workspace[device], () => Workspace[device].GetSatelliteParams(messageHeader), 3, 0);
    if(satelliteParams.WasSuccessful())
    {
      uint logicalAddress = satelliteParams.responseData.satelliteParams.logicalAddress;
      if(logicalAddress != device.LogicalAddress)
      {
        GenericHandler setLogicalResponse = await RetryRunner.Run(Workspace[device], () => Workspace[device].SetLogicalAddress(messageHeader, device.LogicalAddress), 3, 0);
        if(setLogicalResponse.WasNotSuccessful())
        {
          device.LastFailedMessage = "ProvisioningSetLogical";
          device.LastFailureStatus = setLogicalResponse.Status;
          failed = true;
        }
      }
    }
    else
    {
      device.LastFailedMessage = "GetSatelliteParams";
      device.LastFailureStatus = satelliteParams.Status;
      failed = true;
    }

    // The ZB MAC read runs only when the earlier steps passed, so at most one step name is stored
    // in LastFailedMessage before the version probe.
    if(!failed)
    {
      SatelliteResponse zbMacResponse = await RetryRunner.Run(Workspace[device], () => Workspace[device].GetZbMacs(addressParams, null), 3, 0);
      if(zbMacResponse.WasNotSuccessful())
      {
        device.LastFailedMessage = "ProvisioningStoreZBMACs";
        device.LastFailureStatus = zbMacResponse.Status;
        failed = true;
      }
    }

    // Any failure triggers a version request. If the radio answers, CannotCommunicateWithCpu is
    // thrown and LastFailedMessage keeps the earlier step name. If it does not answer,
    // LastFailedMessage is overwritten with the version step and a MessageFailure is thrown. The
    // method returns normally only when every step succeeded.
    if(failed)
    {
      VersionInfoResponse versionResponse = await RetryRunner.Run(Workspace[device], () => Workspace[device].GetVersionInfo(messageHeader), 3, 0);
      if(versionResponse.WasSuccessful())
        throw new ProvisioningException(new CannotCommunicateWithCpu<Device>(device, ""));

      device.LastFailedMessage = "GetVersionInfo (radio)";
      device.LastFailureStatus = versionResponse.Status;
      throw new ProvisioningException(new MessageFailure<Device>(device, "GetVersionInfo", versionResponse.Status.ToString()));
    }
  }

  /// <summary>
  /// Does nothing unless HasDimmer is true and Dimmer is set. Otherwise it reads diagnostics info
  /// type 1, writes type 1 back with an empty payload, and reads again, casting the first byte of
  /// informationType to a DimmerFaultCode each time.
  /// </summary>
  public async Task TestDimmerTemperatureValid(DistributedController device)
  {
    if(device.HasDimmer && device.Dimmer != null)
    {
      CommandResponse response = Workspace[device].GetGenericDiagnosticsInfo(DeviceExtensions.DeviceControlTarget(device), 1, null);
      await response.Task;
      if(response.WasNotSuccessful())
        throw new ProvisioningException(new MessageFailure<Device>(device, "GetGenericDiagnosticsInfo", response.Status.ToString()));

      device.Diagnostics.DimmerFaultCode = (DimmerTypes.DimmerFaultCode)response.responseData.informationType[0];

      SatelliteResponse setResponse = Workspace[device].SetGenericDiagnosticsInfo(DeviceExtensions.DeviceControlTarget(device), 1, new byte[] {});
      await setResponse.Task;
      // The first reading's thermal fault is tested before the write status, so a
      // DimTempCheckFailure reported before the write takes precedence over a failed write.
      if(device.Diagnostics.DimmerFaultCode == DimmerTypes.DimmerFaultCode.DimTempCheckFailure)
        throw new ProvisioningException(new DimmerThermalCutoff<Device>(device, ""));
      if(setResponse.WasNotSuccessful())
        throw new ProvisioningException(new MessageFailure<Device>(device, "SetGenericDiagnosticsInfo", setResponse.Status.ToString()));

      response = Workspace[device].GetGenericDiagnosticsInfo(DeviceExtensions.DeviceControlTarget(device), 1, null);
      await response.Task;
      if(response.WasNotSuccessful())
        throw new ProvisioningException(new MessageFailure<Device>(device, "GetGenericDiagnosticsInfo", response.Status.ToString()));

      // The second reading replaces the first and is tested in order: thermal fault, then
      // DimLockFailure or DimLockLost (DimmerLockError), then any other code besides NoFault,
      // which gives a generic FailureResult.
      device.Diagnostics.DimmerFaultCode = (DimmerTypes.DimmerFaultCode)response.responseData.informationType[0];
      if(device.Diagnostics.DimmerFaultCode == DimmerTypes.DimmerFaultCode.DimTempCheckFailure)
        throw new ProvisioningException(new DimmerThermalCutoff<Device>(device, ""));
      if(device.Diagnostics.DimmerFaultCode == DimmerTypes.DimmerFaultCode.DimLockFailure || device.Diagnostics.DimmerFaultCode == DimmerTypes.DimmerFaultCode.DimLockLost)
        throw new ProvisioningException(new DimmerLockError<Device>(device, ""));
      if(device.Diagnostics.DimmerFaultCode != DimmerTypes.DimmerFaultCode.NoFault)
        throw new ProvisioningException(new FailureResult<Device>(device));
    }
  }

  /// <summary>
  /// Same read, write and re-read sequence as the dimmer check, but it runs only for X2 keypads
  /// with a Dimmer, uses the keypad control target, and waits 2000 ms between the write and the
  /// second read.
  /// </summary>
  public async Task EnableKeypad(Keypad keypad)
  {
    if(keypad.IsX2 && keypad.Dimmer != null)
    {
      CommandResponse response = Workspace[keypad].GetGenericDiagnosticsInfo(DeviceExtensions.KeypadControlTarget(keypad), 1, null);
      await response.Task;
      if(response.WasNotSuccessful())
        throw new ProvisioningException(new MessageFailure<Device>(keypad, "GetGenericDiagnosticsInfo", response.Status.ToString()));

      keypad.Diagnostics.DimmerFaultCode = (DimmerTypes.DimmerFaultCode)response.responseData.informationType[0];

      SatelliteResponse setResponse = Workspace[keypad].SetGenericDiagnosticsInfo(DeviceExtensions.KeypadControlTarget(keypad), 1, new byte[] {});
      await setResponse.Task;
      if(keypad.Diagnostics.DimmerFaultCode == DimmerTypes.DimmerFaultCode.DimTempCheckFailure)
        throw new ProvisioningException(new DimmerThermalCutoff<Device>(keypad, ""));
      if(setResponse.WasNotSuccessful())
        throw new ProvisioningException(new MessageFailure<Device>(keypad, "SetGenericDiagnosticsInfo", setResponse.Status.ToString()));

      await Task.Delay(2000);

      response = Workspace[keypad].GetGenericDiagnosticsInfo(DeviceExtensions.KeypadControlTarget(keypad), 1, null);
      await response.Task;
      if(response.WasNotSuccessful())
        throw new ProvisioningException(new MessageFailure<Device>(keypad, "GetGenericDiagnosticsInfo", response.Status.ToString()));

      keypad.Diagnostics.DimmerFaultCode = (DimmerTypes.DimmerFaultCode)response.responseData.informationType[0];
      if(keypad.Diagnostics.DimmerFaultCode == DimmerTypes.DimmerFaultCode.DimTempCheckFailure)
        throw new ProvisioningException(new DimmerThermalCutoff<Device>(keypad, ""));
      if(keypad.Diagnostics.DimmerFaultCode == DimmerTypes.DimmerFaultCode.DimLockFailure || keypad.Diagnostics.DimmerFaultCode == DimmerTypes.DimmerFaultCode.DimLockLost)
        throw new ProvisioningException(new DimmerLockError<Device>(keypad, ""));
      if(keypad.Diagnostics.DimmerFaultCode != DimmerTypes.DimmerFaultCode.NoFault)
        throw new ProvisioningException(new FailureResult<Device>(keypad));
    }
  }


  /// <summary>
  /// Gets various status information from a satellite
  /// </summary>
  /// <param name="device">
  /// A reference to the Device being queried.
  /// </param>
  public async Task TestGetSatelliteStatus(Satellite device)
  {
    // Diagnostics are initialised before any reading is stored on the satellite.
    device.InitializeDiagnostics(false);

    // The AC magnitude is read only when the controller passes SatelliteControllerAtLeast1_9, with
    // 0xFFFF in both address fields. A successful reply whose status is not ACMS_normal stores
    // nothing and leaves BrownoutState unchanged. A detected brownout throws at once, before any
    // lamp is checked.
    if(DeviceRequirementExtensions.SatelliteControllerAtLeast1_9(device))
    {
      AcMagnitudeResponse response = Workspace[device].GetSatelliteACMagnitude(DeviceExtensions.SatelliteControlTarget(device, false, 0xFFFF, 0xFFFF));
      await response.Task;
      if(response.WasSuccessful())
      {
        if(response.acMagnitudeStatus.acMagStatus == StatusCodes.AcMagnitudeStatus.ACMS_normal )
        {
          device.Diagnostics.ACMagnitude = response.acMagnitudeStatus.acMagnitude; 
          if(response.acMagnitudeStatus.brownoutStatus == StatusCodes.BrownoutStatus.BROWNOUT_detected)
          {
            device.Diagnostics.Alert = DiagAlerts.LowVoltageDetected;
            device.BrownoutState = true;
            throw new ProvisioningException(new InvalidLineConditions<Satellite>(device, "", null));
          }
          else
          {
            device.BrownoutState = false;
          }
        }
      }
      else
      {
        device.Diagnostics.Alert = DiagAlerts.CantCommunicate;
        throw new ProvisioningException(new MessageFailure<Device>(device, "GetSatelliteACMagnitude", response.Status.ToString()));
      }
    }

    //Line Sense Voltage GIA Diags
    device.Diagnostics.LinearLineSense = "";
    // Collects lamps that report a brownout so every lamp is read before a single
    // InvalidLineConditions naming them all is thrown. Communication failures, in contrast, throw
    // at once and stop the loop.
    var lampsWithBrownouts = new HashSet<Lamp>();
    // Lamps are visited in ascending Channel order, which sets the order of their reads.
    foreach(var lamp in device.ProvisionedLamps.OrderBy(l => l.Channel))
    {
      lamp.InitializeDiagnostics(false);
      lamp.Diagnostics.LinearLineSense = "";
      // The version reply supplies ComHwVersion, which chooses between the two address sets below;
      // a failed read stops the whole test.
      VersionInfoResponse versionResponse = Workspace[lamp].GetVersionInfo(DeviceExtensions.LampControlTarget(lamp));
      await versionResponse.Task;
      if(versionResponse.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.KS_success)
      {
        lamp.ComHwVersion = versionResponse.versionData.comHwVersion.ToString();
      }
      else
      {
        lamp.LastFailureStatus = versionResponse.Status;
        lamp.Diagnostics.Alert = DiagAlerts.CantCommunicate;
        throw new ProvisioningException(new MessageFailure<Device>(lamp, "GetVersionInfo", versionResponse.Status.ToString()));
      }

      UInt32 gp1ControlAddress = 0;
      UInt32 gp2ControlAddress = 0;
      UInt32 gp1DecisionAddress = 0;
      bool lsnsSupported = false;

      // The branches are tried in order and the first version check that passes sets the
      // addresses; the second and third branches load identical values. If none passes,
      // lsnsSupported stays false and the lamp goes to the generic diagnostics path.
      if(VersionComparer.SoftwareFeaturesSupported(lamp.EmberVersion, "1.7.0+rc34-b400f"))
      {
        // A ComHwVersion of exactly "1" selects the first value of each pair; any other string
        // selects the second.
        gp1ControlAddress = lamp.ComHwVersion == "1" ? (UInt32)0x200004CC : (UInt32)0x1FFFF2F8;
        gp2ControlAddress = lamp.ComHwVersion == "1" ? (UInt32)0x200004C0 : (UInt32)0x1FFFF2EC;
        gp1DecisionAddress = lamp.ComHwVersion == "1" ? (UInt32)0x200004DC : (UInt32)0x1FFFF308;
        lsnsSupported = true;
      }
      else if(VersionComparer.SoftwareFeaturesSupported(lamp.EmberVersion, "1.7.1+rc11-cad48"))
      {
        gp1ControlAddress = lamp.ComHwVersion == "1" ? (UInt32)0x2000049E : (UInt32)0x1FFFF2CA;
        gp2ControlAddress = lamp.ComHwVersion == "1" ? (UInt32)0x20000490 : (UInt32)0x1FFFF2BC;
        gp1DecisionAddress = lamp.ComHwVersion == "1" ? (UInt32)0x200004B0 : (UInt32)0x1FFFF2DC;
        lsnsSupported = true;
      }
      else if (VersionComparer.SoftwareFeaturesSupported(lamp.EmberVersion, "1.7.2+rc3-f43010"))
      {
        gp1ControlAddress = lamp.ComHwVersion == "1" ? (UInt32)0x2000049E : (UInt32)0x1FFFF2CA;
        gp2ControlAddress = lamp.ComHwVersion == "1" ? (UInt32)0x20000490 : (UInt32)0x1FFFF2BC;
        gp1DecisionAddress = lamp.ComHwVersion == "1" ? (UInt32)0x200004B0 : (UInt32)0x1FFFF2DC;
        lsnsSupported = true;
      }

      if(lsnsSupported)
      {
        // Three RAM reads of 2, 8 and 4 bytes are awaited one after another. All three are sent
        // even if an earlier one fails, because success is checked only afterwards.
        RamWriteResponse gp1ControlResponse = Workspace[lamp].ReadRam(DeviceExtensions.LampControlTarget(lamp), gp1ControlAddress, 2, new Byte[1]{0}, StatusCodes.ERamAction.ERA_READ_BUILDTIME);
        await gp1ControlResponse.Task;
        RamWriteResponse gp2ControlResponse = Workspace[lamp].ReadRam(DeviceExtensions.LampControlTarget(lamp), gp2ControlAddress, 8, new Byte[1]{0}, StatusCodes.ERamAction.ERA_READ_BUILDTIME);
        await gp2ControlResponse.Task;
        RamWriteResponse gp1DecisionResponse = Workspace[lamp].ReadRam(DeviceExtensions.LampControlTarget(lamp), gp1DecisionAddress, 4, new Byte[1]{0}, StatusCodes.ERamAction.ERA_READ_BUILDTIME);
        await gp1DecisionResponse.Task;

        if(gp1ControlResponse.WasSuccessful() && gp2ControlResponse.WasSuccessful() && gp1DecisionResponse.WasSuccessful())
        {
          // BitConverter uses the host byte order. The 8-byte buffer holds four UInt16 values at
          // offsets 0, 2, 4 and 6, and the 4-byte buffer holds one UInt32; on a little-endian host
          // the bytes 0x10 0x00 decode to 16.
          UInt16 gp1Control = BitConverter.ToUInt16(gp1ControlResponse.readBuffer.buffer, 0);
          UInt16 gp2Thm = BitConverter.ToUInt16(gp2ControlResponse.readBuffer.buffer, 0);
          UInt16 gp2Ref = BitConverter.ToUInt16(gp2ControlResponse.readBuffer.buffer, 2);
          UInt16 gp2Vsm = BitConverter.ToUInt16(gp2ControlResponse.readBuffer.buffer, 4);
          UInt16 gp2Hyst = BitConverter.ToUInt16(gp2ControlResponse.readBuffer.buffer, 6);
          UInt32 gp1Decision = BitConverter.ToUInt32(gp1DecisionResponse.readBuffer.buffer, 0);

          // LinearLineSense was reset to empty for this lamp, so it ends up with six
          // comma-terminated numbers: decision, control, then the four gp2 values.
          lamp.Diagnostics.LinearLineSense = lamp.Diagnostics.LinearLineSense 
            + gp1Decision.ToString() + ","
            + gp1Control.ToString() + ","
            + gp2Thm.ToString() + ","
            + gp2Ref.ToString() + ","
            + gp2Vsm.ToString() + ","
            + gp2Hyst.ToString() + ",";

          // Any nonzero decision word counts as a brownout. Zero leaves BrownoutState as it was,
          // whereas the generic path below sets it to false.
          if(gp1Decision != 0)
          {
            lamp.Diagnostics.Alert = DiagAlerts.LowVoltageDetected;
            lamp.BrownoutState = true;
            lampsWithBrownouts.Add(lamp);
          }
        }
        else
        {
          // Reports the first failing status in read order; the decision read's status is used
          // only when the two control reads succeeded.
          OblaniaStatus failure;
          if(gp1ControlResponse.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.KS_success)
            failure = gp1ControlResponse.Status;
          else if (gp2ControlResponse.Status.oblaniaStatus != StatusCodes.OblaniaStatusCode.KS_success)
            failure = gp2ControlResponse.Status;
          else
            failure = gp1DecisionResponse.Status;
          lamp.LastFailureStatus = failure;
          lamp.Diagnostics.Alert = DiagAlerts.CantCommunicate;
          throw new ProvisioningException(new MessageFailure<Device>(lamp, "LSNSReadMemory", failure.ToString()));
        }
      }
      else if(DeviceRequirementExtensions.LampEmberAndParentZigBeeAtLeast1_9(lamp))
      {
        CommandResponse gia = Workspace[lamp].GetGenericDiagnosticsInfo(DeviceExtensions.LampControlTarget(lamp), 0, null);
        await gia.Task;
        if(gia.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.KS_success)
        {

          UInt16 gp1RawVal = gia.giaResponse.linearLineSense;
          UInt16 gp2Thm = gia.giaResponse.lineSense.thmstr;
          Byte gp2Ctrl = gia.giaResponse.lineSense.ctrlstr;
          UInt16 gp2Vmeas = gia.giaResponse.lineSense.vmstr;
          Byte gp2Hyst = gia.giaResponse.lineSense.hstr;

          // This path writes the brownout flag first as True or False rather than a number, so
          // LinearLineSense has a different field layout depending on which path ran.
          bool brownoutRecord = gia.giaResponse.linearBrownoutDetected;
          lamp.Diagnostics.LinearLineSense = lamp.Diagnostics.LinearLineSense 
            + brownoutRecord.ToString() + ","
            + gp1RawVal.ToString() + ","
            + gp2Thm.ToString() + ","
            + gp2Ctrl.ToString() + ","
            + gp2Vmeas.ToString() + ","
            + gp2Hyst.ToString() + ",";

          if(brownoutRecord)
          {
            lamp.Diagnostics.Alert = DiagAlerts.LowVoltageDetected;
            lamp.BrownoutState = true;
            lampsWithBrownouts.Add(lamp);
          }
          else
          {
            lamp.BrownoutState = false;
          }
        }
        else
        {
          lamp.LastFailureStatus = gia.Status; 
          lamp.Diagnostics.Alert = DiagAlerts.CantCommunicate;
          throw new ProvisioningException(new MessageFailure<Device>(lamp, "GetGenericDiagnosticInfo", gia.Status.ToString()));
        }
      }
    }

    // Reached only when every lamp was read without a communication failure; the exception carries
    // the set of lamps that reported a brownout.
    if(lampsWithBrownouts.Count() != 0)
    {
      throw new ProvisioningException(new InvalidLineConditions<Satellite>(device, "", lampsWithBrownouts));
    }
  }

  /// <summary>
  /// Sends no messages and only compares versions. It throws when at least one lamp is in the 1.7
  /// to 1.9 range and either the controller fails SatelliteControllerAtLeast1_7B or any lamp fails
  /// LinearLampEmberAtLeast1_7. For example, one lamp in range, a current controller and one
  /// outdated lamp is enough to throw. With no provisioned lamps it returns without checking the
  /// controller.
  /// </summary>
  public void CheckBrownoutFirmwareSupport(Satellite satellite)
  {
    bool hasLinearLampInRange = false;
    bool hasOutdatedLamp = false;
    if(satellite.ProvisionedLamps.Count() != 0)
    {
      bool controllerOutdated = !DeviceRequirementExtensions.SatelliteControllerAtLeast1_7B(satellite);
      foreach(Lamp lamp in satellite.ProvisionedLamps)
      {
        if(DeviceRequirementExtensions.LinearEmberWithinRange1_7To1_9(lamp))
          hasLinearLampInRange = true;
        if(!DeviceRequirementExtensions.LinearLampEmberAtLeast1_7(lamp))
          hasOutdatedLamp = true;
      }

      if(hasLinearLampInRange && (controllerOutdated || hasOutdatedLamp))
      {
        throw new ProvisioningException(new BrownoutFirmwareUpdateRequired<Device>(satellite, ""));
      }
    }
  }

  /// <summary>
  /// Builds a topology by adding the coordinator first (skipped when the location is multipan
  /// capable), then each provisioned Zigbee device in turn. It computes connectivity and copies
  /// each device's result into its Diagnostics. Only Disconnected raises an alert, and existing
  /// alerts are never cleared here.
  /// </summary>
  public async Task EnableNetwork(Network network)
  {
    var topology = new NetworkTopology(Workspace[network]);

    //First, ask the coordinator which devices it can reach.
    if(!network.Location.IsMultipanCapable)
    {
      await topology.AddDeviceAsync(Workspace[network].GetCoordinatorAddress());
    }

    //Second, talk directly to each provisioned device on the network.
    foreach (var device in network.ProvisionedZigbeeDevices)
    {
      await topology.AddDeviceAsync(device);
    }

    // UpdateConnectivity runs on the thread pool and is awaited, so it finishes before any
    // GetConnectivity result is read.
    await Task.Run(() => { topology.UpdateConnectivity(); });

    foreach(Device device in network.ProvisionedZigbeeDevices)
    {
      //Here, check the results of this last pass for each device 
      var connectivityState = topology.GetConnectivity(device);
      device.Diagnostics.Connectivity = connectivityState;

      if(connectivityState == NetworkConnectivity.Disconnected)
      {
        device.Diagnostics.Alert = DiagAlerts.PoorConnectivity;
      }
    }
  }

  public async Task TestGroupBroadcastAckAsync(Device device, Group group, List<ushort> addresses)
  {
    await TestGroupBroadcastAckAsync(device, group.LogicalAddress, addresses);
  }

  /// <summary>
  /// Appends "Group" plus the address, then one ID and value pair for each responder. Only
  /// responders listed in addresses affect connectivity: a value of 2 or more sets Disconnected and
  /// an alert, and a value above 0 but below 2 sets Connected unless already Disconnected. For
  /// example, listed responders with values 1 then 2 end Disconnected, and 2 then 1 also stays
  /// Disconnected.
  /// </summary>
  public async Task TestGroupBroadcastAckAsync(Device device, ushort groupAddress, List<ushort> addresses)
  {
    device.Diagnostics.BroadcastAckResults = device.Diagnostics.BroadcastAckResults + "Group" + groupAddress + ",";
    BroadcastResponse response = Workspace[device].SetTestBroadcastAck( 
          new ChannelAddress(DeviceExtensions.ToDeviceParams(device), 
            0, 
            0, 
            MessageInterface.OBLANIA_MESSAGE_INTERFACE.KMI_BROADCAST), 
            groupAddress);
    await response.Task;

    if(response.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.KS_success)
    {
      // numDevices bounds the loop, and NetworkIds and AcknowledgeRssi are read at the same index.
      for (var i=0; i < response.responseData.numDevices ; i++)
      {
        device.Diagnostics.BroadcastAckResults = device.Diagnostics.BroadcastAckResults + response.responseData.NetworkIds[i] + "," + response.responseData.AcknowledgeRssi[i] + ",";
        if(addresses.Contains(response.responseData.NetworkIds[i]))
        {
          if(response.responseData.AcknowledgeRssi[i] >= 2)
          {
            device.Diagnostics.Connectivity = NetworkConnectivity.Disconnected;
            device.Diagnostics.Alert = DiagAlerts.PoorConnectivity;
          }
          else if(response.responseData.AcknowledgeRssi[i] > 0 && device.Diagnostics.Connectivity != NetworkConnectivity.Disconnected)
          {
            device.Diagnostics.Connectivity = NetworkConnectivity.Connected;
          }
        }
      }
    }
    else
    {
      throw new ProvisioningException(new MessageFailure<Device>(device, "TestBroadcastAck", response.Status.ToString()));
    }
  }

  /// <summary>
  /// Returns false without sending anything when the lamp fails LampMeetsChipVersionRange.
  /// Otherwise it returns true only for a first mode byte of 1 or 2 and false for any other mode,
  /// and it throws if the status is still unsuccessful after RetryRunner.
  /// </summary>
  public async Task<bool> IsLampOn(Lamp lamp)
  {
    if(DeviceRequirementExtensions.LampMeetsChipVersionRange(lamp))
    {
      TriacModeResponse response = await RetryRunner.Run(Workspace[lamp], () => Workspace[lamp].GetTriacMode(new ChannelAddress(DeviceExtensions.ToDeviceParams(lamp)), 18, 1), 3, 0);
      if(response.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.KS_success)
      {
        if ( response.responseData.mode[0] == 1 || 
            response.responseData.mode[0] == 2  )
        {
          return true;
        }
      }
      else
      {
        throw new ProvisioningException(new MessageFailure<Device>(lamp, "GetTriacMode", response.Status.ToString()));
      }
    }
    return false;
  }

  /// <summary>
  /// Sends GetCpuStatus once. CPU devices get a broadcast channel address with 0xFFFF in both
  /// fields, and other devices get their plain params. The replies are awaited but never checked,
  /// so this method does not throw on a failed status.
  /// </summary>
  public async Task ResetDeviceState(Device device)
  {
    if(device.HasCPU)
    {
      GenericHandler response = Workspace[device].GetCpuStatus(new ChannelAddress(DeviceExtensions.ToDeviceParams(device), 0xFFFF, 0xFFFF, MessageInterface.OBLANIA_MESSAGE_INTERFACE.KMI_BROADCAST));
      await response.Task;
    }
    else
    {
      GenericHandler response = Workspace[device].GetCpuStatus(DeviceExtensions.ToDeviceParams(device));
      await response.Task;
    }
  }

  /// <summary>
  /// Every probe goes through the network's controller, not a per-device one. The first
  /// SatelliteCloud, if any, is probed with DeviceAddress(0, 0) instead of its own params. Then
  /// each provisioned device other than USB and cloud devices is probed, and the first failure
  /// throws and skips the rest.
  /// </summary>
  public async Task ResetNetwork(Network network)
  {
    Device firstCloud = network.Devices.FirstOrDefault(d => d is SatelliteCloud);
    if(firstCloud != null)
    {
      await CheckCommunication(Workspace[network], firstCloud, new DeviceAddress(0, 0UL));
    }

    foreach(Device device in network.Devices.Where(d => d.IsProvisioned && !(d is UsbDevice) && !(d is SatelliteCloud)))
    {
      await CheckCommunication(Workspace[network], device, DeviceExtensions.ToDeviceParams(device));
    }
  }

  public async Task IdentifyDevice(Device device)
  {
    // Sends TestTxRx through RetryRunner using the device's own controller.
    FrameResponse response = await RetryRunner.Run(Workspace[device], () => Workspace[device].TestTxRx(DeviceExtensions.ToDeviceParams(device)), 3, 0);
    if(response.WasNotSuccessful())
      throw new ProvisioningException(new MessageFailure<Device>(device, "TestTxRx", response.Status.ToString()));
  }

  /// <summary>
  /// Sends one attempt with no retry; the failure text carries only the oblaniaStatus part of the
  /// status.
  /// </summary>
  private async Task CheckCommunication(DeviceController proxy, Device device, DeviceAddress options)
  {
    GenericHandler response = await proxy.TestTxRx(options);
    if(response.WasNotSuccessful())
      throw new ProvisioningException(new MessageFailure<Device>(device, "Communication Check Failure", response.Status.oblaniaStatus.ToString()));
  }

  /// <summary>
  /// Checks a lamp directly, or each provisioned lamp of a satellite in turn. Other device types
  /// pass without any message, and the first lamp found in emergency mode stops the loop.
  /// </summary>
  public async Task PairDevice(Device device)
  {
    if(device is Lamp)
    {
      await CheckEmergencyMode(device as Lamp);
    }
    else if(device is Satellite)
    {
      foreach(Lamp lamp in (device as Satellite).ProvisionedLamps)
      {
        await CheckEmergencyMode(lamp);
      }
    }
  }

  private async Task CheckEmergencyMode(Lamp lamp)
  {
    // Only the flag bit of value 2 matters: flags 3 give 3 & 2 = 2 and throw, while flags 1 pass.
    // A failed response is not treated as an error.
    var response = (EmergencyStatusResponse)await Workspace[lamp].GetEmergencyStatus(DeviceExtensions.LampControlTarget(lamp));
    if(response.WasSuccessful() && ((int)response.emergencyStatus.statusFlags & 2) > 0)
    {
      throw new ProvisioningException(new DeviceInEmergencyMode<Lamp>(lamp));
    }
  }

  /// <summary>
  /// Applies only to white LED lamps whose Ember version supports the feature. The mask 63 keeps
  /// the low six error bits, so a vfErrorStatus of 64 passes while 5 throws with the raw value. The
  /// failure check comes second because the error branch already requires success.
  /// </summary>
  public async Task UnpairDevice(Device device)
  {
    if(device.DeviceType == DeviceTypes.LampLedWhite && DeviceRequirementExtensions.LampEmberSupportsFeatureByModel(device as Lamp))
    {
      GenericHandler response = await Workspace[device].GetVfCheck(DeviceExtensions.ToDeviceParams(device));
      if(response.WasSuccessful() && ((response as VfStatusResponse).vfErrorStatus & 63u) > 0u)
      {
        throw new ProvisioningException(new EmitterVfStatusError<Device>(device, (response as VfStatusResponse).vfErrorStatus));
      }
      if(!response.WasSuccessful())
      {
        throw new ProvisioningException(new MessageFailure<Device>(device, "GetVfCheck", response.Status.ToString()));
      }
    }
  }
}
