/*
 * Brings provisioned devices in line with what the hardware reports through the gateway. Lamps on
 * a satellite are matched to its reported ports by channel, and keypad buttons, names, masks and
 * an optional dimmer are filled in from faceplate and hardware reads. Each failed gateway read
 * becomes a ProvisioningException naming the operation and the returned status. Keypads take one
 * of two paths chosen by IsX2: a fixed twelve-slot path built from one faceplate read, or an X2
 * path that needs three reads before it changes anything. Existing buttons and names are kept, and
 * only gaps are filled.
 */
using DimCurveKind = DimCurveKinds;
using FaceplateType = Oblania.Data.Entities.eBeastKeyPadtype;
using StatusCodes = EnumCodec;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.UI.Reporting;

internal partial class NetworkProvisioner : ISatelliteProvisioning
{
    public async Task UpdateLampsInSatelliteFromCachedData(Satellite satellite)
    {
        // The matcher holds the running channel, and its MatchesChannel predicate is passed to
        // Where, so each search follows that value.
        var lampMatcher = new LampChannelMatcher();
        lampMatcher.channel = 0;
        var rfResult = await GetSatelliteStatusAsync(satellite);
        foreach (var port in rfResult.Ports)
        {
            // The matcher's channel moves forward once per port, so the lookup for
            // each port uses that port's channel, starting at 0.
            var lamp = satellite.ProvisionedLamps.Where(lampMatcher.MatchesChannel).FirstOrDefault();

            if (lamp == null)
            {
                // No provisioned lamp is on this channel, so a new one is built from the port's
                // data with the current channel, which is then advanced. For example, with three
                // ports and lamps already on channels 0 and 2, only the port at channel 1 creates
                // a lamp.
                lamp = DeviceExtensions.CreateLampFromEnvelope(port, lampMatcher.channel++);
                lamp.Status = Device.DeviceStatus.Provisioned;
                Oblania.Data.Services.DeviceEntityHelper.AttachNewLamp(satellite.Location, lamp);
            }
            else
                lampMatcher.channel++;

            // This runs for found and new lamps alike, so every matched lamp is tied to this
            // satellite and the satellite cache is cleared once per port.
            lamp.Satellite = satellite;
            lamp.SetDefaultName("");
            satellite.ClearCache();
        }
    }

    public async Task<ChipInfo> GetAttachedLinearsAsync(Satellite satellite)
    {
        // The gateway result itself is returned when it reports success; any other status becomes
        // a ProvisioningException tagged GetAttachedLinears.
        var getAttachedLinearsResult = gateway[satellite].GetAttachedChips(DeviceExtensions.ToDeviceParams(satellite));
        if (await getAttachedLinearsResult.SucceededAsync())
            return getAttachedLinearsResult;
        else
            throw new ProvisioningException(new MessageFailure<Device>(satellite, "GetAttachedLinears", getAttachedLinearsResult.Status.ToString()));
    }

    public async Task UpdateButtonsInKeypadFromCachedData(Keypad keypad, Dimmer dimmer, Group group)
    {
        var location = keypad.Location;

        if (!keypad.IsX2)
        {
            FaceplateResponse cpResult =
                await RetryRunner.RunAsync(gateway[keypad], () => gateway[keypad].GetFaceplateFactorySettings(DeviceExtensions.ToDeviceParams(keypad)), 3, 0); //fetch Faceplate Factory
            if (cpResult.WasNotSuccessful())
                throw new ProvisioningException(new MessageFailure<Device>(keypad, "GetFaceplateFactorySettings", cpResult.Status.ToString()));

            // The type read from the faceplate is applied only when none is known yet, while the
            // X2 path below overwrites it every time.
            if (keypad.FaceplateType == FaceplateType.Unknown)
                keypad.FaceplateType = keypad.ToFaceplateType(cpResult.ButtonConfiguration);

            bool keypadHasButtons = (keypad.Buttons.Count() > 0);

            // There are always twelve slots. A slot past the reported name list gets an empty
            // name, and only slots 0 to 4 fall back to Scene 1 to Scene 5. With three reported
            // names, slot 4 becomes Scene 5 and slot 7 stays empty.
            for (int i = 0; i < 12; i++) {
                string name = "";
                if (i < cpResult.ButtonNames.NameList.Count)
                    name = Encoding.UTF8.GetString(cpResult.ButtonNames.NameList.Names[i].Bytes).Replace("\0", string.Empty);
                if (i < 5 && name == "")
                    name = "Scene "+(i+1);  //defaults for keypads are 1..5

                KeypadButton thisButton = null;
                if (keypadHasButtons) { //Buttons are pre-defined in Keypad and we just need to name them in correct phys order
                    thisButton = keypad.Buttons.Where(ayo => ayo.BtnNum == i).FirstOrDefault(); 
                }
                // A new button takes the next logical number from the location and gets default
                // content. An existing button is only named when its name is null, so an empty
                // name is kept.
                if (thisButton == null) { //Buttons are UNDEFINED (as a user might use in a 'browser') and we need to create defaults per buttonnum
                    thisButton = new KeypadButton(name, i, (int)location.GetNextLogical(), keypad, location);
                    keypad.AddButton(thisButton);
                    thisButton.AssignDefaultContent();
                }
                else if (thisButton.Name == null)
                    thisButton.Name = name;
            }
            return;
        }

        // All three reads finish before the keypad is touched, so a failure in any of them leaves
        // the keypad unchanged.
        HardwareInterfaceResponse hardwareResult = await RetryRunner.RunAsync(gateway[keypad], () => gateway[keypad].GetHardwareInterfaceConfiguration(DeviceExtensions.KeypadControlTarget(keypad)), 3, 0);
        if (hardwareResult.WasNotSuccessful())
            throw new ProvisioningException(new MessageFailure<Device>(keypad, "GetHardwareInterfaceConfiguration", hardwareResult.Status.ToString()));

        // Factory retrieval
        var factoryResult = await RetryRunner.RunAsync(gateway[keypad], () => gateway[keypad].GetX2FaceplateFactorySettings(DeviceExtensions.ToDeviceParams(keypad), StatusCodes.TFaceplateStorageHeaderChunk.Factory), 3, 0); //Model, Color, etc
        if (factoryResult.WasNotSuccessful())
            throw new ProvisioningException(new MessageFailure<Device>(keypad, "GetX2FactorySettings Factory", factoryResult.Status.ToString()));

        // Button Name retrieval
        var buttonNamesResult = await RetryRunner.RunAsync(gateway[keypad], () => gateway[keypad].GetX2FaceplateFactorySettings(DeviceExtensions.ToDeviceParams(keypad), StatusCodes.TFaceplateStorageHeaderChunk.ButtonNames), 3, 0);
        if (buttonNamesResult.WasNotSuccessful())
            throw new ProvisioningException(new MessageFailure<Device>(keypad, "GetX2FactorySettings ButtonNames", buttonNamesResult.Status.ToString()));

        // write hardware configs
        keypad.FaceplateType = keypad.ToFaceplateType(factoryResult.Storage.Chunks.Factory.ButtonConfiguration);
        keypad.X2Color = factoryResult.Storage.Chunks.Factory.Color;
        ushort numberButtonsReportedByKeypad = factoryResult.Storage.Chunks.Factory.ButtonCount;

        // Create X2 buttons
        for (ushort i = 0; i < numberButtonsReportedByKeypad; i++) {
            KeypadButton button = keypad.Buttons.Where(x => x.BtnNum == i).FirstOrDefault();
            //Buttons are UNDEFINED (as a user might use in a 'browser') and we need to create defaults using buttonnum
            if (button == null) {
                button = new KeypadButton("", (int)i, (int)location.GetNextLogical(), keypad, location);
                keypad.AddButton(button);
            }

            button.ButtonMask = factoryResult.Storage.Chunks.Factory.Buttons[i].ButtonMask;
            button.LedMask = factoryResult.Storage.Chunks.Factory.Buttons[i].LedMask;
        }

        // A four-button X2 faceplate whose button count is not four gets a button at index 3 if
        // that index is missing; that button's masks are not set here.
        if ((keypad.FaceplateType == FaceplateType.X2FourButton) && (keypad.Buttons.Count() != 4)) { 
            KeypadButton button = keypad.Buttons.Where(any => any.BtnNum == 3).FirstOrDefault();

            if (button == null) {
                button = new KeypadButton("", 3, (int)location.GetNextLogical(), keypad, location);
                keypad.AddButton(button);
            }
        }

        // Each name is decoded using its stored length rather than the whole buffer. Only buttons
        // whose name is null or empty are renamed, and a blank decoded name becomes Scene i+1.
        // Default content is assigned only to these renamed buttons.
        for (ushort i = 0; i < buttonNamesResult.Storage.Chunks.ButtonNames.Count; i++) {
            var button = keypad.Buttons.Where(x => x.BtnNum == i).FirstOrDefault();

            if (string.IsNullOrEmpty(button.Name)) //never overwrite an existing name
            { 
                button.Name = Encoding.UTF8.GetString(buttonNamesResult.Storage.Chunks.ButtonNames.Names[i].Bytes, 0, buttonNamesResult.Storage.Chunks.ButtonNames.Names[i].Length);
                if (string.IsNullOrWhiteSpace(button.Name))
                    button.Name = "Scene "+(i+1);
                button.AssignDefaultContent();
            }
        }

        // Only the lowest option bit matters here: flags 0x5 have it set and 0x4 do not. Nothing
        // happens if the keypad already has a dimmer.
        uint opts = hardwareResult.Options.Flags;
        if ((opts & 1u) != 0 && (keypad.Dimmer == null))
        {
            // Without a supplied dimmer, a new one named after the keypad, with the standard
            // curve, is added to both the keypad and the group. A supplied dimmer is attached to
            // the keypad only.
            if (dimmer == null)
            {
                string dimmerName = "Dimmer on " + keypad.Name;
                var newDimmer = new Dimmer(location, dimmerName, 0)
                {
                    DimCurve = DimCurveKind.Standard
                };
                keypad.AddDimmer(newDimmer);
                group.AddDimmer(newDimmer);
            }
            else
                keypad.AddDimmer(dimmer);
        }
    }

    public async Task<bool> IsNetworkOnlineAsync(Network network)
    {
        // The controller is taken in cached read mode, and the result is whatever protocol
        // validation returns for the network.
        var handler = gateway.GetControllerForNetwork(network, ReadMode.Cached);
        return await ValidateProtocolAsync(handler, network);
    }
}
