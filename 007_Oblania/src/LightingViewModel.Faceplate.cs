using System;
using System.Linq;
using Oblania.Data.Entities;
// A keypad's faceplate and a dimmer's curve (005's enums).
using FaceplateKind = Oblania.Data.Entities.eBeastKeyPadtype;
using CurveType = Oblania.Data.Entities.DimCurveType;

/// <summary>
/// LightingViewModel's keypad faceplate upgrade: the provisioned double-click keypads whose faceplate firmware is
/// older than 1.3.3 are initialized again (their master group, buttons and faceplate).
/// </summary>
public partial class LightingViewModel
{
    // re-initialize provisioned double-click keypads depending on their faceplate version
    public void UpgradeKeypadFaceplates()
    {
        // Only provisioned double-click keypads below the version parsed from "1.3.3+0" are
        // initialized again.
        foreach (var keypad in location.Keypads.Where(p => p.IsProvisioned))
        {
            var version = keypad.ImxVersion.ParseVersion();
            if (keypad.FaceplateType == FaceplateKind.DoubleClick &&
                !version.IsBefore("1.3.3+0".ParseVersion()))
                TryInitializeKeypad(keypad);
        }
    }

    private bool TryInitializeKeypad(Keypad device)
    {
        try
        {
            CreateMasterGroup(device);
            var worked = LoadKeypadButtons(device);
            if (!worked)
                return false;
            device.InitializeFaceplate();
        }
        catch (Exception e)
        {
            ReportException("InitializeTouchpad", e);
            // Failures are reported and turned into false; UpgradeKeypadFaceplates ignores the
            // result.
            return false;
        }

        return true;
    }

    /// <summary>
    /// Any failure while allocating a group address is rethrown as the device-limit message, losing
    /// the original exception.
    /// </summary>
    private void CreateMasterGroup(Keypad device)
    {
        try
        {
            var mg = new MasterGroup(location.GetNextGroupLogicalAddress(), location);
            device.MasterGroup = mg;
        }
        catch (Exception)
        {
            throw new Exception("Cannot Initialize Group: Device limit 1024 reached on location");
        }
    }

    private bool LoadKeypadButtons(Keypad keypad)
    {
        // Each device call blocks with WaitForComplete, so this method blocks its calling thread
        // for the whole exchange.
        keypad.Location = location;

        if (!keypad.IsX2)
        {
            //call device api to fetch X1 member state and set ui correspondigly
            var memberstate = Controller[keypad].GetFaceplateFactorySettings(DeviceExtensions.ToDeviceParams(keypad));

            memberstate.WaitForComplete();

            if (memberstate.Status.oblaniaStatus != DmxDefinitions.OblaniaStatusCode.Success)
                return false;

            keypad.FaceplateType = keypad.ToFaceplateType(memberstate.ButtonConfiguration);
            // Checked once before the loop so that buttons created in this pass do not count as
            // previously configured.
            var isAnyButtonConfigured = keypad.Buttons.Count() > 0;

            // X1 faceplates always get 12 buttons; names beyond the reported count stay empty, and
            // only the first five get a Scene default name.
            for (var i = 0; i < 12; i++)
            {
                var name = "";
                if (i < memberstate.ButtonNames.NameList.Count)
                    name = System.Text.Encoding.UTF8.GetString(
                        memberstate.ButtonNames.NameList.Names[i].Bytes).Replace("\0", String.Empty);

                //give it a default name if it has not gotten one yet, but don't do so if not possible
                if (i < 5 && name == "")
                    name = "Scene " + (i + 1);

                KeypadButton btn = null;

                //search for existing buttons with the right name by number
                if (isAnyButtonConfigured)
                {
                    btn = keypad.Buttons.Where(p => p.BtnNum == i).FirstOrDefault();
                }

                if (btn == null)
                {
                    // buttonIdCounter is shared across all keypads and keeps growing, so button
                    // ids stay unique within this view model; ushort wraps after 65535.
                    btn = new KeypadButton(name, i, buttonIdCounter++, keypad, location);
                    keypad.AddButton(btn);
                }
                else
                {
                    btn.Name = name;
                    // Existing buttons keep their trigger but receive a fresh id and the hardware
                    // name.
                    btn.BtnId = buttonIdCounter++;


                    if (btn.Trigger != null && btn.Trigger.Scene != null)
                    {
                        foreach (var ss in btn.Trigger.Scene.SceneStates)
                        {
                            //we also need to recover the master group here...
                            if (ss.Target != null && !keypad.MasterGroup.Groups.Contains(ss.Target))
                                keypad.MasterGroup.AddTarget(ss.Target);
                        }
                    }
                }
            }
        }
        else
        {
            //call device api to fetch X2 member state and set ui correspondigly
            var x2mapinit = Controller[keypad].GetHardwareInterfaceConfiguration(DeviceExtensions.KeypadControlTarget(keypad));
            x2mapinit.WaitForComplete();

            if (x2mapinit.Status.oblaniaStatus != DmxDefinitions.OblaniaStatusCode.Success)
                return false;

            var xinit = Controller[keypad]
                .GetX2FaceplateFactorySettings(DeviceExtensions.ToDeviceParams(keypad), DmxDefinitions.TFaceplateStorageHeaderChunk.CHUNKID_X2INIT);


            xinit.WaitForComplete();

            if (xinit.Status.oblaniaStatus != DmxDefinitions.OblaniaStatusCode.Success)
                return false;

            var strlst = Controller[keypad]
                .GetX2FaceplateFactorySettings(DeviceExtensions.ToDeviceParams(keypad), DmxDefinitions.TFaceplateStorageHeaderChunk.CHUNKID_STRLST);


            strlst.WaitForComplete();

            if (strlst.Status.oblaniaStatus != DmxDefinitions.OblaniaStatusCode.Success)
                return false;


            keypad.FaceplateType = keypad.ToFaceplateType(xinit.Storage.Chunks.Factory.ButtonConfiguration);
            keypad.X2Color = xinit.Storage.Chunks.Factory.Color;

            var numButtons = xinit.Storage.Chunks.Factory.ButtonCount;
            // X2 buttons are always newly added, even if the keypad already has buttons with the
            // same numbers.
            for (UInt16 i = 0; i < numButtons; i++)
            {
                var name = "";
                var btn = new KeypadButton(name, i, buttonIdCounter++, keypad, location);
                keypad.AddButton(btn);

                btn.ButtonMask = xinit.Storage.Chunks.Factory.Buttons[i].ButtonMask;
                btn.LedMask = xinit.Storage.Chunks.Factory.Buttons[i].LedMask;
            }

            //^then comes... string and name info
            for (var i = 0; i < strlst.Storage.Chunks.ButtonNames.Count; i++)
            {
                // Names are matched by button number; string entries without a matching button are
                // ignored.
                var btn = keypad.Buttons.Where(p => p.BtnNum == i).FirstOrDefault();
                if (btn != null)
                {
                    // Only the stated byte length is decoded, so no NUL stripping is needed here.
                    btn.Name = System.Text.Encoding.UTF8.GetString(strlst.Storage.Chunks.ButtonNames.Names[i].Bytes,
                        0, strlst.Storage.Chunks.ButtonNames.Names[i].Length);
                }
            }

            //also add a dimmer button if device member has a 7 bit mask with bit 0 is dim mask..
            var mask = x2mapinit.Options.Flags;
            // Bit 0 of the member mask adds one adaptive dimmer, which also becomes a master group
            // target.
            if ((mask & (1u)) != 0)
            {
                var dimname = "Dimmer on " + keypad.Name;

                var dimmer = new Dimmer(location, dimname, 0);
                dimmer.DimCurve = CurveType.ADAPTIVE;
                keypad.AddDimmer(dimmer);

                var mg = keypad.MasterGroup;

                mg.AddTarget(dimmer);
            }
        }

        return true;
    }
}
