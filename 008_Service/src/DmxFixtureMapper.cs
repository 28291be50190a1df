/*
 * Assigns the DMX slots of fixtures to positions in a sequence of fixed-size packets, and builds a
 * setup command and a payload for each fixture. MapFixture is the main entry point. It checks the
 * slot range and that the address is unused, then gives each slot that has no location yet the
 * next sequential packet position. Finally it appends its results to three lists. The slot
 * descriptors are shared state: a slot mapped by one fixture keeps its location when a later
 * fixture covers it again. MatchesPayload compares a packet's slot table against that state, and
 * the remaining methods produce text dumps of it.
 */
using StatusCodes = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A class to map from fixtures, channels and devices to DMX channels
/// </summary>
public class DmxFixtureMapper
{
    /// <summary>
    /// Descriptors cover slot indices 0 to 512. For example, dmxSlot 510 with 4 slots gives 514 and
    /// is rejected, while 3 slots gives 513 and passes, covering 510 to 512.
    /// </summary>
    const int numDMXSlots = 513;
    /// <summary>
    /// Packet capacity used to split the running byte count into a packet number and an offset.
    /// </summary>
    const uint maxDMXSlotsInPacket = 55;
    const string lineEnd = "\r\n";
    const string sectionEnd = "\r\n\r\n";

    /// <summary>
    /// Location of one DMX slot. Packet 0 marks the slot as unmapped, so assigned packet numbers
    /// start at 1.
    /// </summary>
    private class Slot
    {
        public byte Packet;
        public byte Offset;

        public Slot()
        {
            Packet = 0;
            Offset = 0;
        }
        /// <summary>
        /// Check if the slot has any mapping assigned
        /// </summary>
        /// <returns>True if the slot is mapped</returns>
        public bool IsMapped()
        {
            if (Packet == 0)
                return false;
            return true;
        }
    }

    /// <summary>
    /// Keeps the inputs and outputs of one MapFixture call so that ToString can dump them together.
    /// </summary>
    private class MappingEntry
    {
        private DmxFixtureConfig m_fixture;
        private ushort m_dmxSlot;
        private OblaniaFixtureAddress m_address;
        private DmxPayload m_payload;
        private DmxSetupCommand m_setupCommand;

        public MappingEntry(DmxFixtureConfig fixture, ushort dmxSlot, OblaniaFixtureAddress address, DmxPayload payload, DmxSetupCommand setupCommand)
        {
            m_fixture = fixture;
            m_dmxSlot = dmxSlot;
            m_address = address;
            m_payload = payload;
            m_setupCommand = setupCommand;
        }

        public override string ToString()
        {
            string result = "";
            result = result + "--------Fixture: "
                + ControllerAPIExtensions.FormatFixtureName(m_fixture.BitSize, m_fixture.FixtureType, m_fixture.Options)
                + " Slot: " + m_dmxSlot + "--------\r\n";
            result = result + m_address.GetFixture().ToString() + lineEnd;
            result = result + m_setupCommand.ToString() + lineEnd;
            result += m_payload.ToString();
            result += sectionEnd;
            return result;
        }
    }

    Slot[] m_dmxSlotDescriptors;
    List<MappingEntry> m_mappingEntries;

    /// <summary>
    /// Counts the distinct slots given a location so far, and is also the next sequential position
    /// to hand out. It grows only when MapFixture reaches a slot that is still unmapped.
    /// </summary>
    public ushort DmxByteCount;

    /// <summary>
    /// Holds one pair per successful MapFixture call, and is searched to reject an address that is
    /// already in use.
    /// </summary>
    public List<Tuple<OblaniaFixtureAddress, DmxSetupCommand>> Addresses
    { get; set; }

    public DmxFixtureMapper()
    {
        Payloads = new List<DmxPayload>();
        Addresses = new List<Tuple<OblaniaFixtureAddress, DmxSetupCommand>>();
        m_mappingEntries = new List<MappingEntry>();

        // Every descriptor is created up front, so later lookups by slot index never meet null.
        m_dmxSlotDescriptors = new Slot[numDMXSlots];
        for (int i = 0; i < numDMXSlots; i++)
        {
            m_dmxSlotDescriptors[i] = new Slot();
        }
    }

    public List<DmxPayload> Payloads
    { get; private set; }

    public DmxSetupCommand MapFixture(DmxFixtureConfig fixture, ushort dmxSlot, OblaniaFixtureAddress address)
    {
        var slotsNeeded = ControllerAPIExtensions.GetDMXMessagePayloadAmount(fixture);
        if (dmxSlot + slotsNeeded > numDMXSlots)
            throw new InvalidOperationException("dmxSlot is too big!");
        // Both checks run before any descriptor or counter changes, so a rejected call leaves the
        // mapper's state untouched.
        if (Addresses.Any(xx => xx.Item1.Equals(address)))
            throw new InvalidOperationException("this dmxAddress has already been used!");

        var mappingAddress = new PacketAddress(address.GetDevNode(), address.GetFixture());
        var deviceType = ControllerAPIExtensions.MapChannelModeIDToDMXDevice(fixture);

        // Only the first slotsNeeded entries are filled and copied out below.
        ushort[] dmxSlots = new ushort[12];
        DmxSlotLocation[] packetAddresses = new DmxSlotLocation[12];
        for (int i = 0; i < slotsNeeded; i++)
        {
            var curSlot = (int)dmxSlot + i;
            var slotDescriptor = m_dmxSlotDescriptors[curSlot];

            // If the DMX slot hasn't yet been mapped, then we need to
            // update the DMX packet address
            if (!slotDescriptor.IsMapped())
            {
                // For example, a count of 0 gives packet 1, offset 0, and a count of 56 gives
                // packet 2, offset 1.
                slotDescriptor.Packet = (byte)((DmxByteCount / maxDMXSlotsInPacket) + 1);
                slotDescriptor.Offset = (byte)(DmxByteCount % maxDMXSlotsInPacket);

                DmxByteCount++;
            }

            // Save the packet address to use in the mapping
            packetAddresses[i] = new DmxSlotLocation(slotDescriptor.Packet, slotDescriptor.Offset);

            dmxSlots[i] = (ushort)curSlot;
        }

        var messagePacket = new DmxPayload();
        var message = new DmxSetupCommand();
        message.opcode = StatusCodes.TSetupDMXForLampOpcode.OP_SETUP_DMX_FOR_FIXTURE; //0;

        messagePacket.m_fixtureAddress = mappingAddress;
        messagePacket.m_DmxDeviceType = deviceType;
        message.setupDMXForFixture.dmxDeviceType = deviceType;
        messagePacket.dmxSlotAmount = (byte)slotsNeeded;
        message.setupDMXForFixture.numChannelsUsed = (byte)slotsNeeded;
        // The payload and the setup command receive identical slot locations, so the two describe
        // the same packet bytes.
        for (int i = 0; i < slotsNeeded; i++)
        {
            messagePacket.dmxAddressedChannels[i] = dmxSlots[i];
            messagePacket.m_dmxAddressedChannelLocations[i] = packetAddresses[i];
            message.setupDMXForFixture.dmxAddressedChannelLocations[i] = packetAddresses[i];
        }
        // Each successful call appends exactly one item to each of the three lists, and only after
        // all checks have passed.
        Payloads.Add(messagePacket);
        Addresses.Add(new Tuple<OblaniaFixtureAddress, DmxSetupCommand>(address, message));

        m_mappingEntries.Add(new MappingEntry(fixture, dmxSlot, address, messagePacket, message));

        return message;
    }

    /// <summary>
    /// Walks all 513 descriptors and returns false at the first difference. An unmapped slot
    /// requires packet number 0, and a mapped slot requires equal packet and offset. SlotLocations
    /// must have at least 513 entries.
    /// </summary>
    public bool MatchesPayload(DmxPacket packet)
    {
        DmxSlotLocation[] locations = packet.SlotLocations;
        for (int i = 0; i < numDMXSlots; i++)
        {
            if (!m_dmxSlotDescriptors[i].IsMapped())
            {
                if (locations[i].PacketNumber != 0)
                    return false;
            }
            else if (m_dmxSlotDescriptors[i].Packet != locations[i].PacketNumber || m_dmxSlotDescriptors[i].Offset != locations[i].ByteOffset)
            {
                return false;
            }
        }
        return true;
    }

    public override string ToString()
    {
        // Header reports the running byte count, followed by one block per mapped fixture in
        // mapping order.
        string result = "m_currentOblaniaDMXByteCount == " + DmxByteCount + sectionEnd;
        foreach (MappingEntry entry in m_mappingEntries)
        {
            result += entry.ToString();
        }
        return result;
    }

    /// <summary>
    /// Lists every slot index, mapped or not, with its packet and offset where assigned.
    /// </summary>
    public string DescribeSlots()
    {
        string result = "";
        int usedSlots = 0;
        for (int i = 0; i < numDMXSlots; i++)
        {
            if (!m_dmxSlotDescriptors[i].IsMapped())
            {
                result = result + "DMX slot " + i + " is not mapped to anything!!!\r\n";
            }
            else
            {
                result = result + "DMX slot " + i + ": packet " + m_dmxSlotDescriptors[i].Packet
                    + " offset " + m_dmxSlotDescriptors[i].Offset + lineEnd;
                usedSlots++;
            }
        }
        // The used-slot count is only known after the loop, so the header is prepended at the end.
        result = "Number of used slots: " + usedSlots + sectionEnd + result;
        return result;
    }

    public string DescribeAddresses()
    {
        // Dumps each address with its setup command, in the order MapFixture added them.
        string result = "Count == " + Addresses.Count + sectionEnd;
        foreach (Tuple<OblaniaFixtureAddress, DmxSetupCommand> entry in Addresses)
        {
            result = result + "--------Address: " + entry.Item1.GetFixture().ToString() + "--------\r\n";
            result += entry.Item2.ToString();
            result += sectionEnd;
        }
        return result;
    }

    public string DescribePayloads()
    {
        string result = "Count == " + Payloads.Count + sectionEnd;
        int index = 0;
        foreach (DmxPayload payload in Payloads)
        {
            // The index is the payload's position in Payloads, which follows the order of
            // MapFixture calls.
            result = result + "--------Payload" + index + "--------\r\n";
            result += payload.ToString();
            result += sectionEnd;
            index++;
        }
        return result;
    }
}
