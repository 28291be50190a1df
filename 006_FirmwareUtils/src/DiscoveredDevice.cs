/*
 * Mutable record for one device found by DeviceScanner; every property just reads and writes its
 * backing field, with no validation. ParseResponse fills IpAddress, DeviceName, SerialNumber,
 * HardwareId, Port, DeviceGuid and SessionGuid, and leaves IsOnline, Model and Firmware at their
 * defaults.
 */
using System;

public class DiscoveredDevice
{
    private string ipAddress;

    /// <summary>
    /// Taken from the reply's version value; ProbeAsync uses it as the key for dropping duplicate
    /// replies.
    /// </summary>
    private string deviceName;

    /// <summary>
    /// Parsed from the hexadecimal product value of a reply.
    /// </summary>
    private ulong serialNumber;

    /// <summary>
    /// Parsed from the hexadecimal serialNumber value of a reply.
    /// </summary>
    private ulong hardwareId;

    /// <summary>
    /// Parsed from the decimal id value of a reply.
    /// </summary>
    private ushort port;

    /// <summary>
    /// From instanceId; Guid.Empty when that value is absent or invalid.
    /// </summary>
    private Guid deviceGuid;

    /// <summary>
    /// From firmwareId; Guid.Empty when that value is absent or invalid.
    /// </summary>
    private Guid sessionGuid;

    private bool isOnline;

    private string model;

    private string firmware;

    public string IpAddress
    {
        get
        {
            return this.ipAddress;
        }

        set
        {
            this.ipAddress = value;
        }
    }

    public string DeviceName
    {
        get
        {
            return this.deviceName;
        }

        set
        {
            this.deviceName = value;
        }
    }

    public ulong SerialNumber
    {
        get
        {
            return this.serialNumber;
        }

        set
        {
            this.serialNumber = value;
        }
    }

    public ulong HardwareId
    {
        get
        {
            return this.hardwareId;
        }

        set
        {
            this.hardwareId = value;
        }
    }

    public ushort Port
    {
        get
        {
            return this.port;
        }

        set
        {
            this.port = value;
        }
    }

    public Guid DeviceGuid
    {
        get
        {
            return this.deviceGuid;
        }

        set
        {
            this.deviceGuid = value;
        }
    }

    public Guid SessionGuid
    {
        get
        {
            return this.sessionGuid;
        }

        set
        {
            this.sessionGuid = value;
        }
    }

    public bool IsOnline
    {
        get
        {
            return this.isOnline;
        }

        set
        {
            this.isOnline = value;
        }
    }

    public string Model
    {
        get
        {
            return this.model;
        }

        set
        {
            this.model = value;
        }
    }

    public string Firmware
    {
        get
        {
            return this.firmware;
        }

        set
        {
            this.firmware = value;
        }
    }
}
