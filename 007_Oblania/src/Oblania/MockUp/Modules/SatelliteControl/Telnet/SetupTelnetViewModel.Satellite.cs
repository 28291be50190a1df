using System;
using System.Collections.Generic;
using System.Linq;

namespace Oblania.MockUp.Modules.SatelliteControl.Telnet
{
    /// <summary>
    /// The command list's lines: a group's lines are its three levels (_ParamData:
    /// off, minimum, maximum intensity) and its three intensity ramps (_OpcodeParsingDictionary), each named
    /// "group-label"; a scene's line is named "group-scene" by the caller. A line's data is its command's bytes as hex
    /// pairs, the form of the file's own "0D 0A" terminator.
    /// </summary>
    public partial class SetupTelnetViewModel
    {
        private IEnumerable<CommandEntry> WriteOutCommand(string groupName, ushort groupAddress)
        {
            ILightingCommand message = new GroupCommand { GroupAddress = groupAddress };
            var entries = _ParamData.Select(level => WriteOutCommand(message, DmxDefinitions.OpcodeType.kOpcodeType_ControlSetMasterBrightness,
                level.Value, groupName + ComandNameSeperator + level.Key)).ToList();
            entries.AddRange(_OpcodeParsingDictionary.Select(ramp => WriteOutCommand(message, ramp.Key, null, groupName + ComandNameSeperator + ramp.Value)));
            return entries;
        }

        /// <summary>A scene recalled on a group: the program plays a scene by its id (PlayContent).</summary>
        private CommandEntry WriteOutCommand(ILightingCommand message, DmxDefinitions.MessageType type, UInt16 data, string name)
        {
            if (type != DmxDefinitions.MessageType.LightScene)
            {
                throw new ArgumentException("The telnet command list holds no " + type + " command.", "type");
            }
            return WriteOutCommand(message, DmxDefinitions.OpcodeType.kOpcodeType_PlayContent, data, name);
        }

        private CommandEntry WriteOutCommand(ILightingCommand message, DmxDefinitions.OpcodeType opcode, UInt16? data, string name)
        {
            return new CommandEntry { Name = name, Command = BitConverter.ToString(message.ToBytes(opcode, data)).Replace('-', ' ') };
        }
    }
}
