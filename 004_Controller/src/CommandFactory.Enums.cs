/// <summary>
/// The addressing words of the command builders' targets: how a target is addressed, its frame
/// option, and the part of the device a command is for (MessageFactory's requests and targets
/// name it here too).
/// </summary>
public static partial class CommandFactory
{
    public enum AddressMode
    {
        Unicast,
        Standard,
        Network
    }

    public enum FrameOption
    {
        Default2
    }

    public enum OBLANIA_MESSAGE_INTERFACE
    {
        ZIGBEE,
        ANALOG_IO,
        BUTTON,
        CLOCK,
        CONTACT_CLOSURE,
        DALI_IN,
        DALI_OUT,
        DMX,
        ETHERNET,
        GREEN_PHY,
        KEYPAD,
        MEMORY,
        SATELLITE,
        SPI,
        TIMER,
        TRIAC,
        USB,
        DMX_INPUT,
        ANALOG_INPUT,
        WIFI,
        Belridor,
        Zigbee = ZIGBEE,
        // The part of the hub's network interface parameters (its Ethernet interface), and of the
        // hub device itself (its device info).
        NETWORK_PARAMS = ETHERNET,
        D_GET_DEVICE_INFO = SATELLITE,
        // 008's NetworkProvisioner: a hub's ZigBee (RF4CE) unicast channel.
        OBLANIA_INTERFACE_ZBEE_PRO_RF4CE_UNICAST = ZIGBEE
    }
}
