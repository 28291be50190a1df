/*
 * Holds the state of a device-identify step: a set of candidate devices, the one the user picked,
 * a status line, and three flags for in progress, succeeded and failed. Only the three flags raise
 * property-changed notifications. Changing SelectedDevice, Devices or StatusText updates the field
 * without notifying bindings.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;

public class DeviceIdentifyViewModel : ViewModelBase
{
    #region Fields

    bool identifying;
    bool identifySucceeded;
    bool identifyFailed;
    Device selectedDevice;
    /// <summary>
    /// A HashSet, so a Device that equals one already held is not added twice.
    /// </summary>
    HashSet<Device> devices;
    string statusText;
    #endregion

    #region Properties

    public Device SelectedDevice
    {
        get { return selectedDevice; }
        set { selectedDevice = value; }
    }

    public HashSet<Device> Devices
    {
        get { return devices; }
        set { devices = value; }
    }

    public string StatusText
    {
        get { return statusText; }
        set { statusText = value; }
    }

    public bool Identifying
    {
        get { return this.identifying; }
        set
        {
            identifying = value;
            RaisePropertyChanged<bool>(() => Identifying);
        }
    }

    public bool IdentifySucceeded
    {
        get { return this.identifySucceeded; }
        set
        {
            identifySucceeded = value;
            RaisePropertyChanged<bool>(() => IdentifySucceeded);
        }
    }

    public bool IdentifyFailed
    {
        get { return this.identifyFailed; }
        set
        {
            identifyFailed = value;
            RaisePropertyChanged<bool>(() => IdentifyFailed);
        }
    }

    #endregion
}
