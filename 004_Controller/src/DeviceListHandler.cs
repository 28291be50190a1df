/*
 * Collects a device list and related link details from interface responses, reading the same
 * response shape three ways according to its interface type. Virtual responses carry pages of
 * device entries that are copied into the devices array at their offset, and the handler reports
 * success once no slot is null. Serial and WiFi responses reuse Total, Offset and the first
 * entry's identifier bytes as channel, sequence, kind and payload values. The static Create
 * methods build handlers with fixed contents and a status passed to Complete2, and ToString prints
 * each public field and the device count.
 */
using System;
using System.Linq;

public class DeviceListHandler : ChainedResponseHandler {
    /// <summary>
    /// IsReady, Channel, Sequence, Offset and IsBroadcast are written by serial responses and by
    /// some Create methods; HasState, Kind, HasCount, Payload and IsComplete are written only by
    /// WiFi responses.
    /// </summary>
    public bool IsReady = false;
    public ushort Channel;
    public uint Sequence;
    public ushort Offset;
    public bool IsBroadcast = false;
    public bool HasState = false;
    public ProtocolEnums.KindType Kind;
    public bool HasCount = false;
    /// <summary>
    /// Payload receives the first five identifier bytes of a WiFi response's first entry, matching
    /// the five copies made there.
    /// </summary>
    public byte[] Payload = new byte[5];
    public bool IsComplete = false;

    /// <summary>
    /// Returns the current array itself, but a later virtual response with a different total makes
    /// Array.Resize swap in a new array, so a reference held from before can go stale.
    /// </summary>
    public DeviceEntry[] Devices {
        get {
            return devices;
        }
    }

    internal override void HandleResponse( ResponseHeader header, InterfaceResponse response) {
        // Each interface type reads the same fields differently, and any other type leaves the
        // handler unchanged and reports no status.
        switch ( response.Interface) {
            case ProtocolEnums.InterfaceType.InterfaceTypeVirtual: {
                var total = (int)response.Total;
                var offset = (int)response.Offset;
                var count = (int)response.Count;
                // Drops any page whose numbers don't fit: negative values, missing entries, a
                // count beyond the entries supplied, or a page running past the total. The sum is
                // taken as long so that offset plus count can't wrap. For example, with total 40,
                // offset 32 and count 8 pass, but offset 36 and count 8 are dropped.
                if ( total < 0 || offset < 0 || count < 0 || response.Entries == null || count > response.Entries.Length || (long)offset + count > total) {
                    break;
                }
                // The array follows the reported total. A changed total reallocates it, keeping
                // entries up to the new length, and any added slots start null.
                if ( devices.Length != total) {
                    Array.Resize(ref devices, total);
                }
                // Copies this page into its slots; pages are not checked for order, and an
                // overlapping page overwrites earlier entries.
                Array.Copy(response.Entries, 0, devices, offset, count);
                // Reports success only once every slot is filled. With total 0 the array is empty
                // and All is true, so an empty list succeeds on the first page.
                if ( devices.All(entry => entry != null)) {
                    UpdateStatus(HandlerStatus.Success);
                }
                break;
            }

            // Serial and WiFi responses set fields but never call UpdateStatus, so they don't
            // report success by themselves.
            case ProtocolEnums.InterfaceType.InterfaceTypeSerial: {
                IsReady = true;
                // A serial response takes its Total as the channel and keeps its Offset as Offset.
                Channel = response.Total;
                Offset = response.Offset;
                if ( response.Count > 0) {
                    // Only the first entry is read, and only when Count is above zero. Broadcast
                    // means the identifier's first byte is 0xff. Sequence is bytes 4 and 5 read
                    // high byte first, so 0x01 and 0x02 give 258.
                    IsBroadcast = ( response.Entries[0].Header.Device.Identifier.Bytes[0] == 0xff);
                    Sequence = (( (uint)response.Entries[0].Header.Device.Identifier.Bytes[4] << 8) + response.Entries[0].Header.Device.Identifier.Bytes[5]);
                }
                break;
            }

            case ProtocolEnums.InterfaceType.InterfaceTypeWiFi: {
                HasState = true;
                // A WiFi response takes its Total as the kind, and HasCount is true for any
                // nonzero Offset.
                Kind = (ProtocolEnums.KindType)response.Total;
                HasCount = response.Offset != 0;
                if ( response.Count > 0) {
                    // The first five identifier bytes become Payload, and IsComplete is true when
                    // the sixth byte is nonzero.
                    Payload[0] = response.Entries[0].Header.Device.Identifier.Bytes[0];
                    Payload[1] = response.Entries[0].Header.Device.Identifier.Bytes[1];
                    Payload[2] = response.Entries[0].Header.Device.Identifier.Bytes[2];
                    Payload[3] = response.Entries[0].Header.Device.Identifier.Bytes[3];
                    Payload[4] = response.Entries[0].Header.Device.Identifier.Bytes[4];
                    IsComplete = ( response.Entries[0].Header.Device.Identifier.Bytes[5] > 0);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Builds a handler with no devices and Success passed to Complete2.
    /// </summary>
    internal static DeviceListHandler CreateEmpty() {
        var cnt = new DeviceListHandler();
        cnt.devices = new DeviceEntry[0];
        cnt.Complete2( HandlerStatus.Success);
        return cnt;
    }

    /// <summary>
    /// Builds a handler holding 40 placeholder lamp entries, each with interface type none and a
    /// newly constructed DeviceInfo2.
    /// </summary>
    internal static DeviceListHandler CreateWithForty() {
        var cnt = new DeviceListHandler();
        var temp = new DeviceEntry[40];
        
        for ( var i = 0; i < temp.Length; i++) {
            temp[i] = new DeviceEntry( new InterfaceHeader( ProtocolEnums.InterfaceType.InterfaceTypeNone, new DeviceInfo2()), ProtocolEnums.DeviceType.DeviceTypeLamp);
        }

        cnt.devices = temp;
        cnt.Complete2( HandlerStatus.Success);
        return cnt;
    }

    /// <summary>
    /// Same as the forty-entry builder but with 41 entries, one more than the default array size of
    /// 40.
    /// </summary>
    internal static DeviceListHandler CreateWithFortyOne() {
        var cnt = new DeviceListHandler();
        var temp = new DeviceEntry[41];
        
        for ( var i = 0; i < temp.Length; i++) {
            temp[i] = new DeviceEntry( new InterfaceHeader( ProtocolEnums.InterfaceType.InterfaceTypeNone, new DeviceInfo2()), ProtocolEnums.DeviceType.DeviceTypeLamp);
        }

        cnt.devices = temp;
        cnt.Complete2( HandlerStatus.Success);
        return cnt;
    }

    /// <summary>
    /// Same placeholder entry as the other builders, but just one of it.
    /// </summary>
    internal static DeviceListHandler CreateWithOne() {
        var cnt = new DeviceListHandler();
        var temp = new DeviceEntry[1];
        
        for ( var i = 0; i < temp.Length; i++) {
            temp[i] = new DeviceEntry( new InterfaceHeader( ProtocolEnums.InterfaceType.InterfaceTypeNone, new DeviceInfo2()), ProtocolEnums.DeviceType.DeviceTypeLamp);
        }

        cnt.devices = temp;
        cnt.Complete2( HandlerStatus.Success);
        return cnt;
    }

    /// <summary>
    /// Builds an empty list with IsReady and IsBroadcast both true.
    /// </summary>
    internal static DeviceListHandler CreateReady() {
        var cnt = new DeviceListHandler();
        cnt.devices = new DeviceEntry[0];
        cnt.Complete2( HandlerStatus.Success);
        cnt.IsReady = true;
        cnt.IsBroadcast = true;
        return cnt;
    }

    /// <summary>
    /// Same as CreateReady but with IsBroadcast left false.
    /// </summary>
    internal static DeviceListHandler CreateEmptyReady() {
        var cnt = new DeviceListHandler();
        cnt.devices = new DeviceEntry[0];
        cnt.Complete2( HandlerStatus.Success);
        cnt.IsReady = true;
        return cnt;
    }

    /// <summary>
    /// Builds 40 placeholder entries with Sequence 1, Channel 100 and IsReady true.
    /// </summary>
    internal static DeviceListHandler CreateWithChannel() {
        var cnt = new DeviceListHandler();
        var temp = new DeviceEntry[40];
        
        for ( var i = 0; i < temp.Length; i++) {
            temp[i] = new DeviceEntry( new InterfaceHeader( ProtocolEnums.InterfaceType.InterfaceTypeNone, new DeviceInfo2()), ProtocolEnums.DeviceType.DeviceTypeLamp);
        }

        cnt.devices = temp;
        cnt.Sequence = 1;
        cnt.IsReady = true;
        cnt.Channel = 100;
        cnt.Complete2( HandlerStatus.Success);
        return cnt;
    }

    /// <summary>
    /// Same as CreateWithChannel except that Channel is 40.
    /// </summary>
    internal static DeviceListHandler CreateWithOffset() {
        var cnt = new DeviceListHandler();
        var temp = new DeviceEntry[40];
        
        for ( var i = 0; i < temp.Length; i++) {
            temp[i] = new DeviceEntry( new InterfaceHeader( ProtocolEnums.InterfaceType.InterfaceTypeNone, new DeviceInfo2()), ProtocolEnums.DeviceType.DeviceTypeLamp);
        }

        cnt.devices = temp;
        cnt.Sequence = 1;
        cnt.Channel = 40;
        cnt.IsReady = true;
        cnt.Complete2( HandlerStatus.Success);
        return cnt;
    }

    /// <summary>
    /// Builds 40 entries marked ready; this is the only Create method that passes Failure instead
    /// of Success to Complete2.
    /// </summary>
    internal static DeviceListHandler CreateWithDevices() {
        var cnt = new DeviceListHandler();
        var temp = new DeviceEntry[40];
        
        for ( var i = 0; i < temp.Length; i++) {
            temp[i] = new DeviceEntry( new InterfaceHeader( ProtocolEnums.InterfaceType.InterfaceTypeNone, new DeviceInfo2()), ProtocolEnums.DeviceType.DeviceTypeLamp);
        }

        cnt.devices = temp;
        cnt.IsReady = true;
        cnt.Complete2( HandlerStatus.Failure);
        return cnt;
    }

    /// <summary>
    /// Joins each public field and the device count into one line using labels from StringTable;
    /// string.Join writes Payload's five bytes as decimal numbers.
    /// </summary>
    public override string ToString() {
        return StringTable.Resolve(1766) + IsReady + StringTable.Resolve(1739) + Channel + StringTable.Resolve(1759) + Sequence + StringTable.Resolve(1839) + Offset + StringTable.Resolve(1846) + IsBroadcast + StringTable.Resolve(1796) + HasState + StringTable.Resolve(1898) + Kind.ToString() + StringTable.Resolve(1894) + HasCount + StringTable.Resolve(1909) + string.Join(StringTable.Resolve(20738), Payload) + StringTable.Resolve(1883) + IsComplete + StringTable.Resolve(1963) + Devices.Count();
    }

    /// <summary>
    /// Starts as 40 null slots; virtual responses resize it to the reported total, and the Create
    /// methods replace it outright.
    /// </summary>
    internal DeviceEntry[] devices = new DeviceEntry[40];
}
