/*
 * Builds the button binding table and the button name table for TX2 faceplates. BuildConfiguration
 * works from a faceplate enum, and BuildFromPartNumber works from a 13-character part number. For
 * a part number, the last two digits choose both the layout, as (n-1) % 7, and a default colour,
 * as (n-1) / 7. BuildFromPartNumber checks the number, maps it to a layout, derives the colour
 * unless the caller passes one, and then hands off to BuildConfiguration. BuildConfiguration UTF-8
 * encodes the names, picks a fixed binding table per layout, and trims the names to that layout's
 * button count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class FaceplateConfigurator
{
	/// <summary>
	/// Groups suffixes into colours in blocks of seven: 01–07 give 0x0FFF, 08–14 give 0x0000, and
	/// 15–21 give 0x0FED. Any higher suffix throws, and a non-numeric suffix makes UInt32.Parse
	/// throw.
	/// </summary>
	private static UInt16 convertFaceplateToColor(String faceplate)
	{
		if (!faceplate.Contains("820-000051-") || faceplate.Length != 13)
		{
			throw new Exception($"Invalid faceplate config: {faceplate}");
		}

		String last2Digits = faceplate.Substring(faceplate.Length - 2, 2);
		// Example: for "820-000051-09", (9-1)/7 = 1, so the colour is 0x0000.
		UInt32 lastdigitsAsInt = (UInt32.Parse(last2Digits) - 1) / 7;

		UInt32 tempcase = lastdigitsAsInt;
		switch (tempcase)
		{
			case default(UInt32)://0
				{
					return 0x0FFF;
				}
			case 1:
				{
					return 0x0000;
				}
			case 2:
				{
					return 0x0FED;
				}
			default:
				throw new Exception($"Invalid color for faceplate {faceplate}");
		}
	}

	public static Tuple<ButtonSubconfig, ButtonNameTable> BuildConfiguration(ProtocolEnums.TX2FaceplateButtonConfiguration faceplate, UInt16 color = 0x0fff, String[] names = null)
	{
		List<ButtonName> buttonsEntries = null;

		// Five default scene names are used when none are given. The layout switch below may trim
		// them.
		if (names == null)
		{
			names = new String[] {
				"Scene 1",
				"Scene 2",
				"Scene 3",
				"Scene 4",
				"Scene 5"
			};
		}

		buttonsEntries = new List<ButtonName>();
		// Each name becomes an entry holding its position and its UTF-8 byte length. The 32-byte
		// limit counts bytes rather than characters, so multibyte text reaches the limit sooner.
		for (UInt16 i = 0; i < names.Count(); i++)
		{
			String nextName = names[i];
			Byte[] encoded = Encoding.UTF8.GetBytes(nextName);
			Int32 nBytes = encoded.Count();
			if (nBytes > 32)
			{
				throw new Exception($"Customized button name too long - {nextName}");
			}
			buttonsEntries.Add(new ButtonName(i, (Byte)nBytes, encoded));
		}

		// Build entries 
		IEnumerable<ButtonBinding> configEntries = null;
		// Each layout has a fixed set of ButtonBinding value pairs. The name list is cut to the
		// layout's number of buttons: three, four, or five for the five-button layout with default
		// names. Any enum value not listed here, including Invalid, throws.
		switch (faceplate)
		{
			case ProtocolEnums.TX2FaceplateButtonConfiguration.FiveButtonVertical:
				{
					configEntries = new ButtonBinding[]
					{
						new ButtonBinding(0x0001, 0x0001),
						new ButtonBinding(0x0002, 0x0002),
						new ButtonBinding(0x000c, 0x0008),
						new ButtonBinding(0x0010, 0x0040),
						new ButtonBinding(0x0020, 0x0200),
						new ButtonBinding(0x0040, 0x0000),
						new ButtonBinding(0x0080, 0x0000)
					};
				}
				break;

			case ProtocolEnums.TX2FaceplateButtonConfiguration.RotatyKnob:
				{
					configEntries = new ButtonBinding[]
					{
						new ButtonBinding(0x0000, 0x0000),
						new ButtonBinding(0x000f, 0x0000),
						new ButtonBinding(0x0000, 0x0004), 
						new ButtonBinding(0x0000, 0x0008),
						new ButtonBinding(0x0000, 0x0010),
						new ButtonBinding(0x0000, 0x0020),
						new ButtonBinding(0x0000, 0x0040), 
						new ButtonBinding(0x0000, 0x0080),
						new ButtonBinding(0x0000, 0x0100),
						new ButtonBinding(0x0000, 0x0200), 
						new ButtonBinding(0x00f0, 0x0000)
					};
					// The rotary knob layout has no named buttons, so every name entry is dropped.
					buttonsEntries.Clear();
				}
				break;

			case ProtocolEnums.TX2FaceplateButtonConfiguration.ThreeButtonVertical:
				{
					configEntries = new ButtonBinding[]
					{
						new ButtonBinding(0x0003, 0x0001),
						new ButtonBinding(0x0010, 0x0040),
						new ButtonBinding(0x0020, 0x0200),
						new ButtonBinding(0x0040, 0x0000),
						new ButtonBinding(0x0080, 0x0000)
					};
					// Only the first three names are kept. Extra names are discarded silently
					// rather than rejected.
					if (buttonsEntries.Count() > 3)
					{
						buttonsEntries.RemoveRange(3, buttonsEntries.Count() - 3);
					}
				}
				break;

			case ProtocolEnums.TX2FaceplateButtonConfiguration.FourButtonHorizontal:
				{
					configEntries = new ButtonBinding[]
					{
						new ButtonBinding(0x0003, 0x0001),
						new ButtonBinding(0x000c,0x0008),
						new ButtonBinding(0x0010, 0x0040),
						new ButtonBinding(0x0020, 0x0200),
						new ButtonBinding(0x0040, 0x0000),
						new ButtonBinding(0x0080, 0x0000)
					};
					if (buttonsEntries.Count() > 4)
					{
						buttonsEntries.RemoveRange(4, buttonsEntries.Count() - 4);
					}
				}
				break;

			case ProtocolEnums.TX2FaceplateButtonConfiguration.FourButtonHorizontalType2:
				{
					configEntries = new ButtonBinding[]
					{
						new ButtonBinding(0x0001, 0x0001),
						new ButtonBinding(0x000c,0x0008),
						new ButtonBinding(0x0010, 0x0040),
						new ButtonBinding(0x0020, 0x0200),
						new ButtonBinding(0x0040, 0x0000),
						new ButtonBinding(0x0080, 0x0000)
					};
					if (buttonsEntries.Count() > 4)
					{
						buttonsEntries.RemoveRange(4, buttonsEntries.Count() - 4);
					}
				}
				break;

			case ProtocolEnums.TX2FaceplateButtonConfiguration.FourButtonHorizontalType3:
				{
					configEntries = new ButtonBinding[]
					{
						new ButtonBinding(0x0001, 0x0001),
						new ButtonBinding(0x0002, 0x0002),
						new ButtonBinding(0x0010, 0x0040),
						new ButtonBinding(0x0020, 0x0200),
						new ButtonBinding(0x0040, 0x0000),
						new ButtonBinding(0x0080, 0x0000)
					};
					if (buttonsEntries.Count() > 4)
					{
						buttonsEntries.RemoveRange(4, buttonsEntries.Count() - 4);
					}
				}
				break;

			case ProtocolEnums.TX2FaceplateButtonConfiguration.ThreeButtonHorizontalType1:
				{
					configEntries = new ButtonBinding[]
					{
						new ButtonBinding(0x0003, 0x0001),
						new ButtonBinding(0x001c,0x0008),
						new ButtonBinding(0x00e0, 0x0200),
						new ButtonBinding(0x0000, 0x0000)
					};
					if (buttonsEntries.Count() > 3)
					{
						buttonsEntries.RemoveRange(3, buttonsEntries.Count() - 3);
					}
				}
				break;

			default:
				throw new Exception("Invalid faceplate configuration.");
		}

		// The binding count is taken from the chosen array and narrowed to UInt16.
		ButtonSubconfig faceplateConfig =
			new ButtonSubconfig(faceplate, color, (UInt16)configEntries.Count(),
										configEntries.ToArray());
		// The name count is narrowed to Byte. After trimming it is at most the number of names
		// passed in.
		ButtonNameTable buttonConfig =
			new ButtonNameTable((Byte)buttonsEntries.Count(), buttonsEntries.ToArray());

		return new Tuple<ButtonSubconfig, ButtonNameTable>(faceplateConfig, buttonConfig);
	}

	/// <summary>
	/// A colour of 0xffff acts as the signal to derive the colour from the part number.
	/// BuildConfiguration's own default is 0x0fff instead.
	/// </summary>
	public static Tuple<ButtonSubconfig, ButtonNameTable> BuildFromPartNumber(String product, UInt16 color = 0xffff, String[] names = null)

	{
		if (!product.Contains("820-000051-") || product.Length != 13)
		{
			throw new Exception($"Invalid faceplate config: {product}");
		}

		String last2Digits = product.Substring(product.Length - 2, 2);
		// Example: for "820-000051-09", (9-1) % 7 = 1, which selects RotatyKnob. Suffixes 01, 08
		// and 15 all map to the five-button vertical layout and differ only in colour.
		UInt32 lastdigitsAsInt = (UInt32.Parse(last2Digits) - 1) % 7;

		ProtocolEnums.TX2FaceplateButtonConfiguration faceplate = ProtocolEnums.TX2FaceplateButtonConfiguration.Invalid;
		UInt32 tempcase = lastdigitsAsInt;
		switch (tempcase)
		{
			case default(UInt32): //0
				{
					faceplate = ProtocolEnums.TX2FaceplateButtonConfiguration.FiveButtonVertical;
				}
				break;

			case 1:
				{
					faceplate = ProtocolEnums.TX2FaceplateButtonConfiguration.RotatyKnob;
				}
				break;

			case 2:
				{
					faceplate = ProtocolEnums.TX2FaceplateButtonConfiguration.ThreeButtonVertical;
				}
				break;

			case 3:
				{
					faceplate = ProtocolEnums.TX2FaceplateButtonConfiguration.FourButtonHorizontal;
				}
				break;

			case 4:
				{
					faceplate = ProtocolEnums.TX2FaceplateButtonConfiguration.FourButtonHorizontalType2;
				}
				break;

			case 5:
				{
					faceplate = ProtocolEnums.TX2FaceplateButtonConfiguration.FourButtonHorizontalType3;
				}
				break;

			case 6:
				{
					faceplate = ProtocolEnums.TX2FaceplateButtonConfiguration.ThreeButtonHorizontalType1;
				}
				break;

			default:
				throw new Exception($"Invalid faceplate {product}");
		}

		// The colour is derived before the override is checked. A suffix above 21 therefore throws
		// here even when the caller supplied a colour.
		UInt16 newColor = convertFaceplateToColor(product);
		if (color != 0xffff)
		{
			newColor = color;
		}
		return FaceplateConfigurator.BuildConfiguration(faceplate, newColor, names);
	}
}
