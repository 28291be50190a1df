using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Oblania.Controller;
using Oblania.Generated;

/// <summary>
/// A device in the mesh network together with its neighbor table.
/// </summary>
public class NeighborDevice
{
  /// <summary>
  /// EUI-64 of the node.
  /// </summary>
  public OblaniaEUI64 Address;
  private DeviceChannel link;

  /// <summary>
  /// EUI-64 of the node as a string.
  /// </summary>
  public string AddressText;

  /// <summary>
  /// Indicates whether reading the neighbor table failed.
  /// </summary>
  public bool ReadFailed;

  /// <summary>
  /// Indicates whether the node is a host.
  /// </summary>
  public bool IsHost;

  /// <summary>
  /// Indicates whether the node is an end device.
  /// </summary>
  public bool IsEndDevice;

  /// <summary>
  /// Indicates whether the node is preferred.
  /// </summary>
  public bool IsPreferred;

  /// <summary>
  /// Indicates whether the node keeps its receiver on when idle.
  /// </summary>
  public bool IsRxOnWhenIdle;

  /// <summary>
  /// The neighbor table read from the device.
  /// </summary>
  public DiagnosticReadNeighborTableEntryResponsePayload[] NeighborEntries;

  public uint SampleTime;

  /// <summary>
  /// Dictionary of any other information to save.
  /// </summary>
  public Dictionary<string, string> Properties;

  private List<Tuple<string, uint>> neighborsList;

  public bool IsPending;

  public void ApplyReport(string report)
  {
  }

  public Oblania.Controller.Controller.NetworkConnectivity Connectivity = Oblania.Controller.Controller.NetworkConnectivity.HubDisconnectedFromNetwork;

  public Oblania.Controller.Controller.NetworkConnectivity RequestedConnectivity = Oblania.Controller.Controller.NetworkConnectivity.HubDisconnectedFromNetwork;

  /// <summary>
  /// Constructor to make defaults.
  /// </summary>
  private NeighborDevice()
  {
    this.neighborsList = new List<Tuple<string, uint>>();
    this.Properties = new Dictionary<string,string>();
  }

  /// <summary>
  /// Constructor with information necessary for a Neighbor Table.
  /// </summary>
  /// <param name="address">EUI-64 of Device.</param>
  /// <param name="neighborTable">Raw Neighbor Table as received from the device.</param>
  public NeighborDevice(OblaniaEUI64 address, DiagnosticReadNeighborTableEntryResponsePayload[] neighborTable, bool isEndDevice = false, bool isHost = false, bool isPreferred = false, bool isRxOnWhenIdle = false)
    : this()
  {
    this.Address = address;
    this.IsPreferred = isPreferred;
    this.IsRxOnWhenIdle = isRxOnWhenIdle;
    this.IsHost = isHost;
    this.NeighborEntries = neighborTable;
    this.IsEndDevice = isEndDevice;
    AddressText = BitConverter.ToUInt64(this.Address.value, 0).ToString("X");
  }

  /// <summary>
  /// Constructor from the channel of a device.
  /// </summary>
  public NeighborDevice(DeviceChannel hub, DeviceClient client)
    : this()
  {
    this.Address = new OblaniaEUI64(BitConverter.GetBytes(hub.shortAddr));
    this.AddressText = hub.shortAddr.ToString("X");
    if (hub.deviceType == Controller.DeviceTypes.KLH100)
      this.IsHost = true;
    else if ((hub.deviceType == Controller.DeviceTypes.KPE111) || (hub.deviceType == Controller.DeviceTypes.KPE112) ||(hub.deviceType == Controller.DeviceTypes.KPE113))
      this.IsEndDevice = true;

    if (hub.deviceType == Controller.DeviceTypes.KPE113)
      this.link = new DeviceChannel();
    else
      this.link = hub;
  }

  /// <summary>
  /// Constructor from a known device.
  /// </summary>
  public NeighborDevice(Device hub, DeviceClient client)
    : this(new DeviceChannel() { shortAddr = hub.devInfo.shortAddress, hubNumber = 0xFFFF, parentKind = hub.deviceType == Controller.DeviceTypes.Light ? ((ChildDevice)hub).parentKind : default(DeviceKind), pan = hub.devInfo.panID, deviceType = hub.deviceType, subnetID = 0xFFFF }, client)
  {
    if (hub.isGateway)
      this.IsPreferred = true;
  }

  public override string ToString()
  {
    string role = ResourceStrings.Get(20393);
    if (this.IsHost)
      role = ResourceStrings.Get(20389);
    else if (this.IsEndDevice)
      role = ResourceStrings.Get(20385);
    else if (this.IsPreferred)
      role = ResourceStrings.Get(20413);

    string rx = this.IsRxOnWhenIdle ? ResourceStrings.Get(20406) : ResourceStrings.Get(20409);
    string connectivity = ResourceStrings.Get(20403);
    switch (this.Connectivity)
    {
      case Oblania.Controller.Controller.NetworkConnectivity.LimitedConnectivity:
        connectivity = ResourceStrings.Get(27412);
        break;
      case Oblania.Controller.Controller.NetworkConnectivity.Connected:
        connectivity = ResourceStrings.Get(20401);
        break;
      case Oblania.Controller.Controller.NetworkConnectivity.HubDisconnectedFromNetwork:
        connectivity = ResourceStrings.Get(20367);
        break;
    }

    return ResourceStrings.Get(20365) + role + ResourceStrings.Get(25953) + this.AddressText + ResourceStrings.Get(25809) + rx + ResourceStrings.Get(27493) + connectivity + ResourceStrings.Get(20363);
  }

  public void ClearRecentPaths()
  {
    this.IsPending = false;
    this.neighborsList.Clear();
  }

  public void RecordPath(string name, uint hops)
  {
    foreach (Tuple<string, uint> entry in this.neighborsList.ToArray())
    {
      if (entry.Item2 > hops)
        this.neighborsList.Remove(entry);
    }
    this.neighborsList.Add(new Tuple<string, uint>(name, hops));
  }

  public string[] GetRecentNames()
  {
    var names = new List<string>();
    foreach (Tuple<string, uint> entry in this.neighborsList)
      names.Add(entry.Item1);
    return names.ToArray();
  }

  public async Task ReadNeighborTableAsync(DeviceClient client, TraceLog log = null)
  {
    var entries = new List<DiagnosticReadNeighborTableEntryResponsePayload>();
    if (!this.IsHost)
    {
      for (byte index = 0; index < 16; index++)
      {
        var response = client.ReadNeighborTableEntry(this.link, index);
        await response.Completion;
        if (response.Status.oblaniaStatus != LampProtocol.OblaniaStatusCode.Success)
        {
          this.ReadFailed = true;
          break;
        }

        entries.Add(response.Payload);
        if (log != null)
          log.Text = log.Text + this.FormatMac(response.Payload.mac) + "," + response.Payload.lqi + ",";

        if (index >= response.Payload.entriesUtilized - 1)
          break;
      }
    }
    this.NeighborEntries = entries.ToArray();
  }

  private string FormatMac(OblaniaEUI64 address)
  {
    string text = "";
    for (int i = address.value.Length - 1; i >= 0; i--)
      text = text + BitConverter.ToString(new byte[] { address.value[i] });
    return text;
  }
}
