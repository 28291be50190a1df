/*
 * Extension methods on DeviceInfo that build a one-line text summary and test which identity
 * fields hold real data, treating all-zero fields as absent. IsComplete combines the four presence
 * checks.
 */
using System;
using System.Text;

public static class DeviceInfoExtensions
{
    public static string Describe(this DeviceInfo nodeData)
    {
        // Construct a string of all of the result fields
        string dataString = "Position: " + nodeData.chainOrder;
        // The MAC bytes become uppercase hex with the dashes removed, so bytes 0x0A and 0x1B give
        // "0A1B".
        dataString += (" MAC: " + BitConverter.ToString(nodeData.macAddress.macAddress).Replace("-", ""));
        // Every serial byte is decoded as ASCII, including any trailing zero bytes.
        dataString += (" Serial Number: " + System.Text.Encoding.ASCII.GetString(nodeData.serialNumber));
        dataString += (" Firmware Version: " + VersionFormatter.PrintFirmwareVersionStringFull(nodeData.firmwareVersion));
        dataString += (" K3150 Version: " + VersionFormatter.PrintVersionStringFull(nodeData.k3150Version));

        return dataString;
    }

    public static bool HasMacAddress(this DeviceInfo nodeData)
    {
        // See if it's real device data
        byte[] validMacTest = nodeData.macAddress.macAddress;
        // An empty array also counts as all zero, so a zero-length MAC reports false.
        if (Array.TrueForAll(validMacTest, b => b == 0))
        {
            return false;
        }

        return true;
    }

    public static bool HasSerialNumber(this DeviceInfo nodeData)
    {
        // See if it's real device data
        byte[] validSerialTest = nodeData.serialNumber;
        if (Array.TrueForAll(validSerialTest, b => b == 0))
        {
            return false;
        }

        return true;
    }

    public static bool HasFirmwareVersion(this DeviceInfo nodeData)
    {
        // The version string is checked only when all three revision numbers are zero. Any nonzero
        // revision on its own makes the firmware version present.
        if (nodeData.firmwareVersion.version.primaryRev == 0 && nodeData.firmwareVersion.version.secondaryRev == 0 && nodeData.firmwareVersion.version.tertiaryRev == 0)
        {
            // See if it's real device data
            byte[] validFirmwareTest = nodeData.firmwareVersion.version.versionString;
            if (Array.TrueForAll(validFirmwareTest, b => b == 0))
            {
                return false;
            }
        }

        return true;
    }

    public static bool HasK3150Version(this DeviceInfo nodeData)
    {
        if(nodeData.k3150Version.primaryRev == 0 && nodeData.k3150Version.secondaryRev == 0 && nodeData.k3150Version.tertiaryRev == 0)
        {
            return false;
        }

        return true;
    }

    public static bool IsComplete(this DeviceInfo nodeData)
    {
        // The checks run in order and stop at the first false.
        return nodeData.HasMacAddress() && nodeData.HasSerialNumber() && nodeData.HasFirmwareVersion() && nodeData.HasK3150Version();
    }
}
