/*
 * Keeps a 513-entry table that maps DMX addresses to universe and channel pairs. For each lamp
 * setup it assigns pairs across the fixture's channel range and produces both an API-side patch
 * command and a setup message. SetupDmxForLamp is the only method here that adds to the table and
 * to the command, setup and record lists. AllocatedCount decides which pair is handed out next.
 * MatchesState compares a table reported by a device with the local one, and the Describe methods
 * and ToString render the stored state as debug text.
 */
using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 162

public class DmxPatchManager
{
    /// <summary>
    /// Total size of DMX address table, reflects reality of what's addressable
    /// </summary>
    private const int TableSize = 513;

    /// <summary>
    /// The size of each bank
    /// </summary>
    private const UInt32 BankSize = 55U;

    private const string NewLine = "\r\n";
    private const string DoubleNewLine = "\r\n\r\n";
    /// <summary>
    /// Indexed directly by DMX address. A slot whose Universe is 0 counts as free, which is why
    /// assigned universes start at 1.
    /// </summary>
    private ChannelSlot[] slots;


    public List<DmxPatchCommand> Commands { get; private set; }


    private List<Tuple<ChannelValue, SetupMessage>> setupEntries = new List<Tuple<ChannelValue, SetupMessage>>();
    public List<Tuple<ChannelValue, SetupMessage>> SetupEntries {
        get { return setupEntries; }
        set { setupEntries = value; }
    }

    private List<PatchRecord> records = new List<PatchRecord>();
    /// <summary>
    /// Counts the slots assigned so far. Each newly assigned slot takes the pair derived from the
    /// current value before it is incremented, so pairs are handed out in sequence.
    /// </summary>
    public ushort AllocatedCount = 0;
    /// <summary>
    /// Initializes the DMX address table, preparing it for allocations
    /// </summary>
    public DmxPatchManager() {
        Commands = new List<DmxPatchCommand>();
        SetupEntries = new List<Tuple<ChannelValue, SetupMessage>>();
        records = new List<PatchRecord>();
        slots = new ChannelSlot[TableSize];
        for (int i = 0; i < TableSize; i++) {
            slots[i] = new ChannelSlot();
        }
    }


    public SetupMessage SetupDmxForLamp(FixtureAddress address, ushort startChannel, ChannelValue key) {
        int channelCount;
        DeviceIdentity device;
        FixtureInfo fixture;

        //Check for valid inputs
        channelCount = AddressMath.GetChannelCount(address);
        // Both checks run before any slot is touched, so a rejected call leaves the table, counter
        // and lists unchanged. For example, startChannel 510 with 4 channels gives 514 and throws,
        // while 509 with 4 channels ends at index 512, the last slot.
        if (startChannel + channelCount > 513)
            throw new InvalidOperationException("Specified address and range exceeds DMX address table");
        // Keys are matched with Equals against every stored setup entry, so each key can be set up
        // only once.
        if (SetupEntries.Any(x => x.Item1.Equals(key)))
            throw new InvalidOperationException("Specified UUID is already used by a DMX Output Broadcast");

        device = new DeviceIdentity(key.GetHighPart(), key.GetLowPart());
        fixture = AddressMath.GetFixtureInfo(address);

        //Allocate addresses
        ushort[] addresses = new ushort[12];
        ChannelAssignment[] assignments = new ChannelAssignment[12];
        for (int i = 0; i < channelCount; i++) {
            int j = startChannel + i;
            ChannelSlot slot = slots[j];
            // A slot already assigned by an earlier fixture keeps its pair, so overlapping ranges
            // share that pair and the counter only advances for new slots.
            if (!slot.IsAssigned()) {
                // With BankSize 55, a counter of 0 gives universe 1, channel 0; 54 gives universe
                // 1, channel 54; and 57 gives universe 2, channel 2.
                slot.Universe = (byte)(AllocatedCount / BankSize + 1U);
                slot.Channel = (byte)(AllocatedCount % BankSize);
                AllocatedCount++;
            }
            assignments[i] = new ChannelAssignment(slot.Universe, slot.Channel);
            addresses[i] = (ushort)j;
        }

        //Generate the OOB, API-side, command
        DmxPatchCommand command = new DmxPatchCommand();
        command.Device = device;
        command.Fixture = fixture;
        command.ChannelCount = (byte)channelCount;
        // The command pairs each DMX address with its assignment. The setup message built below
        // carries only the fixture info and the assignments, without addresses or device identity.
        for (int i = 0; i < channelCount; i++) {
            command.Addresses[i] = addresses[i];
            command.Assignments[i] = assignments[i];
        }
        Commands.Add(command);


        //Generate the setup command
        SetupMessage setup = new SetupMessage();
        setup.Opcode = LampProtocol.TSetupDMXForLampOpcode.Simple;
        setup.Payload.Fixture = fixture;
        setup.Payload.ChannelCount = (byte)channelCount;

        for (int i = 0; i < channelCount; i++) {
            setup.Payload.Assignments[i] = assignments[i];
        }

        //Add this output session to the list of all sessions
        SetupEntries.Add(new Tuple<ChannelValue, SetupMessage>(key, setup));

        //Keep track of this session
        records.Add(new PatchRecord(address, startChannel, key, command, setup));

        return setup;
    }

    /// <summary>
    /// Returns true if the reported setup state matches what is known about the cached state
    /// </summary>
    /// <param name="state">Setup state reported by the device</param>
    public bool MatchesState(DmxState state) {
        ChannelAssignment[] reported = state.Assignments;

        // Expects the reported array to hold at least 513 entries, since every index up to 512 is
        // read. Returns false at the first mismatch.
        for (int i = 0; i < 513; i++) {
            if (!slots[i].IsAssigned()) {
                //If we don't know this address, the device should also be reporting it as unset
                if (reported[i].Universe != 0x0)
                { 
                    return false;
                }
            }
            else {
                //Otherwise, the device has to be reporting the actual page and bank we told it
                if (slots[i].Universe != reported[i].Universe || slots[i].Channel != reported[i].Channel)
                    return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Debug aids
    /// </summary>
    public override string ToString()
    {            
        // AllocatedCount is followed by one text block per recorded setup, in call order.
        string desc = "HELLOOOOOOOOOOOOOOO: " + AllocatedCount + NewLine;
        foreach (PatchRecord record in records)
        {
            desc = desc + record.ToString();
        }
        return desc;
    }

    public string DescribeSlots() {
        string str = "";
        int count = 0;
        for (int i = 0; i < 513; i++)
        {
            if (!slots[i].IsAssigned())
            {
                str = str + "Address " + i + " is unused\r\n";
                continue;
            }

            str = str + "Address " + i + " is at Page " +
                slots[i].Universe + ", Bank " +
                slots[i].Channel + "\r\n";


            count++;
        }

        // The used-address total is known only after the loop, so it is prepended to the
        // per-address lines.
        str = "" + count + " addresses are used\r\n" + str;
        return str;
    }

    public string DescribeSetups() { 
        string str = "Number of known sessions: " + SetupEntries.Count + "\r\n";

        foreach(Tuple<ChannelValue, SetupMessage> session in SetupEntries)
        {                
            // Only the low part of the key is printed, so keys that differ only in their high part
            // look the same here.
            str = str + "Session ID: " + (session.Item1.GetLowPart()).ToString() + " send hex packet:";

            str = str + session.Item2.ToString();
            str = str + "\r\n";
        }

        return str;
    }

    public string DescribeCommands() {
        string str = "Number of known commands: " + Commands.Count + "\r\n";

        int count = 0;
        foreach(DmxPatchCommand command in Commands){
            str = str + "Command: " + count + ":\r\n";

            str = str + command.ToString();
            str = str + "\r\n";
            count++;
        }

        return str;
    }

    private class ChannelSlot
    {
        public byte Universe;
        public byte Channel;

        public ChannelSlot() {
            Universe = 0;
            Channel = 0;
        }

        /// <summary>
        /// Only Universe decides assignment, so channel 0 is a valid assigned channel.
        /// </summary>
        public bool IsAssigned() {
            if (Universe == 0) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Holds the inputs and both outputs of one SetupDmxForLamp call so ToString can print them
    /// together.
    /// </summary>
    private class PatchRecord
    {
        private FixtureAddress address;
        private ushort startChannel;
        private ChannelValue key;
        private DmxPatchCommand command;
        private SetupMessage setup;

        public PatchRecord(FixtureAddress address, ushort startChannel, ChannelValue key, DmxPatchCommand command, SetupMessage setup) {
            this.address = address;
            this.startChannel = startChannel;
            this.key = key;
            this.command = command;
            this.setup = setup;
        }

        public override string ToString() {
            string desc = "";
            desc = desc + "Fixture " + AddressMath.FormatAddress(address.Device, address.Network, address.Port) + ", start channel " + startChannel + ": ";
            desc = desc + (key.GetLowPart()).ToString() + "\r\n";
            desc = desc + setup.ToString() + "\r\n";
            desc = desc + command.ToString();
            desc = desc + "\r\n";
            return desc;
        }
    }
}
