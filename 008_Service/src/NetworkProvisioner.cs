using System;
using System.Linq;
using System.Threading;
using System.Collections.Concurrent;
using System.Collections.Generic;

using Oblania.Data.Entities;

using Oblania.Data;
using Oblania.Controller;

using NodaTime;

internal partial class NetworkProvisioner : ISatelliteProvisioning
{
    const bool SyncEnabled = true;

    private const int RetryLimit = 25;
    private const int PingTimeoutMs = 12000;
    private const int ConnectTimeoutMs = 7000;

    private ISatelliteService cloudClient;
    private IDeviceRegistry gateway;
    private readonly Location location;

    private readonly ControllerSession pingOptions;

    private DeviceCache cache;

    // this concurrent dictionary containes keys that are the Master networks of the Satellite clouds that 
    // we're pinging. The value for each key is the cancelation token source used to stop its ping loop
    private ConcurrentDictionary<Network, CancellationTokenSource> activeSyncs;

    private System.Version minimumFirmwareVersion = new System.Version(1, 6, 0);
    private System.Version legacyFirmwareVersion = new System.Version(1, 3, 0);
    #region Instance

    public NetworkProvisioner(ISatelliteService cloudClient, LightingScope gateway, Location location)
    {
        this.cloudClient = cloudClient;
        this.gateway = gateway;
        cache = new DeviceCache();
        this.location = location;
        activeSyncs = new ConcurrentDictionary<Network, CancellationTokenSource>();
    }

    public NetworkProvisioner(ISatelliteService cloudClient, CloudHub gateway, Location location, ControllerSession pingOptions)
    {
        this.cloudClient = cloudClient;
        this.gateway = gateway;
        cache = new DeviceCache();
        this.location = location;
        this.pingOptions = pingOptions;
        activeSyncs = new ConcurrentDictionary<Network, CancellationTokenSource>();
    }

    #endregion

    public ControllerSession Options
    {
        get
        {
            // Null when the LightingScope constructor was used, since only the CloudHub
            // constructor sets it.
            return pingOptions;
        }
    }

    /// <summary>
    /// Resets the satellite cloud on its hub and sets its status back to the initial state
    /// </summary>
    /// <param name="satelliteCloud"></param>
    /// <param name="network"></param>
    private void ResetSatelliteCloud(SatelliteCloud satelliteCloud, Network network)
    {
        // Only a provisioner built with a CloudHub can reset clouds; with a LightingScope gateway
        // this cast gives null and the next call throws.
        CloudHub hub = gateway as CloudHub;
        // The cloud is refreshed on the hub before its status is set, so the status goes to None
        // only after the refresh.
        hub.RefreshCloud(satelliteCloud);
        hub.SetCloudStatus(satelliteCloud, LinkStateCodes.N4StatusCode.None);
    }

    /// <summary>
    /// Calls Stop on all currently active pingers
    /// </summary>
    public void ResetProvisioning()
    {
        AppLog.Instance.Info("Cancel all pingers!");

        // ConcurrentDictionary.Keys is a snapshot, so networks added while the loop runs are not
        // cancelled by this call.
        ICollection<Network> networkKeys = this.activeSyncs.Keys;

        foreach (Network network in networkKeys)
        {
            // Cancelling leaves the entry in the dictionary, so the same source stays under its
            // network key.
            this.activeSyncs[network].Cancel();
        }
    }

    /// <summary>
    /// Returns the cached controller of the given device
    /// </summary>
    /// <param name="device"></param>
    /// <returns></returns>
    private DeviceController GetDeviceState(Device device)
    {
        // Reads the cached controller rather than querying the device.
        return gateway.FindForDevice(device, ReadMode.Cached);
    }

    /// <summary>
    /// Gives the keypad the given master group, or a new one in the keypad's location
    /// </summary>
    /// <param name="keypad"></param>
    /// <param name="masterGroup"></param>
    private void EnsureKeypadMasterGroup(Keypad keypad, MasterGroup masterGroup = null)
    {
        // A supplied group is used as is, without checking the keypad's location.
        if (masterGroup != null)
        {
            keypad.MasterGroup = masterGroup;
            return;
        }

        if (keypad.Location == null)
        {
            throw new Exception("Cannot Initialize a keypad without an associated location");
        }

        // Any failure while creating the group is reported as the location's device limit.
        try
        {
            MasterGroup newMasterGroup = new MasterGroup(0, keypad.Location);
            keypad.MasterGroup = newMasterGroup;
        }
        catch (Exception)
        {
            throw new Exception("Cannot Initialize Keypad: Device limit 1024 reached on location");
        }
    }

    /// <summary>
    /// Gives every button of the keypad without a master group a new one in the keypad's location
    /// </summary>
    /// <param name="keypad"></param>
    private void AssignButtonMasterGroups(Keypad keypad)
    {
        // Only buttons without a group get one, so calling this again leaves existing groups
        // alone.
        foreach (KeypadButton button in keypad.Buttons.Where(HasNoMasterGroup))
        {
            button.MasterGroup = new MasterGroup(keypad.Location);
        }
    }
}
