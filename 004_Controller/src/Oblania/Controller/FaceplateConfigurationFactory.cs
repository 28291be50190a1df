/*
 * Turns a device serial number into a button layout and label set for a faceplate.
 * ParseConfiguration checks the serial and reads its two-digit suffix. The remainder of (suffix -
 * 1) mod 7 picks the button configuration. The quotient, through GetDefaultAddress, picks the
 * address unless the caller passes one. BuildConfiguration then pairs a fixed button table for
 * that configuration with labels built from the given names, cut to the number that configuration
 * keeps, and returns both as a tuple.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Oblania.Utils;

namespace Oblania.Controller
{
    public class FaceplateConfigurationFactory
    {
        /// <summary>
        /// Maps the serial suffix to one of three addresses. Example: suffix "10" gives (10 - 1) /
        /// 7 = 1, so address 0, and "15" gives 14 / 7 = 2, so 0xfed. Suffixes 01 to 07 are group 0,
        /// 08 to 14 group 1 and 15 to 21 group 2. Anything from 22 up reaches the default case and
        /// throws.
        /// </summary>
        private static UInt16 GetDefaultAddress(String serialNumber)
        {
            // A valid serial number must contain a "-" and consist of 13 total
            // characters
            if (!serialNumber.Contains("-") || serialNumber.Length != 13)
            {
                throw new Exception("Invalid serial number: " + serialNumber);
            }

            // The group number is the last two characters of the serial number
            // (minus 1, divided by 7); it selects the default address.
            String lastTwo = (serialNumber.Substring(serialNumber.Length - 2, 2));
            // A suffix that is not digits makes Parse throw. A suffix of 00 does not land in
            // groups 0 to 2, so it also ends in an exception.
            UInt32 groupNumber = (UInt32.Parse(lastTwo) - 1) / 7;

            switch (groupNumber)
            {
                case 0:
                    return 0xfff;
                case 1:
                    return 0;
                case 2:
                    return 0xfed;
                default:
                    throw new Exception("Could not determine group number for serial number: " + serialNumber);
            }

        }

        /// <summary>
        /// Builds the button table and label block for one configuration. The address defaults to
        /// 0xfff, the same value that group 0 yields.
        /// </summary>
        public static Tuple<ButtonConfigBlock, KeypadLabel> BuildConfiguration(ProtocolEnums.TX2FaceplateButtonConfiguration configuration, UInt16 address = 0xfff, String[] names = null)
        {
            if (names == null)
            {
                // Without names, five placeholder labels are used, which the configurations below
                // may cut.
                names = new String[] { "Label 1", "Label 2", "Label 3", "Label 4", "Label 5" };
            }

            List<LabelEntry> labels = new List<LabelEntry>();
            for (UInt16 i = 0; i < names.Count(); i++)
            {
                String name = names[i];
                // Names are encoded as UTF-8, so the limit of 32 counts bytes, not characters: 20
                // two-byte characters make 40 bytes and throw.
                Byte[] bytes = Encoding.UTF8.GetBytes(name);
                Int32 length = bytes.Count();
                // Every name is checked before any cutting, so an over-long name that a
                // configuration would later drop still throws.
                if (length > 32)
                {
                    throw new Exception("Label name too long: " + name);
                }
                // Each entry carries its position in names as its index, and the check above keeps
                // the byte length within 0 to 32 before it is narrowed to a Byte.
                labels.Add(new LabelEntry(i, (Byte)length, bytes));
            }

            ButtonBitPair[] buttons = null;
            // Each configuration gets a fixed table of bit pairs and a cap on labels. Modal keeps
            // all labels and Independent keeps none. NumberOne and FourByOne keep the first three,
            // and Subtle, Candle and GloboAlpha keep the first four.
            switch (configuration)
            {
                case ProtocolEnums.TX2FaceplateButtonConfiguration.Modal:
                    buttons = new ButtonBitPair[]
                    {
                        new ButtonBitPair(1, 1),
                        new ButtonBitPair(2, 2),
                        new ButtonBitPair(12, 8),
                        new ButtonBitPair(16, 64),
                        new ButtonBitPair(32, 512),
                        new ButtonBitPair(64, 0),
                        new ButtonBitPair(128, 0)
                    };
                    break;
                case ProtocolEnums.TX2FaceplateButtonConfiguration.Independent:
                    buttons = new ButtonBitPair[]
                    {
                        new ButtonBitPair(0, 0),
                        new ButtonBitPair(15, 0),
                        new ButtonBitPair(0, 4),
                        new ButtonBitPair(0, 8),
                        new ButtonBitPair(0, 16),
                        new ButtonBitPair(0, 32),
                        new ButtonBitPair(0, 64),
                        new ButtonBitPair(0, 128),
                        new ButtonBitPair(0, 256),
                        new ButtonBitPair(0, 512),
                        new ButtonBitPair(240, 0)
                    };
                    // Independent sends no labels at all, whatever names were passed.
                    labels.Clear();
                    break;
                case ProtocolEnums.TX2FaceplateButtonConfiguration.NumberOne:
                    buttons = new ButtonBitPair[]
                    {
                        new ButtonBitPair(3, 1),
                        new ButtonBitPair(16, 64),
                        new ButtonBitPair(32, 512),
                        new ButtonBitPair(64, 0),
                        new ButtonBitPair(128, 0)
                    };
                    if (labels.Count() > 3)
                    {
                        // Example: with the five default names, Label 1 to Label 3 remain and keep
                        // their indices 0 to 2.
                        labels.RemoveRange(3, labels.Count() - 3);
                    }
                    break;
                case ProtocolEnums.TX2FaceplateButtonConfiguration.Subtle:
                    buttons = new ButtonBitPair[]
                    {
                        new ButtonBitPair(3, 1),
                        new ButtonBitPair(12, 8),
                        new ButtonBitPair(16, 64),
                        new ButtonBitPair(32, 512),
                        new ButtonBitPair(64, 0),
                        new ButtonBitPair(128, 0)
                    };
                    if (labels.Count() > 4)
                    {
                        labels.RemoveRange(4, labels.Count() - 4);
                    }
                    break;
                case ProtocolEnums.TX2FaceplateButtonConfiguration.Candle:
                    buttons = new ButtonBitPair[]
                    {
                        new ButtonBitPair(1, 1),
                        new ButtonBitPair(12, 8),
                        new ButtonBitPair(16, 64),
                        new ButtonBitPair(32, 512),
                        new ButtonBitPair(64, 0),
                        new ButtonBitPair(128, 0)
                    };
                    if (labels.Count() > 4)
                    {
                        labels.RemoveRange(4, labels.Count() - 4);
                    }
                    break;
                case ProtocolEnums.TX2FaceplateButtonConfiguration.GloboAlpha:
                    buttons = new ButtonBitPair[]
                    {
                        new ButtonBitPair(1, 1),
                        new ButtonBitPair(2, 2),
                        new ButtonBitPair(16, 64),
                        new ButtonBitPair(32, 512),
                        new ButtonBitPair(64, 0),
                        new ButtonBitPair(128, 0)
                    };
                    if (labels.Count() > 4)
                    {
                        labels.RemoveRange(4, labels.Count() - 4);
                    }
                    break;
                case ProtocolEnums.TX2FaceplateButtonConfiguration.FourByOne:
                    buttons = new ButtonBitPair[]
                    {
                        new ButtonBitPair(3, 1),
                        new ButtonBitPair(28, 8),
                        new ButtonBitPair(224, 512),
                        new ButtonBitPair(0, 0)
                    };
                    if (labels.Count() > 3)
                    {
                        labels.RemoveRange(3, labels.Count() - 3);
                    }
                    break;
                default:
                    throw new Exception("Unknown faceplate button configuration");
            }

            ButtonConfigBlock configBlock = new ButtonConfigBlock(configuration, address, (UInt16)buttons.Count(), buttons.ToArray());
            // The label count is taken after cutting, so it matches the array that is passed with
            // it.
            KeypadLabel keypadLabel = new KeypadLabel((Byte)labels.Count(), labels.ToArray());
            return new Tuple<ButtonConfigBlock, KeypadLabel>(configBlock, keypadLabel);
        }

        /// <summary>
        /// Chooses the configuration and address from the serial, then hands them to
        /// BuildConfiguration. A sceneListAddress of 0xffff means no override.
        /// </summary>
        public static Tuple<ButtonConfigBlock, KeypadLabel> ParseConfiguration(String serialNumber, UInt16 sceneListAddress = 0xffff, String[] names = null)
        {
            // The same check as in GetDefaultAddress is repeated here because the suffix is read
            // before that call.
            if (!serialNumber.Contains("-") || serialNumber.Length != 13)
            {
                throw new Exception("Invalid serial number: " + serialNumber);
            }

            String lastTwo = serialNumber.Substring(serialNumber.Length - 2, 2);

            // Example: suffix "10" gives 9 % 7 = 2, so NumberOne, and "15" gives 14 % 7 = 0, so
            // Modal. Together with GetDefaultAddress, each suffix from 01 to 21 names one
            // configuration in one of three address groups.
            UInt32 devNum = (UInt32.Parse(lastTwo) - 1) % 7;

            ProtocolEnums.TX2FaceplateButtonConfiguration configuration;
            switch (devNum)
            {
                case 0:
                    configuration = ProtocolEnums.TX2FaceplateButtonConfiguration.Modal;
                    break;
                case 1:
                    configuration = ProtocolEnums.TX2FaceplateButtonConfiguration.Independent;
                    break;
                case 2:
                    configuration = ProtocolEnums.TX2FaceplateButtonConfiguration.NumberOne;
                    break;
                case 3:
                    configuration = ProtocolEnums.TX2FaceplateButtonConfiguration.Subtle;
                    break;
                case 4:
                    configuration = ProtocolEnums.TX2FaceplateButtonConfiguration.Candle;
                    break;
                case 5:
                    configuration = ProtocolEnums.TX2FaceplateButtonConfiguration.GloboAlpha;
                    break;
                case 6:
                    configuration = ProtocolEnums.TX2FaceplateButtonConfiguration.FourByOne;
                    break;
                default:
                    throw new Exception("Could not determine group number for serial number: " + serialNumber);
            }

            // The default address is computed even when an override is given, so a suffix of 22 or
            // more throws here whatever sceneListAddress holds.
            UInt16 address = GetDefaultAddress(serialNumber);

            if (sceneListAddress != 0xffff)
            {
                address = sceneListAddress;
            }

            return BuildConfiguration(configuration, address, names);
        }
    }
}
