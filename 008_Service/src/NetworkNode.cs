using LampKind = Oblania.Data.Entities.LampType;
using StatusCodes = EnumCodec;
using Oblania.Data.Entities;
using Oblania.Generated;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Controller.Controller;

/// <summary>
/// Represents a node in the mesh. Its member variables are the results of different tests used to verify connectivity.
/// </summary>
public class NetworkNode
{
    // The MAC Address of the node.
    public OblaniaEUI64 Address;

    // The address record used to query the device's neighbor table.
    private DeviceAddress device;

    // The address of the device as a hexadecimal string.
    public string AddressHex;

    // A flag to determine if the node could not be contacted during testing.
    public bool HasFailed;

    // A flag to determine if the device is a dongle.
    public bool IsDongle;

    // A flag to determine if the device routes traffic for other devices.
    public bool IsRouter;

    // A flag to determine if the node is a repeater.
    public bool IsRepeater;

    // A flag to determine if the node is powered.
    public bool IsPowered;

    // The values returned from the neighbor table diagnostics of the device.
    public DiagnosticReadNeighborTableEntryResponsePayload[] NeighborEntries;

    // The smallest number of nodes found at one distance during the last recorded path search from this node.
    public uint HopDistance;

    // Maps a destination to the node that relays traffic to it from this node.
    public Dictionary<string, string> RelayRoutes;

    // The nodes from which this node was reached during path recording, with their hop counts.
    private List<Tuple<string, uint>> downstreamNodes;

    // Whether this node lies on a recorded path.
    public bool Visited;

    // Hook for tracing the steps of the connectivity tests; nothing is kept.
    public void addTrace(string text)
    {
    }

    // The result of the test against the contact nodes.
    public NetworkConnectivity PartialConnectivity = NetworkConnectivity.Unknown;

    // The combined connectivity result. Before any tests, the default value is Unknown.
    public NetworkConnectivity Connectivity = NetworkConnectivity.Unknown;

    private NetworkNode() { downstreamNodes = new List<Tuple<string, uint>>(); RelayRoutes = new Dictionary<string, string>(); }

    /// <summary>
    /// Create a mesh node using its address and its neighbor table values.
    /// </summary>
    /// <param name="address">The address of the node</param>
    /// <param name="neighborTableValues">The values returned by its neighbor table</param>
    /// <param name="isRouter">If it routes traffic for other devices</param>
    /// <param name="isDongle">If it's a dongle</param>
    /// <param name="isRepeater">If it's a repeater</param>
    /// <param name="isPowered">If it's powered</param>
    public NetworkNode(OblaniaEUI64 address, DiagnosticReadNeighborTableEntryResponsePayload[] neighborTableValues, bool isRouter = false, bool isDongle = false, bool isRepeater = false, bool isPowered = false) : this()
    {
        this.Address = address;
        this.IsDongle = isDongle;
        this.IsRepeater = isRepeater;
        this.IsPowered = isPowered;
        this.NeighborEntries = neighborTableValues;
        this.IsRouter = isRouter;
        // BitConverter reads the bytes in machine order, and no leading zeros are written. This
        // gives the same text as LongAddress.ToString("X") in the constructor that takes an
        // address record, because GetBytes and ToUInt64 round-trip on one machine.
        this.AddressHex = BitConverter.ToUInt64(this.Address.value, 0).ToString("X");
    }

    /// <summary>
    /// Create a mesh node from a device address record.
    /// </summary>
    /// <param name="device">The address record of the device</param>
    /// <param name="controller">The controller used for the mesh</param>
    public NetworkNode(DeviceAddress device, DeviceController controller) : this()
    {
        // GetBytes yields the 8 bytes of LongAddress in machine order. ToString on this value is
        // the key used in the topology's node map.
        this.Address = new OblaniaEUI64(BitConverter.GetBytes(device.LongAddress));
        this.AddressHex = device.LongAddress.ToString("X");

        // Dongles and routers are mutually exclusive here. Every other device type keeps both
        // flags false and is treated as a standard node.
        if (device.DeviceType == DeviceTypes.Dongle)
        {
            this.IsDongle = true;
        }
        else if (device.DeviceType == DeviceTypes.Controller || device.DeviceType == DeviceTypes.Keypad || device.DeviceType == DeviceTypes.Virtual)
        {
            this.IsRouter = true;
        }

        // Virtual devices keep their router flag but get an empty address record in place of the
        // one passed in.
        if (device.DeviceType == DeviceTypes.Virtual)
        {
            this.device = new DeviceAddress();
            return;
        }

        this.device = device;
    }

    /// <summary>
    /// Create a mesh node using a device and the controller of the mesh.
    /// </summary>
    /// <param name="device">The device on which we are basing the node</param>
    /// <param name="controller">The controller used for the mesh</param>
    public NetworkNode(Device device, DeviceController controller) : this(new DeviceAddress() { LongAddress = device.ParentZigBeeDevice.LongAddress, ShortAddress = 65535, LampType = device.DeviceType == DeviceTypes.Lamp ? ((Lamp)(object)device).LampType : default(LampKind), LogicalAddress = device.ParentZigBeeDevice.LogicalAddress, DeviceType = device.DeviceType, PowerLevel = 65535 }, controller)
    {
        // Only the repeater flag is taken from the device. IsPowered is never set by this
        // constructor, so such nodes always show "F" in ToString.
        if (device.IsRepeater)
        {
            this.IsRepeater = true;
        }
    }

    /// <summary>
    /// Convert the node to a string, mostly for debugging purposes.
    /// </summary>
    /// <returns>Mac address and connectivity result</returns>
    public override string ToString()
    {
        string type = "Std"; // By default, all devices are treated as standard lamps
        if (this.IsDongle) // For Dongles
        {
            type = "Dgl";
        }
        else if (this.IsRouter) // For Controllers
        {
            type = "Ctr";
        }
        else if (this.IsRepeater) // For Repeaters
        {
            type = "Rpr";
        }

        // This shows the powered flag ("P" powered, "F" otherwise), not a hop count.
        string hops = this.IsPowered ? "P " : "F ";
        // Perfect, and any value not listed below, is shown as "P".
        string connectivity = "P"; // Default value is Perfect
        switch (this.PartialConnectivity) // Find the right human readable status code for the node
        {
            case NetworkConnectivity.Firewall:
                connectivity = "F";
                break;
            case NetworkConnectivity.Good:
                connectivity = "G";
                break;
            case NetworkConnectivity.Unknown:
                connectivity = "U";
                break;
        }

        return "{" + type + " " + this.AddressHex + "-" + hops + ":" + connectivity + "}";
    }

    /// <summary>
    /// Clear the recorded paths of this node.
    /// </summary>
    public void clearDownstreamNodes()
    {
        this.Visited = false;
        this.downstreamNodes.Clear();
    }

    /// <summary>
    /// Add a node to the recorded paths of this node.
    /// </summary>
    /// <param name="downstreamNode">The MAC address of the node</param>
    /// <param name="distanceToDst">The hop count at which it was found</param>
    public void addDownstreamNode(string downstreamNode, uint distanceToDst)
    {
        // The loop iterates over a copy so entries can be removed from the list without breaking
        // enumeration. Entries at an equal distance are kept, so a node can hold several
        // predecessors at the same hop count. The new entry is always added, even if it is farther
        // than the ones kept.
        Tuple<string, uint>[] trackedNodes = this.downstreamNodes.ToArray();

        // Remove nodes that have a greater distance (a better path was found the second time around)
        foreach (Tuple<string, uint> node in trackedNodes)
        {
            if (node.Item2 > distanceToDst)
            {
                this.downstreamNodes.Remove(node);
            }
        }

        this.downstreamNodes.Add(new Tuple<string, uint>(downstreamNode, distanceToDst));
    }

    /// <summary>
    /// Get this node's recorded paths.
    /// </summary>
    /// <returns>The MAC addresses of the recorded nodes</returns>
    public string[] getDownstreamNodes()
    {
        List<string> downstreamNodes = new List<string>();
        foreach (Tuple<string, uint> node in this.downstreamNodes)
        {
            downstreamNodes.Add(node.Item1);
        }
        return downstreamNodes.ToArray();
    }

    /// <summary>
    /// Read the neighbor table of the device. Marks the node as failed if an entry can not be read.
    /// </summary>
    /// <param name="controller">The controller used to read the neighbor table</param>
    /// <param name="diagnostics">The diagnostics to which the neighbor table is appended, if any</param>
    public async Task getNeighborsAsync(DeviceController controller, Diagnostics diagnostics = null)
    {
        List<DiagnosticReadNeighborTableEntryResponsePayload> neighborTable = new List<DiagnosticReadNeighborTableEntryResponsePayload>();

        // Loop over index values starting at the beginning of the neighbor table
        if (!this.IsDongle)
        {
            // At most 16 entries are read, so a table with more entries is truncated.
            for (byte idx = 0; idx < 16; idx++)
            {
                NeighborTableResponse response = controller.ReadNeighborTableEntry(this.device, idx);
                // Each entry is read only after the previous read completes. Reads are never in
                // flight at the same time.
                await response.Task;
                if (response.Status.oblaniaStatus == StatusCodes.OblaniaStatusCode.OblaniaSuccess)
                {
                    neighborTable.Add(response.Payload);

                    // Add to device diagnostics
                    if (diagnostics != null)
                    {
                        // The text takes the form "mac,lqi," per entry and keeps a trailing comma.
                        // Repeated calls append to it rather than replace it.
                        diagnostics.NeighborTable += this.getMACDigits(response.Payload.mac) + ',' + response.Payload.lqi + ',';
                    }

                    // Reading stops at the last entry in use. For example, with entriesUtilized =
                    // 3, indexes 0, 1 and 2 are read.
                    if (idx >= response.Payload.entriesUtilized - 1)
                    {
                        break;
                    }
                }
                else
                {
                    // Entries read before the failure are still stored. A failed node is skipped
                    // by NetworkTopology.addNode.
                    this.HasFailed = true;
                    break;
                }
            }
        }
        // A dongle always ends up with an empty table, so path searches never leave a dongle
        // through its own entries.
        this.NeighborEntries = neighborTable.ToArray();
    }

    private string getMACDigits(OblaniaEUI64 MAC)
    {
        string result = "";

        // Bytes are written from the last to the first, two hex digits each with no separator. For
        // example, bytes {0x0A, 0x1B} give "1B0A".
        for (int i = MAC.value.Length - 1; i >= 0; i--)
        {
            result += BitConverter.ToString(new byte[] { MAC.value[i] });
        }

        return result;
    }
}
